// Stand-in for Unity's UnityEngine.UIVertex.
namespace UnityEngine
{
	public struct UIVertex
	{
		public Vector3 position;
		public Vector3 normal;
		public Color32 color;
		public Vector4 tangent;
	}
}
