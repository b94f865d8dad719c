// Stand-in for Unity's UnityEngine.MeshFilter: holds a Mesh (its own copy once .mesh is used).
namespace UnityEngine
{
	public sealed class MeshFilter : Component
	{
		private Mesh _mesh;
		private bool _instanced;

		public Mesh mesh
		{
			get
			{
				if (!_instanced)
				{
					_mesh = _mesh == null ? new Mesh() : (Mesh)Instantiate(_mesh);
					_instanced = true;
				}
				return _mesh;
			}
			set { _mesh = value; _instanced = true; }
		}

		internal override Component CloneFor(GameObject owner)
		{
			var copy = (MeshFilter)base.CloneFor(owner);
			copy._instanced = false;
			return copy;
		}
	}
}
