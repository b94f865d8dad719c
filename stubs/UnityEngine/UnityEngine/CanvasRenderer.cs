// Stand-in for Unity's UnityEngine.CanvasRenderer: keeps the colour and alpha set on it.
namespace UnityEngine
{
	public sealed class CanvasRenderer : Component
	{
		private Color _color = Color.white;

		public void SetColor(Color color)
		{
			_color = color;
		}

		public Color GetColor()
		{
			return _color;
		}

		public void SetAlpha(float alpha)
		{
			_color.a = alpha;
		}
	}
}
