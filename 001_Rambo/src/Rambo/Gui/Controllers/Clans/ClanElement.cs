/*
 * Fills one clan row of a scrolling list with the name, member count against the defined maximum,
 * rating, logo and a localized status for the viewing player. InitEnvironment must be called
 * before Init, because Init reads the request id, player model and defs that it stores. A click
 * hands the row's data to the stored callback.
 */
using System;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using UnityEngine;
using UnityEngine.UI;
using Rambo.Clans;
using Elravan.Locale;
using Rambo.Utils;

namespace Rambo.Gui.Controllers.Clans
{
    public class ClanElement : MonoBehaviour, ICarouselItem<ClanDataBase>
    {
        [SerializeField] private Text _nameText;

        [SerializeField] private Text _statusText;

        [SerializeField] private Text _membersLabel;

        [SerializeField] private Text _members;

        [SerializeField] private Text _ratingText;

        [SerializeField] private ClanLogoRenderer _logoRenderer;

        private DefData _defs;

        private Action<ClanDataBase> _clickCallback;

        private Models.PlayerModel _playerModel;
        
        private string _requestId;

        public ClanDataBase Data { get; private set; }

        public RectTransform Rect { get { return transform as RectTransform; } }
        
        public void InitEnvironment(string requestId, Models.PlayerModel playerModel, DefData defs, Action<ClanDataBase> clickCallback)
        {
            _requestId = requestId;
            _defs = defs;
            _playerModel = playerModel;
            _clickCallback = clickCallback;
        }

        public void Init(ClanDataBase data)
        {
            Data = data;
            _nameText.text = Data.name.ToUpperInvariant();

            _membersLabel.text = Elravan.Locale.Locale.TryGet("clan_members");
            var memberCount = Data.members.Count; 
            _members.text = string.Format("{0} / {1}", memberCount, _defs.clan.maxMembers);


            // Statuses are tried in order and the first match wins: a pending request to this
            // clan, then a level or rating restriction, then full, then closed, else open. For
            // example, an open clan at maxMembers shows full for a player who qualifies, but shows
            // restricted if the player's level is below minLevel.
            var status = "clan_status_open";
            if (_requestId == Data.id)
                status = "clan_status_invite_sent";
            
            else if (Data.minLevel > _playerModel.Level || Data.minRating > _playerModel.BattleRating)
                status = "clan_status_restricted";
            else if (memberCount >= _defs.clan.maxMembers)
                status = "clan_status_full";
            else if (!Data.open)
                status = "clan_status_closed";
            
            _statusText.text = Elravan.Locale.Locale.TryGet(status);

            _ratingText.text = Formatter.SplitNumber(Data.rating);

            _logoRenderer.Init(new ClanLogo(Data.logo), _defs.clan);
        }

        public void Clear()
        {
        }

        public void Destroy()
        {
        }

        public void OnClicked()
        {
            // With no callback set, a click does nothing.
            if (_clickCallback != null)
                _clickCallback(Data);
        }
    }
}
