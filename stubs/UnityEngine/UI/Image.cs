// Stand-in for Unity's UnityEngine.UI.Image: keeps its sprite and fill values.
namespace UnityEngine.UI
{
	public class Image : MaskableGraphic
	{
		public enum Type
		{
			Simple,
			Sliced,
			Tiled,
			Filled
		}

		public Sprite sprite { get; set; }
		public Sprite overrideSprite { get; set; }
		public Type type { get; set; }

		private float _fillAmount = 1f;

		public float fillAmount
		{
			get { return _fillAmount; }
			set { _fillAmount = Mathf.Clamp01(value); }
		}

		/// <summary>Sizes the rect to the sprite's pixel size.</summary>
		public override void SetNativeSize()
		{
			Sprite s = overrideSprite ?? sprite;
			if (s != null)
			{
				rectTransform.sizeDelta = s.rect.size;
			}
		}
	}
}
