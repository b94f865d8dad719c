// Stand-in for Unity's UnityEngine.Shader: shaders by name and the global shader values (kept, not drawn).
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Shader : Object
	{
		private static readonly Dictionary<string, object> Globals = new Dictionary<string, object>();

		public int maximumLOD { get; set; } = -1;

		public bool isSupported
		{
			get { return true; }
		}

		public static Shader Find(string name)
		{
			// Never null, unlike Unity, which gives null for an unknown name.
			return new Shader { name = name };
		}

		public static void SetGlobalColor(string propertyName, Color color)
		{
			Globals[propertyName] = color;
		}

		public static void SetGlobalFloat(string propertyName, float value)
		{
			Globals[propertyName] = value;
		}

		public static void SetGlobalMatrix(string propertyName, Matrix4x4 mat)
		{
			Globals[propertyName] = mat;
		}

		public static void SetGlobalTexture(string propertyName, Texture tex)
		{
			Globals[propertyName] = tex;
		}
	}
}
