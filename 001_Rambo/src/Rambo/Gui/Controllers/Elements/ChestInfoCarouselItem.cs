using Rambo.SharedLogic;
using UnityEngine;

namespace Rambo.Gui.Controllers.Elements
{
	/// <summary>
	/// A card in the chest info carousel. The card at the centre of the viewport is full size and
	/// clickable; the further a card is from the centre (up to half the viewport), the smaller and
	/// darker it gets.
	/// </summary>
	public class ChestInfoCarouselItem
	{
		private const float _minScale = 0.8f;

		private readonly IChestInfoItem _item;
		private readonly ISharedLogic _logic;
		private readonly GuiManager _guiManager;
		private float _viewportWidth;

		public ChestInfoCarouselItem(IChestInfoItem item, ISharedLogic logic, GuiManager guiManager)
		{
			_item = item;
			_logic = logic;
			_guiManager = guiManager;
		}

		public RectTransform View { get { return _item.Rect; } }

		public void Init(string defId, float viewportWidth, params object[] args)
		{
			_viewportWidth = viewportWidth;
			_item.Init(_logic, _guiManager, defId, args);
		}

		public void UpdateSize(float centerPoint)
		{
			float share = _viewportWidth > 0 ? Mathf.Clamp01(Mathf.Abs(View.position.x - centerPoint) / (_viewportWidth / 2f)) : 0f;
			View.localScale = Vector3.one * Mathf.Lerp(1f, _minScale, share);
			_item.Blackout(share);
			_item.EnableButton(share < 0.5f);
		}
	}
}
