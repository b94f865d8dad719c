/*
 * Builds a slash-separated path from below the root down to an object; for Root/A/B, passing B
 * returns "/A/B".
 */
using UnityEngine;

namespace Test
{
	public static class PrefabUtilites
	{
		public static string GetLocationInPrefab(GameObject child)
		{
			string destinationPath = string.Empty;
			for (; child.transform.parent != null; child = child.transform.parent.gameObject)
			{
				destinationPath = "/" + child.name + destinationPath;
			}
			return destinationPath;
		}

	}
}
