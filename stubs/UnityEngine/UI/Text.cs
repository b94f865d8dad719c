// Stand-in for Unity's UnityEngine.UI.Text: keeps its text and settings; sizes are estimated from the font size.
namespace UnityEngine.UI
{
	public class Text : MaskableGraphic, ILayoutElement
	{
		private string _text = "";

		public virtual string text
		{
			get { return _text; }
			set { _text = value ?? ""; }
		}

		public Font font { get; set; }
		public int fontSize { get; set; } = 14;
		public TextAnchor alignment { get; set; }
		public float lineSpacing { get; set; } = 1f;
		public bool supportRichText { get; set; } = true;
		public int resizeTextMaxSize { get; set; }

		/// <summary>About half the font size per character of the longest line.</summary>
		public virtual float preferredWidth
		{
			get
			{
				int longest = 0;
				foreach (string line in _text.Split('\n'))
				{
					longest = Mathf.Max(longest, line.Length);
				}
				return longest * fontSize * 0.5f;
			}
		}

		public virtual float preferredHeight
		{
			get { return _text.Split('\n').Length * fontSize * lineSpacing; }
		}

		public virtual float minWidth { get { return 0f; } }
		public virtual float minHeight { get { return 0f; } }
		public virtual float flexibleWidth { get { return -1f; } }
		public virtual float flexibleHeight { get { return -1f; } }
		public virtual int layoutPriority { get { return 0; } }

		public virtual void CalculateLayoutInputHorizontal()
		{
		}

		public virtual void CalculateLayoutInputVertical()
		{
		}
	}
}
