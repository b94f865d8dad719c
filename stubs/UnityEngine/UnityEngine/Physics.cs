// Stand-in for Unity's UnityEngine.Physics: rays against the colliders of the scene.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Physics
	{
		public static RaycastHit[] RaycastAll(Ray ray)
		{
			var hits = new List<RaycastHit>();
			foreach (Collider collider in Object.FindObjectsOfType<Collider>())
			{
				RaycastHit hit;
				if (collider.Raycast(ray, out hit, Mathf.Infinity))
				{
					hits.Add(hit);
				}
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}
	}
}
