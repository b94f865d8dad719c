// Stand-in for Unity's UnityEngine.Texture2D: pixels kept in memory.
using System.Linq;

namespace UnityEngine
{
	public sealed class Texture2D : Texture
	{
		private Color[] _pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
		{
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			this.format = format;
			_pixels = new Color[width * height];
		}

		private Texture2D() : this(2, 2)
		{
		}

		public TextureFormat format { get; private set; }

		internal override Object Copy()
		{
			var copy = (Texture2D)base.Copy();
			copy._pixels = (Color[])_pixels.Clone();
			return copy;
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && y >= 0 && x < width && y < height)
			{
				_pixels[y * width + x] = color;
			}
		}

		public Color GetPixel(int x, int y)
		{
			// Out-of-range coordinates always clamp to the edge, whereas Unity clamps or repeats
			// according to wrapMode.
			return _pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];
		}

		public void SetPixels(Color[] colors)
		{
			_pixels = (Color[])colors.Clone();
		}

		public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
		{
			for (int j = 0; j < blockHeight; j++)
			{
				for (int i = 0; i < blockWidth; i++)
				{
					SetPixel(x + i, y + j, colors[j * blockWidth + i]);
				}
			}
		}

		public void SetPixels32(Color32[] colors)
		{
			_pixels = colors.Select(c => (Color)c).ToArray();
		}

		public void Apply()
		{
		}

		/// <summary>Keeps the image bytes; nothing decodes them, so the size stays as it is.</summary>
		public bool LoadImage(byte[] data)
		{
			EncodedImage = data;
			return data != null && data.Length > 0;
		}

		internal byte[] EncodedImage { get; private set; }
	}
}
