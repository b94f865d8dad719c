// Stand-in for Unity's UnityEngine.EventSystems.RaycastResult: one hit of a raycaster.
namespace UnityEngine.EventSystems
{
	public struct RaycastResult
	{
		public GameObject gameObject { get; set; }
		public BaseRaycaster module;
		public float distance;
		public float index;
		public int depth;
		public int sortingOrder;
		public Vector3 worldPosition;
		public Vector2 screenPosition;

		public bool isValid
		{
			get { return module != null && gameObject != null; }
		}

		public void Clear()
		{
			this = new RaycastResult();
		}
	}
}
