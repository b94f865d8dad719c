using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Utils.GuiEffect
{
	/// <summary>
	/// Greys out parts of the interface (a locked tab, a button that can't be used) and brings
	/// back their own colours. Each graphic keeps its colour from before the first effect until
	/// Reset.
	/// </summary>
	public static class GuiEffect
	{
		private static readonly Dictionary<Graphic, Color> _originalColors = new Dictionary<Graphic, Color>();

		/// <summary>
		/// Turns the graphic of go grey, and those of its children too when withChildren is set.
		/// </summary>
		public static void Desaturate(this GameObject go, bool withChildren = false)
		{
			var graphics = withChildren ? go.GetComponentsInChildren<Graphic>(true) : go.GetComponents<Graphic>();
			foreach (var graphic in graphics)
			{
				if (!_originalColors.ContainsKey(graphic))
				{
					_originalColors[graphic] = graphic.color;
				}
				var color = _originalColors[graphic];
				var gray = 0.299f * color.r + 0.587f * color.g + 0.114f * color.b;
				graphic.color = new Color(gray, gray, gray, color.a);
			}
		}

		/// <summary>
		/// Greys out go with all its children.
		/// </summary>
		public static void GrayEffect(GameObject go)
		{
			Desaturate(go, true);
		}

		public static void DesaturateEnable(this GameObject go, bool enable)
		{
			if (enable)
			{
				Desaturate(go, true);
			}
			else
			{
				Reset(go);
			}
		}

		/// <summary>
		/// Gives go and its children back the colours they had before any effect.
		/// </summary>
		public static void Reset(this GameObject go)
		{
			foreach (var graphic in go.GetComponentsInChildren<Graphic>(true))
			{
				Color color;
				if (_originalColors.TryGetValue(graphic, out color))
				{
					graphic.color = color;
					_originalColors.Remove(graphic);
				}
			}
		}
	}
}
