/*
 * Displays one invited friend as a list tile in one of three states: a friend with avatar and
 * level, a claimable chest reward, or a claimed friend with a checkmark. An item created without
 * player data queues its user id in a static list and subscribes to a static event. LoadUserData
 * then sends one batched request for all queued ids, caches the results and raises the event, so
 * each waiting item picks up its data and re-runs Init. Init must therefore be called on items
 * before LoadUserData. Clicking a claimable tile claims the reward, opens the chest and re-runs
 * Init.
 */
using System;
using System.Collections.Generic;
using Elravan.Common.Resources;
using Elravan.Resources;
using Elravan.Server;
using Elravan.SharedLogic;
using Rambo.Gui;
using Rambo.Server;
using Rambo.SharedLogic;
using Rambo.Social;
using Rambo.Utils;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    public class InvitedFriendItem : MonoBehaviour
    {
        public enum Type
        {
            Friend = 0,
            Claimable = 1,
            Claimed = 2
        }

        [SerializeField] private Sprite _defaultAvatar;
        [SerializeField] private Text _bottomText;
        [SerializeField] private GameObject _levelObject;
        [SerializeField] private Text _levelText;
        [SerializeField] private Image _checkmark;
        [SerializeField] private Image _image;
        [SerializeField] private Image _itemBack;
        [SerializeField] private Image _imageBack;
        [SerializeField] private Button _button;
        [SerializeField] private Sprite _giftBack;
        [SerializeField] private Sprite _friendBack;

        private string _userId;
        private PlayerGameData _data;
        private ISharedLogic _logic;
        private PlayerInfoManager _playerInfoManager;
        private SpriteLoader _iconLoader;
        /// <summary>
        /// Status read from the invite data, or forced to Claimed, and compared against the Type
        /// values.
        /// </summary>
        private int _status;
        private DataCenter _dataCenter;
        private GuiManager _guiManager;
        private bool _forceClaimed;

        /// <summary>
        /// Shared by every item: the ids waiting for the next batch request, and every player
        /// record received so far keyed by UserId, where later results overwrite earlier ones for
        /// the same id.
        /// </summary>
        private static readonly List<string> _requestIds = new List<string>();
        private static readonly Dictionary<string, PlayerGameData> _requestData = new Dictionary<string, PlayerGameData>();

        /// <summary>
        /// Raised after a batch completes, or at once when nothing was queued; only items that were
        /// given no data are subscribed.
        /// </summary>
        private static event Action InfoLoaded;
        
        public static void LoadUserData()
        {
            // Copying to an array lets the shared list be cleared right after the request starts,
            // so ids queued later go into the next batch.
            var ids = _requestIds.ToArray();

            // With nothing queued, subscribers are notified immediately and each looks itself up
            // in the cache as usual.
            if (ids.Length == 0)
            {
                if (InfoLoaded != null) InfoLoaded();
                return;
            }

            var request = new PlayerInfoRequest<PlayerInfoResult>(ids);

            request.Complete += OnRequestComplete;
            request.Error += OnRequestError;

            request.Start();

            _requestIds.Clear();
        }

        private static void OnRequestComplete(HttpRequest request)
        {
            // The cast assumes this handler is only attached to a
            // PlayerInfoRequest<PlayerInfoResult>, as in LoadUserData.
            var results = (request as PlayerInfoRequest<PlayerInfoResult>).PlayerInfos;

            foreach (var pair in results)
            {
                var data = new PlayerGameData(pair.Key, pair.Value);
                _requestData[data.UserId] = data;
            }

            if (InfoLoaded != null) InfoLoaded();
        }

        /// <summary>
        /// The event is not raised on failure, so waiting items stay subscribed and keep the
        /// default avatar while the reload-app path runs.
        /// </summary>
        private static void OnRequestError(HttpRequest request)
        {
            GameStateManager.ReloadAppDialog(new ComplexErrorCode(GameErrorCode.InviteFriendError, request.ErrorCode));
        }

        private void OnInfoLoaded()
        {
            // Unsubscribing first makes each item react to only one raise; if the batch lacked
            // this user, the item keeps its current view.
            InfoLoaded -= OnInfoLoaded;

            if (!_requestData.ContainsKey(_userId)) return;

            _data = _requestData[_userId];

            // Data is non-null now, so this Init neither queues nor subscribes again.
            Init(_userId, _data, _logic, _playerInfoManager, _dataCenter, _guiManager, _forceClaimed);
        }

        public void Init(string userId, PlayerGameData data, ISharedLogic logic, PlayerInfoManager playerInfoManager,
            DataCenter dataCenter, GuiManager guiManager, bool forceClaimed)
        {
            _userId = userId;
            _data = data;
            _logic = logic;
            _playerInfoManager = playerInfoManager;
            _guiManager = guiManager;
            _dataCenter = dataCenter;
            _forceClaimed = forceClaimed;

            if (_data == null)
            {
                // Removing before adding keeps a single subscription when Init runs repeatedly on
                // the same item.
                InfoLoaded -= OnInfoLoaded;
                InfoLoaded += OnInfoLoaded;

                if (!_requestIds.Contains(_userId))
                    _requestIds.Add(_userId);
            }

            // forceClaimed skips the invite lookup; otherwise the stored value picks the view, and
            // a value outside 0 to 2 matches no case and leaves the tile as it was.
            _status = !forceClaimed ? _logic.Data.self.invites.users[userId] : (int) Type.Claimed;

            switch (_status)
            {
                case (int) Type.Friend:
                    InitFriend();
                    break;
                case (int) Type.Claimable:
                    InitClaimable();
                    break;
                case (int) Type.Claimed:
                    InitClaimed();
                    break;
            }
        }

        private void InitFriend()
        {
            LoadAvatar(_data);

            _bottomText.gameObject.SetActive(false);
            _checkmark.gameObject.SetActive(false);
            _levelObject.SetActive(true);
            // Shown one higher than stored, so Level 4 displays 5; N/A until the batched data
            // arrives.
            _levelText.text = _data != null? (_data.Level + 1).ToString(): "N/A";
            _imageBack.sprite = _friendBack;
            _itemBack.gameObject.SetActive(false);
            _button.enabled = false;
        }

        private void InitClaimable()
        {
            _bottomText.gameObject.SetActive(true);
            _checkmark.gameObject.SetActive(false);
            _levelObject.SetActive(false);
            _imageBack.sprite = _giftBack;
            _itemBack.gameObject.SetActive(true);
            _button.enabled = true;
            
            // Only a chest reward is handled here; any other reward setup throws.
            if (_logic.Defs.invites.byLevel.chest == null)
            {
                throw new Exception("По ГДД может быть только сундук");
            }
            
            var chestId = _logic.Defs.invites.byLevel.chest.id;
            var path = _logic.Defs.chests[chestId].icon;
            var setIcon = ResourceStorage.Instance.Get<Sprite>(path);

            setIcon.GetAsset(s =>
            {
                // Unity reports a destroyed Image as null, so a tile destroyed before the icon
                // loads is skipped.
                if (_image == null) return;
                
                _image.gameObject.SetActive(true);
                _image.sprite = s;
            });
        }

        private void InitClaimed()
        {
            LoadAvatar(_data);

            _bottomText.gameObject.SetActive(false);
            _checkmark.gameObject.SetActive(true);
            _levelObject.SetActive(false);
            _imageBack.sprite = _friendBack;
            _itemBack.gameObject.SetActive(false);
            _button.enabled = false;
        }

        public void ButtonClicked()
        {
            // Clicks are ignored outside the Claimable state, the only state that enables the
            // button.
            if (_status != (int)Type.Claimable)
                return;

            _logic.Commands.ClaimLevelReward(_userId);
            
            var openChestTask = new OpenChestTask(_logic, _guiManager, _dataCenter);
            openChestTask.InitOpenChest(_logic.Defs.invites.byLevel.chest.id);
            openChestTask.Start();

            // Re-running Init re-reads the status from the logic data so the tile reflects
            // whatever the claim command recorded.
            Init(_userId, _data, _logic, _playerInfoManager, _dataCenter, _guiManager, _forceClaimed);
        }

        private void LoadAvatar(PlayerGameData data)
        {
            _image.gameObject.SetActive(true);
            // The default avatar shows while the picture loads and stays when no data is
            // available.
            _image.sprite = _defaultAvatar;

            if (data == null) return;

            _iconLoader = SpriteLoader.Create(_image, data.PictureUrl);
            _iconLoader.Load();
        }

        private void OnDestroy()
        {
            // The event is static and would otherwise keep a reference to this destroyed item.
            InfoLoaded -= OnInfoLoaded;

            if (_iconLoader != null) _iconLoader.Dispose();
            _iconLoader = null;
        }
    }
}
