/*
 * One row of the clan bank top list, filled by the carousel through Init. It shows the place
 * number with an icon for it, the placement change and the member name. It also shows the value
 * texts and the icon key, both of which the data object itself supplies.
 */
using Rambo.Clans.Data;
using Rambo.Gui.Carousel;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.ClanBankDialog
{
	public class ClanBankTopElement : MonoBehaviour, ICarouselItem<ClanBankTopMemberData>
	{
	    [SerializeField] Image _back;
	    [SerializeField] Text _placeText;
	    [SerializeField] Image _placeImage;

	    [SerializeField] PlacementChangeItem _placeChange;
	    [SerializeField] Text _nameText;

	    [SerializeField] Text _donateText;

	    [SerializeField] Image _valueIcon;
	    [SerializeField] Text _valueText;

	    [SerializeField] Sprite _selectedSprite;
	    [SerializeField] Sprite[] _placeIcons;

        [SerializeField] SpritesMap _spritesMap;

		#region ICarouselItem
		public ClanBankTopMemberData Data { get; private set; }
		public RectTransform Rect => transform as RectTransform;

		public void Init(ClanBankTopMemberData data)
		{
			Data = data;
			
			_placeText.text = Data.Place.ToString();
		    _placeChange.Init(Data.TopPlacementChange, false, Data.NewInTop);
		    // Places past the last icon reuse the last one: with three icons, place 5 gives index
		    // 2.
		    _placeImage.sprite = _placeIcons[Mathf.Clamp(Data.Place, 0, _placeIcons.Length - 1)];
			_placeImage.SetNativeSize();

		    _nameText.text = Data.Name;

		    string icon = null;
            // The data writes both texts and returns an icon key, which is then looked up in the
            // sprite map.
            Data.SetValues(_donateText, _valueText, out icon);
		    _valueIcon.sprite = _spritesMap.GetSprite(icon);
		    _valueIcon.SetNativeSize();
		}

		public void Clear()
		{
		}

		public void Destroy()
		{
		}
		#endregion
	}
}
