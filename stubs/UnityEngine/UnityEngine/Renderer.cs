// Stand-in for Unity's UnityEngine.Renderer: keeps its materials and state; nothing is drawn.
namespace UnityEngine
{
	public class Renderer : Component
	{
		private Material[] _sharedMaterials = { new Material((Shader)null) };
		private bool _instanced;

		public bool enabled { get; set; } = true;
		/// <summary>
		/// True whenever enabled and active; Unity instead reports whether any camera sees the
		/// renderer.
		/// </summary>
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
		public int sortingOrder { get; set; }
		public int lightmapIndex { get; set; } = -1;
		public Vector4 lightmapScaleOffset { get; set; }
		/// <summary>
		/// Always a zero-size box at the transform, unlike Unity's mesh bounds.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		public Material sharedMaterial
		{
			get { return _sharedMaterials.Length > 0 ? _sharedMaterials[0] : null; }
			set { _sharedMaterials = new[] { value }; _instanced = false; }
		}

		public Material[] sharedMaterials
		{
			get { return _sharedMaterials; }
			set { _sharedMaterials = value; _instanced = false; }
		}

		/// <summary>The renderer's own copies of its materials, made on first use as in Unity.</summary>
		public Material[] materials
		{
			get
			{
				if (!_instanced)
				{
					_sharedMaterials = System.Array.ConvertAll(_sharedMaterials, m => m == null ? null : new Material(m) { name = m.name + " (Instance)" });
					_instanced = true;
				}
				return _sharedMaterials;
			}
			set { sharedMaterials = value; _instanced = true; }
		}

		public Material material
		{
			get { return materials.Length > 0 ? materials[0] : null; }
			set { _sharedMaterials = new[] { value }; _instanced = true; }
		}

		internal override Component CloneFor(GameObject owner)
		{
			var copy = (Renderer)base.CloneFor(owner);
			copy._sharedMaterials = (Material[])_sharedMaterials.Clone();
			copy._instanced = false;
			return copy;
		}
	}
}
