// Stand-in for Unity's UnityEngine.UI.Graphic: a UI element with a colour and material that raycasts hit; nothing is drawn.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform), typeof(CanvasRenderer))]
	public abstract class Graphic : UIBehaviour
	{
		private Color _color = Color.white;

		public virtual Color color
		{
			get { return _color; }
			set { _color = value; }
		}

		private static Material _defaultGraphicMaterial;
		private Material _material;

		/// <summary>Unset (or set to null), the shared default UI material, as in Unity.</summary>
		public virtual Material material
		{
			get { return _material ?? defaultMaterial; }
			set { _material = value; }
		}

		public virtual Material defaultMaterial
		{
			get { return _defaultGraphicMaterial ?? (_defaultGraphicMaterial = new Material((Shader)null) { name = "Default UI Material" }); }
		}

		public bool raycastTarget { get; set; } = true;

		public RectTransform rectTransform
		{
			get { return transform as RectTransform; }
		}

		public Canvas canvas
		{
			get { return GetComponentInParent<Canvas>(); }
		}

		public CanvasRenderer canvasRenderer
		{
			get { return GetComponent<CanvasRenderer>(); }
		}

		/// <summary>Its position among the canvas's graphics, later ones on top.</summary>
		public int depth
		{
			get
			{
				Canvas c = canvas;
				return c == null ? -1 : System.Array.IndexOf(c.GetComponentsInChildren<Graphic>(), this);
			}
		}

		public virtual void SetAllDirty()
		{
		}

		public virtual void SetNativeSize()
		{
		}

		/// <summary>The fade is not animated: the target colour is taken at once.</summary>
		public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
		{
			Color c = canvasRenderer.GetColor();
			canvasRenderer.SetColor(new Color(targetColor.r, targetColor.g, targetColor.b, useAlpha ? targetColor.a : c.a));
		}

		public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			canvasRenderer.SetAlpha(alpha);
		}

		protected virtual void OnFillVBO(List<UIVertex> vbo)
		{
		}

		public virtual bool Raycast(Vector2 sp, Camera eventCamera)
		{
			return isActiveAndEnabled;
		}
	}
}
