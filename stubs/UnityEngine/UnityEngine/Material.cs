// Stand-in for Unity's UnityEngine.Material: keeps the shader values set on it (nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		private readonly Dictionary<string, object> _values = new Dictionary<string, object>();
		private readonly HashSet<string> _keywords = new HashSet<string>();

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			_values = new Dictionary<string, object>(source._values);
			_keywords = new HashSet<string>(source._keywords);
		}

		private Material()
		{
		}

		public Shader shader { get; set; }

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public void SetFloat(string propertyName, float value)
		{
			_values[propertyName] = value;
		}

		public float GetFloat(string propertyName)
		{
			return _values.TryGetValue(propertyName, out object v) && v is float f ? f : 0f;
		}

		public void SetVector(string propertyName, Vector4 vector)
		{
			_values[propertyName] = vector;
		}

		public void SetColor(string propertyName, Color value)
		{
			_values[propertyName] = value;
		}

		public Color GetColor(string propertyName)
		{
			return _values.TryGetValue(propertyName, out object v) && v is Color c ? c : Color.white;
		}

		public void SetTexture(string propertyName, Texture value)
		{
			_values[propertyName] = value;
		}

		public bool HasProperty(string propertyName)
		{
			// This is true only for names set through a setter, unlike Unity, which checks the
			// shader's declared properties.
			return _values.ContainsKey(propertyName);
		}

		public void EnableKeyword(string keyword)
		{
			_keywords.Add(keyword);
		}

		public void DisableKeyword(string keyword)
		{
			_keywords.Remove(keyword);
		}

		internal override Object Copy()
		{
			return new Material(this);
		}
	}
}
