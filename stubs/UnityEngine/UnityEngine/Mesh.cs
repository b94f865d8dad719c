// Stand-in for Unity's UnityEngine.Mesh: vertex data kept in memory; its arrays are read and set as copies, as in Unity.
namespace UnityEngine
{
	public sealed class Mesh : Object
	{
		private Vector3[] _vertices = new Vector3[0];
		private Vector3[] _normals = new Vector3[0];
		private Vector2[] _uv = new Vector2[0];
		private Color[] _colors = new Color[0];
		private Color32[] _colors32 = new Color32[0];
		private int[] _triangles = new int[0];

		/// <summary>
		/// Setting vertices does not update this, unlike Unity, which recalculates bounds when
		/// vertices are assigned.
		/// </summary>
		public Bounds bounds { get; set; }

		public Vector3[] vertices
		{
			get { return (Vector3[])_vertices.Clone(); }
			set { _vertices = (Vector3[])value.Clone(); }
		}

		public Vector2[] uv
		{
			get { return (Vector2[])_uv.Clone(); }
			set { _uv = (Vector2[])value.Clone(); }
		}

		public Color[] colors
		{
			get { return (Color[])_colors.Clone(); }
			set { _colors = (Color[])value.Clone(); }
		}

		public int[] triangles
		{
			get { return (int[])_triangles.Clone(); }
			set { _triangles = (int[])value.Clone(); }
		}

		public int vertexCount
		{
			get { return _vertices.Length; }
		}

		public void Clear()
		{
			_vertices = new Vector3[0];
			_normals = new Vector3[0];
			_uv = new Vector2[0];
			_colors = new Color[0];
			_colors32 = new Color32[0];
			_triangles = new int[0];
		}

		/// <summary>
		/// The body is empty, unlike Unity, which computes normals from the triangles.
		/// </summary>
		public void RecalculateNormals()
		{
		}
	}
}
