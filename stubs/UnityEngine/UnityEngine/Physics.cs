// Stand-in for Unity's UnityEngine.Physics: rays against the BoxColliders of the scene.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Physics
	{
		public static RaycastHit[] RaycastAll(Ray ray)
		{
			var hits = new List<RaycastHit>();
			foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
			{
				float distance;
				if (box.enabled && box.Intersect(ray, out distance))
				{
					hits.Add(new RaycastHit { collider = box, distance = distance, point = ray.GetPoint(distance) });
				}
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}
	}
}
