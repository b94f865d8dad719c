// Stand-in for Unity's UnityEngine.Collider: a shape that rays can hit (see BoxCollider).
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;

		/// <summary>The world box around the shape.</summary>
		public virtual Bounds bounds
		{
			get { return new Bounds(transform.position, Vector3.zero); }
		}

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			float distance;
			if (enabled && Intersect(ray, out distance) && distance <= maxDistance)
			{
				hitInfo = new RaycastHit { collider = this, distance = distance, point = ray.GetPoint(distance) };
				return true;
			}
			hitInfo = new RaycastHit();
			return false;
		}

		/// <summary>The distance along the ray to the shape, if the ray hits it.</summary>
		internal virtual bool Intersect(Ray ray, out float distance)
		{
			distance = 0f;
			return false;
		}
	}
}
