/*
 * A leaderboard row for one clan in a carousel of top clans. InitEnvironment stores the settings
 * shared by every row: the viewer's clan id, the clan definition and whether placement changes are
 * shown. It must run before Init, because Init reads those fields when it fills in the place,
 * logo, name, member count and rating from a TopClanData. A click passes the row's clan data to
 * the stored callback.
 */
using System;
using Rambo.Clans;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using UnityEngine.UI;
using UnityEngine;
using Rambo.Utils;

namespace Rambo.Gui.Controllers.Clans
{
    public class TopClanElement : MonoBehaviour, ICarouselItem<TopClanData>
    {
        [SerializeField] Image _back;
        [SerializeField] Text _placeText;
        [SerializeField] Image _placeImage;
        [SerializeField] PlacementChangeItem _placeChange;
        [SerializeField] ClanLogoRenderer _logoRenderer;
        [SerializeField] Text _nameText;
        [SerializeField] Text _members;
        [SerializeField] Text _ratingText;
        [SerializeField] SpritesMap _spritesMap;

        /// <summary>
        /// Compared with each row's clan id so that the viewer's own clan gets the selected
        /// background.
        /// </summary>
        string _clanId;
        ClanDef _clanDef;

        bool _showRatingChange;

        Action<ClanDataBase> _clickCallback;

        public TopClanData Data { get; private set; }

        public RectTransform Rect
        {
            get { return transform as RectTransform; }
        }

        public void InitEnvironment(string clanId, ClanDef clanDef, bool showRatingChange, Action<ClanDataBase> clickCallback)
        {
            _clanId = clanId;
            _clanDef = clanDef;

            _showRatingChange = showRatingChange;
            _clickCallback = clickCallback;
        }
        
        public void Init(TopClanData data)
        {
            Data = data;

            // The place is printed as it is stored, so it is treated here as one-based.
            _placeText.text = data.Place.ToString();
            // Only places beyond the third have their text moved to a vertical offset of zero,
            // keeping its x.
            if (data.Place > 3)
            {
                _placeText.rectTransform.anchoredPosition = new Vector3(_placeText.rectTransform.anchoredPosition.x, 0f);
            }

            if (_showRatingChange)
            {
                // The first three places get their own sprite, while other places share one. For
                // example, Place 2 looks up "place2" and Place 7 looks up "place".
                _placeChange.Init(Data.TopPlacementChange, false, Data.NewInTop);
            }
            else
            {
                _placeChange.Hide();
            }

            _placeImage.sprite = _spritesMap.GetSprite(Data.Place < 4 ? "place" + Data.Place : "place");
            _placeImage.SetNativeSize();

            _logoRenderer.Init(new ClanLogo(data.ClanData.logo), _clanDef);

            _nameText.text = data.ClanData.name;
            _members.text = data.ClanData.members.Count.ToString();
            _ratingText.text = Formatter.SplitNumber(data.ClanData.rating);


            // The background is the selected sprite only when this row's clan id equals the id
            // given to InitEnvironment.
            _back.sprite = _spritesMap.GetSprite(data.ClanData.id == _clanId ? "back_selected" : "back_normal");
        }

        public void Clear()
        {
            
        }

        public void Destroy()
        {
        }

        public void OnClicked()
        {
            if (_clickCallback != null)
            {
                // The row's clan data goes to the callback. Nothing happens when no callback was
                // set.
                _clickCallback(Data.ClanData);
            }
        }
    }
}
