// Stands in for the MediaBrix Unity plugin (MediabrixPlugin): a rewarded-ad service with no ads behind it. A zone
// load finds no ad unless a test's own call sets AdsAvailable.
using System.Collections.Generic;

public static class MediabrixPlugin
{
    private static MediaBrixAdEvents _listener;

    private static readonly HashSet<string> _loadedZones = new HashSet<string>();

    /// <summary>
    /// Whether a zone load finds an ad; false unless a test sets it.
    /// </summary>
    public static bool AdsAvailable { get; set; }

    public static void Initialize(string baseUrl, string appId, MediaBrixAdEvents listener)
    {
        _listener = listener;
        _loadedZones.Clear();
        listener.OnStarted("started");
    }

    public static void Load(string zone, Dictionary<string, string> options)
    {
        if (AdsAvailable)
        {
            _loadedZones.Add(zone);
            _listener.OnAdReady(zone);
        }
        else
        {
            _listener.OnAdUnavailable(zone);
        }
    }

    /// <summary>
    /// Shows a loaded ad to its end (reward, then close); a zone with none loaded is unavailable.
    /// </summary>
    public static void Show(string zone)
    {
        if (!_loadedZones.Remove(zone))
        {
            _listener.OnAdUnavailable(zone);
            return;
        }
        _listener.OnAdShown(zone);
        _listener.OnAdRewardConfirmation(zone);
        _listener.OnAdClosed(zone);
    }

    public static void Pause()
    {
    }

    public static void Resume()
    {
    }
}
