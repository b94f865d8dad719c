/*
 * Builds versioned CDN URLs from a manifest that maps asset paths to version numbers, placing the
 * version just before the file extension.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Rambo
{
  public class RawCdnAssetsUriProvider
  {
    private readonly Dictionary<string, int> _assetVersionMap;
    private readonly string _cdnUrl;

    public RawCdnAssetsUriProvider(string cdnUrl, Dictionary<string, int> assetVersionMap)
    {
      _cdnUrl = cdnUrl;
      _assetVersionMap = assetVersionMap;
    }

    /// <summary>
    /// Lookup is by exact path; -1 marks an asset absent from the manifest.
    /// </summary>
    public int GetAssetVersion(string assetPath)
    {
      if (_assetVersionMap.ContainsKey(assetPath)) {
        return _assetVersionMap[assetPath];
      }
      Debug.LogWarning(string.Format("No asset {0} in manifest", assetPath));
      return -1;
    }

    public string GetAssetUri(string assetPath)
    {
      var version = GetAssetVersion(assetPath);
      if (version == -1) {
        return null;
      }

      // Scans back to the last '.', so i points just past it. Example: "ui/icon.png" at version 7
      // gives "ui/icon.7.png" and then cdnUrl + "/ui/icon.7.png". A path without a dot returns
      // null.
      var i = -1;
      for (var j = assetPath.Length - 1; j >= 0; --j) {
        if (assetPath[j] != '.') {
          continue;
        }
        i = j + 1;
        break;
      }
      if (i == -1) {
        return null;
      }
      var fileName = assetPath.Insert(i, $"{version}.");
      var fullPath = new StringBuilder(_cdnUrl).Append('/').Append(fileName).ToString();
      return fullPath;
    }
  }
}
