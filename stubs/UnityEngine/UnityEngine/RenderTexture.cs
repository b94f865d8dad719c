// Stand-in for Unity's UnityEngine.RenderTexture.
namespace UnityEngine
{
	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
			this.depth = depth;
		}

		private RenderTexture()
		{
		}

		public int depth { get; set; }

		public bool Create()
		{
			// Allocates nothing, unlike Unity.
			return true;
		}

		public void Release()
		{
		}
	}
}
