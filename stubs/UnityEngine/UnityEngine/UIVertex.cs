// Stand-in for Unity's UnityEngine.UIVertex.
namespace UnityEngine
{
	public struct UIVertex
	{
		public Vector3 position;
		public Vector3 normal;
		public Color32 color;
		public Vector2 uv0;
		public Vector2 uv1;
		public Vector4 tangent;

		public static UIVertex simpleVert
		{
			get { return new UIVertex { color = new Color32(255, 255, 255, 255), normal = Vector3.back }; }
		}
	}
}
