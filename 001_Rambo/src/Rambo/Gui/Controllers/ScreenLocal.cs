/*
 * Runs the home screen HUD: badges for achievements, market, heroes and clan chat, a sale tag, the
 * tournament position button, and the buttons that open other screens and dialogs. Init refreshes
 * each badge and subscribes model events that repeat those refreshes. It also requests the
 * player's tournament position and schedules the sale tag to hide when the current sale ends. Init
 * may run again, replacing its handlers, loader and sale timer. OnDestroy unsubscribes from the
 * models, and Dispose releases the chest panel and the sale timer.
 */
using System;
using Elravan.Common;
using Elravan.Gui;
using Elravan.Resources;
using Elravan.Utils;
using Elravan.Server;
using Rambo.Models;
using Rambo.Social;
using Rambo.Gui.Controllers.Clans;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Data;
using Rambo.Chat;
using Rambo.Gui.Controllers.Chat;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;
using Rambo.Views.Common;

namespace Rambo.Gui.Controllers
{
    public class ScreenLocal : GuiController
    {
        #region Fields

        [SerializeField]
        private TrainSquadsMenu    _trainSquadsMenu;
        [SerializeField]
        private StretchCounter     _achievementCounter;
        [SerializeField]
        private StretchCounter     _marketCounter;
        [SerializeField]
        private StretchCounter     _heroesCounter;
        [SerializeField]
        private FreeChestPanel     _freeChestPanel;

        [SerializeField]
        private GameObject         _chatPanelContainer;
        [SerializeField]
        private GameObject         _chatPanelPrefab;
        [SerializeField]
        private GameObject         _chatButton;
        [SerializeField]
        private StretchCounter     _chatCounter;

        [SerializeField]
        private GameObject         _saleTag;

        [SerializeField]
        private ScreenLocalTopButton _topButton;

        /// <summary>
        /// Pending tournament top request; set to null when its answer arrives or when
        /// DisposeTournamentLoader cancels it.
        /// </summary>
        private TaskQueue<PlayerInfoManager.IRatingTask> _tournamentLoader;
        /// <summary>
        /// Timer that hides the sale tag at sale end; kept so a repeated Init or Dispose can cancel
        /// it.
        /// </summary>
        private ITickEvent         _saleTick;
        private ChatPanel          _chatPanel;

        /// <summary>
        /// Unread clan-channel count, kept so OpenChatPanel can switch to the clan channel when it
        /// is above zero.
        /// </summary>
        private int                _clanMsgCount;

        /// <summary>
        /// Static, so it survives this screen being recreated; -1 means the top dialog has not been
        /// opened, so any found index differs from it.
        /// </summary>
        private static int _savedTournamentPosition = -1;

        #endregion

        #region GuiController

        public void Init()
        {          
            _trainSquadsMenu.SetEnvironment(_dataCenter, _logic, _guiManager);

            UpdateAchievementCount();
            UpdateMarketCounter();
            UpdateHeroesCounter();

            InitTournamentPosition();

            _freeChestPanel.Init(_logic, _guiManager, _dataCenter);

            // Every handler added here must be removed in OnDestroy; the models outlive this
            // screen.
            // Each handler is removed first so a repeated Init leaves a single copy.
            _dataCenter.Tutorial.TutorEnded     -= OnHeroesChanged;
            _dataCenter.Tutorial.TutorEnded     += OnHeroesChanged;
            _dataCenter.MapModel.MapItemModelCreated -= OnMapItemModelCreated;
            _dataCenter.MapModel.MapItemModelCreated += OnMapItemModelCreated;
            _dataCenter.Achievements.RewardReadyCountChanged -= OnAchievementCountChanged;
            _dataCenter.Achievements.RewardReadyCountChanged += OnAchievementCountChanged;
            _dataCenter.MapModel.HeadquartersLevelChanged -= OnHeadquartersLevelChanged;
            _dataCenter.MapModel.HeadquartersLevelChanged += OnHeadquartersLevelChanged;
            _dataCenter.HeroesModel.OnHeroesChanged -= OnHeroesChanged;
            _dataCenter.HeroesModel.OnHeroesChanged += OnHeroesChanged;
            _dataCenter.Tournament.SeasonCleared -= _topButton.SetNoPosition;
            _dataCenter.Tournament.SeasonCleared += _topButton.SetNoPosition;

            _dataCenter.Chat.OnNewMessagesCountChanged -= OnNewChatMessage;
            _dataCenter.Chat.OnNewMessagesCountChanged += OnNewChatMessage;
            // Called once directly so the badge is correct before the first event arrives.
            OnNewChatMessage();

            // Cancels a timer from a previous Init so at most one hide is scheduled.
            DisposeSaleTick();
            long now = _logic.TimeProvider.GetTime();
            SaleDef sale = _logic.Queries.GetCurrentSale(now);
            if (sale != null)
            {
                _saleTag.SetActive(true);

                // Fires at sale start plus duration, measured on the same clock as the time
                // provider used for now.
                _saleTick = _logic.GlobalTicks.AddAt(sale.startTime + sale.duration, () =>
                {
                    _saleTag.SetActive(false);
                });
            }
        }

        private void OnNewChatMessage()
        {
            // Only the clan channel counts toward the chat button badge.
            _clanMsgCount = _dataCenter.Chat.NewMessagesCount(ChatChannel.Clan);

            _chatCounter.SetValue(_clanMsgCount);
        }

        public void UpdateSpeedUpAllCost()
        {
            _trainSquadsMenu.UpdateSpeedUpAllCost();
        }

        public override void Dispose()
        {
            _freeChestPanel.Dispose();
            DisposeSaleTick();
            base.Dispose();
        }

        public void TrySetUnitsMenuVisible(bool visible)
        {
            _trainSquadsMenu.TrySetUnitsMenuVisible(visible);
        }

        #endregion

        #region TournamentPosition

        private void DisposeSaleTick()
        {
            if (_saleTick != null)
            {
                _saleTick.Dispose();
            }
            _saleTick = null;
        }

        private void DisposeTournamentLoader()
        {
            if (_tournamentLoader == null)
                return;

            // Stops and empties a pending request before a new one is made or the screen is
            // destroyed.
            _tournamentLoader.StopImmediately();
            _tournamentLoader.Clear();
            _tournamentLoader = null;
        }

        private void InitTournamentPosition()
        {
            DisposeTournamentLoader();
            // Cleared first so states other than the two below, or a player missing from the
            // returned list, show no position.
            _topButton.SetNoPosition();

            switch (_dataCenter.Tournament.State)
            {
                case TournamentModel.TournamentState.InProgress:
                    _tournamentLoader = _playerInfoManager.GetTournamentTop(_dataCenter.Tournament.SeasonId, (list) =>
                    {
                        // Nulled on answer so a later DisposeTournamentLoader has nothing to stop.
                        _tournamentLoader = null;

                        for (int i = 0; i < list.Count; i++)
                        {
                            PlayerGameData playerData = list[i];
                            if (playerData.UserId == _dataCenter.PlayerModel.PlayerId)
                            {
                                // The list index is the shown position; the change is shown as 0
                                // when it equals the position saved on the last top dialog open,
                                // e.g. saved 3 and found at 3.
                                _topButton.SetPosition(i, _savedTournamentPosition != i ? playerData.TopPlacementChange : 0);
                                return;
                            }
                        }
                    });
                    break;

                case TournamentModel.TournamentState.Ended:
                    // A finished season takes its position from the stored result, with no change
                    // shown.
                    _topButton.SetPosition(_logic.Data.self.tournament.current.result.position, 0);
                    break;
            }
        }

        #endregion

        private void OnDestroy()
        {
            DisposeTournamentLoader();

            // Undoes the subscriptions made in Init; the free chest panel and sale timer are
            // released in Dispose instead.
            if (_dataCenter != null)
            {
                _dataCenter.Tutorial.TutorEnded -= OnHeroesChanged;
                _dataCenter.MapModel.MapItemModelCreated -= OnMapItemModelCreated;
                _dataCenter.Achievements.RewardReadyCountChanged -= OnAchievementCountChanged;
                _dataCenter.MapModel.HeadquartersLevelChanged -= OnHeadquartersLevelChanged;
                _dataCenter.HeroesModel.OnHeroesChanged -= OnHeroesChanged;
                _dataCenter.Tournament.SeasonCleared -= _topButton.SetNoPosition;

                _dataCenter.Chat.OnNewMessagesCountChanged -= OnNewChatMessage;
            }
        }

        /// <summary>
        /// Both arguments are ignored; the badge always shows the total of ready rewards.
        /// </summary>
        private void OnAchievementCountChanged(string kind, int count)
        {
            UpdateAchievementCount();
        }

        /// <summary>
        /// Any created map item triggers a full market badge recount; both arguments are ignored.
        /// </summary>
        private void OnMapItemModelCreated(IMapItemModel mapItemModel, bool state)
        {
            UpdateMarketCounter();
        }

        private void UpdateAchievementCount()
        {
            int count = _dataCenter.Achievements.GetTotalReadyRewards();
            _achievementCounter.SetValue(count);
        }

        #region GuiController

        public void OpenShopButton()
        {
            ScreenPlayerMarket marketScreen = _guiManager.TryGetOrCreate<ScreenPlayerMarket>(Elravan.Gui.DisplayMode.ReplaceAll);
            marketScreen.Init(MarketType.Premium);
        }

        public void OpenTopButton()
        {
            // Remembers the shown position so the next InitTournamentPosition shows no change if
            // the player has not moved.
            _savedTournamentPosition = _topButton.Position;
            _topButton.ClearPositionChange();

            TopDialog.Show(_dataCenter, _guiManager);
        }

        public void OpenAchievementsButton()
        {   
            AchievementsDialog achievementsDialog = _guiManager.Show<AchievementsDialog>(Elravan.Gui.DisplayMode.AddAbove);
            achievementsDialog.Init();
        }

        public void OpenOptionsButton()
        {
            OptionsDialog optionsDialog = _guiManager.Show<OptionsDialog>(Elravan.Gui.DisplayMode.AddAbove);
            optionsDialog.Init();
        }

        public void OpenClanButton()
        {
            // Clan features need the dock; without one the click is passed to the dock's map slot,
            // as if the player had tapped it.
            if (_dataCenter.MapModel.IsMapItemExist<DockModel>())
            {
                // A player with a clan gets ClanInfoDialog for it; one without gets ClanDialog.
                if (_logic.Clan != null)
                {
                    ClanInfoDialog dialog = _guiManager.Show<ClanInfoDialog>(Elravan.Gui.DisplayMode.AddAbove);
                    dialog.Init(_logic.Clan);
                }
                else
                {
                    ClanDialog clanDialog = _guiManager.Show<ClanDialog>(Elravan.Gui.DisplayMode.AddAbove);
                    clanDialog.Init();
                }
            }
            else
            {
                MapSlotView dockMapSlot = _dataCenter.MapView.GetDockSlot();

                if (dockMapSlot != null)
                {
                    dockMapSlot.OnClick();
                }
                else
                {
                    Debug.LogError("There is our dock?");
                }
            }
        }

        public void OpenHeroButton()
        {
            HeroActionData data = new HeroActionData
            {
                Type = HeroActionType.Base,
                MapId = _logic.Data.map.id
            };

            ScreenHeroSelect screenHeroSelect = _guiManager.Show<ScreenHeroSelect>(Elravan.Gui.DisplayMode.ReplaceAll);
            screenHeroSelect.Init(data);
        }

        public void OpenChatPanel()
        {
            if (_dataCenter.Chat.IsAvailable)
            {
                if (_clanMsgCount > 0)
                {
                    // Unread clan messages make the panel open on the clan channel; otherwise the
                    // current channel is kept.
                    _dataCenter.Chat.CurrentChannel = ChatChannel.Clan;
                }

                // A new panel is created on each open; the chat button is hidden while it is up,
                // and the panel's Closed event shows it again.
                _chatPanel = _chatPanelPrefab.InstantiateInParent<ChatPanel>(_chatPanelContainer.transform, false);
                _chatPanel.Init(_logic.Data.self.userId, _dataCenter.Chat);
                _chatPanel.Closed += () => { _chatButton.SetActive(true); };
                _chatPanel.OpenChat += () =>
                {
                    ChatWindow chat = _guiManager.Show<ChatWindow>(Elravan.Gui.DisplayMode.AddAbove);
                    chat.Init();
                };

                _chatButton.gameObject.SetActive(false);
            }
            else
            {
                // The three arguments are locale keys for the title, body and button.
                _guiManager.Show<SimpleDialog>(Elravan.Gui.DisplayMode.AddAbove).
                    InitOkDialog("chat_not_available_title", "chat_not_available_text", "ok_button");
            }
        }
        
        public void CloseChatPanel()
        {
            if (_chatPanel != null)
            {
                _chatPanel.Close();
            }
        }

        public void SetChatEnabled(bool enabled)
        {
            if (!enabled)
            {
                // Disabling also closes an open panel, so it does not stay up while its button is
                // hidden.
                CloseChatPanel();
            }
            
            _chatButton.SetActive(enabled);
        }

        public void GotoFight()
        {
            GameStateManager.OpenGlobalMap();
        }

        #endregion

        #region Counters

        public void UpdateMarketCounter()
        {
            // The market badge comes from ScreenMain's market manager; without ScreenMain the
            // badge keeps its previous value.
            ScreenMain screenMain = _guiManager.TryGet<ScreenMain>();
            if (screenMain != null)
            {
                _marketCounter.SetValue(screenMain.MarketManager.GetBadgeCount());
            }
        }

        public void UpdateHeroesCounter()
        {
            _heroesCounter.SetValue(_dataCenter.HeroesModel.GetNewCount());
        }

        #endregion

        /// <summary>
        /// Any headquarters level change triggers a market badge recount; the level itself is
        /// unused.
        /// </summary>
        protected void OnHeadquartersLevelChanged(int level)
        {
            UpdateMarketCounter();
        }

        /// <summary>
        /// Shared by TutorEnded and the heroes model event; both lead to a recount of new heroes.
        /// </summary>
        protected void OnHeroesChanged()
        {
            UpdateHeroesCounter();
        }
    }
}
