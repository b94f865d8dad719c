/*
 * Drives the clan carrier screen. Init fills the header labels, bank resource fields and
 * experience bar from a clan record. Only when that record is the player's own clan does it
 * subscribe to war and invitation events and show either the matchmaking panel or a war panel,
 * built from an asynchronous enemy clan lookup; other clans get neither panel, and their battle
 * reports container is hidden. The war indicator, level label and bank fields are then refreshed
 * from events, and the battle reports panel slides in and out of its container on a coroutine.
 * Clean runs at the start of Init and from Dispose, detaching handlers and stopping pending work
 * tied to the previously shown clan, so Init can be called again for a different clan.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Elravan.Gui;
using Elravan.Locale;
using UnityEngine;
using UnityEngine.UI;
using Rambo.Models;
using Rambo.Clan;
using Rambo.Gui.Controllers.BattleReports;
using Rambo.Gui.Controllers.Clans;
using Rambo.Gui.Controllers.ClanBankDialog;
using Rambo.Gui.Controllers.Elements;
using Rambo.Utils;
using Rambo.Utils.GuiEffect;
using Rambo.Views.Common;
using lanvetor.rambo.clanData;
using Formatter = Rambo.Utils.Formatter;

namespace Rambo.Gui.Controllers
{
    public class ScreenCarrierMain : GuiController
    {
        /// <summary>
        /// Raised only when the battle reports panel opens, not when it closes.
        /// </summary>
        public event Action OnInfoPanelOpen;

        /// <summary>
        /// Inspector pairing of a resource key with the label that shows its bank amount; looked up
        /// by key in Init and OnClanResourceChanged.
        /// </summary>
        [Serializable]
        public class ResourceFieldLink
        {
            [SerializeField]
            private string _resource;
            [SerializeField]
            private Text _field;

            public string Resource
            {
                get { return _resource; }
            }

            public Text Field
            {
                get { return _field; }
            }
        }

        /// <summary>
        /// PlayerPrefs key holding the unique id of the last war whose carrier-destroyed alert was
        /// shown, so the alert appears once per war.
        /// </summary>
        private const string _destroyedMsgKey = "destroyedMsgWarId";

        [SerializeField]
        private Text _levelLabel;

        [SerializeField]
        private Text _clanNameLabel;

        [SerializeField]
        private Text _membersLabel;

        [SerializeField]
        private Text _ratingLabel;

        [SerializeField]
        private GameObject _clanBank;

        [SerializeField]
        private ResourceFieldLink[] _resourceFields;

        [SerializeField]
        private StagedProgressBar _exp;

        [SerializeField]
        private ScreenCarrierMainMatchmakingPanel _matchmakingPanel;

        [SerializeField]
        private RectTransform _warPanelContainer;

        [SerializeField]
        private ClanWarPanel _warInfoPanelPrefab;

        [SerializeField]
        private RectTransform _battleReportsContainer;

        [SerializeField]
        private GameObject _battleReportsPrefab;

        [SerializeField]
        private StretchCounter _battleReportsCounter;

        [SerializeField]
        private ClanWarIndicator _clanWar;

        [SerializeField]
        private ClanBankResetTimer _resetTimer;

        [SerializeField]
        private Text _bankHeader;

        /// <summary>
        /// Clan currently shown; it may be another clan, and is compared with _logic.Clan by id to
        /// decide whether the war controls apply.
        /// </summary>
        private ClanDataBase _clan;
        /// <summary>
        /// Scheduled tick that hides the war indicator at invitation expiry or war end; the old one
        /// is disposed before a new one is added, so at most one is kept.
        /// </summary>
        private Elravan.Common.ITickEvent _clanWarTick;
        /// <summary>
        /// Enemy clan id of an in-flight info request, kept so the request can be stopped; null
        /// when none is pending.
        /// </summary>
        private string _clanInfoRequestClanId = null;
        /// <summary>
        /// Running slide animation of the battle reports container, kept so a new toggle can stop
        /// it.
        /// </summary>
        private IEnumerator _battleReportsCoroutine;
        /// <summary>
        /// Set when the panel opens and cleared only after the closing slide finishes;
        /// IsBattleReportsPanelOpen reads this.
        /// </summary>
        private BattleReportsPanel _battleReportsPanel;
        private ClanWarPanel _warPanel;

        public void Init(ClanDataBase clan)
        {
            _clanWar.Init(_logic.TimeProvider);

            // Must run before _clan is replaced, because Clean reads _clan to unsubscribe from the
            // old record.
            Clean();

            _clan = clan;

            // ClanManager's level is zero-based, so one is added for display.
            _levelLabel.text = (_dataCenter.ClanManager.GetLevel(_clan.exp) + 1).ToString();
            _clanNameLabel.text = _clan.name;
            _membersLabel.text = _clan.members.Count.ToString();
            _ratingLabel.text = _clan.rating.ToString();

            // Only a full ClanData carries bank resources; for other ClanDataBase records the bank
            // is hidden and its fields are left untouched.
            ClanData enemyClanData = _clan as ClanData;
            _clanBank.SetActive(enemyClanData != null);
            if (enemyClanData != null)
            {
                enemyClanData.resources.ItemChanged += OnClanResourceChanged;
                foreach (ResourceFieldLink link in _resourceFields)
                {
                    // A resource without a limit entry shows "0" even if an amount exists; one
                    // with a limit but no stored amount also shows 0 through the fallback.
                    if (enemyClanData.resourceLimits.ContainsKey(link.Resource))
                    {
                        link.Field.text = Formatter.SplitNumber(enemyClanData.resources.ContainsKey(link.Resource) ? enemyClanData.resources[link.Resource] : 0);
                    } else
                    {
                        link.Field.text = "0";
                    }
                }
            }

            _resetTimer.OnEnabled += OnResetTimerEnabled;
            _resetTimer.Init(_logic, _dataCenter.ClanManager);

            InitializeLevel();
            UpdateClanWarIndicator();

            // War subscriptions, the matchmaking panel and the destroyed-carrier alert apply only
            // to the player's own clan, matched by id.
            if (_logic.Clan != null && _clan.id == _logic.Clan.id)
            {
                _logic.Clan.warInvitationChanged += OnWarInvitationChanged;
                _logic.Clan.warChanged += OnWarChanged;
                // With an active war, OnWarChanged builds the war panel and refreshes the
                // indicator; otherwise the matchmaking panel is shown.
                if (_logic.Clan.war != null)
                    OnWarChanged(_logic.Clan.war);
                else
                {
                    InitializeMatchmakingPanel();
                    UpdateClanWarIndicator();
                }

                UpdateNewBattleReportsCount();

                // The alert shows only when the stored war id differs from the current one; the id
                // is then stored, so reopening the screen during the same war does not repeat it.
                if (_logic.Clan.war != null && _logic.Clan.war.ownCarrierDestroyed &&
                    _logic.Clan.war.uniqueId != PlayerPrefs.GetString(_destroyedMsgKey, string.Empty))
                {
                    _guiManager.ShowAlert(Locale.TryGet("clan_war_carrier_destroyed_and_restored_alert"));
                    PlayerPrefs.SetString(_destroyedMsgKey, _logic.Clan.war.uniqueId);
                }
            } else
            {
                // Another clan's carrier: no matchmaking, no war panel, and the battle reports
                // panel is closed and its container hidden.
                _matchmakingPanel.gameObject.SetActive(false);
                DestroyWarPanel();
                HideInfoPanelsButtons();
            }
        }

        /// <summary>
        /// The bank header shows the limit text while the reset timer is enabled and the available
        /// text otherwise.
        /// </summary>
        private void OnResetTimerEnabled(bool enabled)
        {
            _bankHeader.text = Locale.TryGet(!enabled ? "clan_bank_available" : "clan_bank_limit");
        }

        /// <summary>
        /// The argument is ignored and the current war is read from _logic.Clan. A null war passes
        /// control to GameStateManager.GoToOurCarrier.
        /// </summary>
        private void OnWarChanged(ClanWarData war)
        {
            if (_logic.Clan.war != null)
            {
                // Removing the handler before adding it keeps a single stage handler when the war
                // changes more than once.
                _logic.Clan.war.stageChanged -= OnWarStageChanged;
                _logic.Clan.war.stageChanged += OnWarStageChanged;
                InitializeWarPanel();
                UpdateClanWarIndicator();
            } else
            {
                GameStateManager.GoToOurCarrier(null);
            }
        }

        /// <summary>
        /// When the own clan enters the war's second period, the screen navigates to our carrier;
        /// other stage changes rebuild the war panel with fresh enemy info.
        /// </summary>
        private void OnWarStageChanged(string stage)
        {
            if (_logic.Clan.war != null)
            {
                if (_clan.id == _logic.Clan.id && _logic.Clan.war.IsSecondPeriod())
                    GameStateManager.GoToOurCarrier(null);
                else
                {
                    InitializeWarPanel();
                    UpdateClanWarIndicator();
                }
            }
        }

        private void OnWarInvitationChanged(ClanWarInvitation obj)
        {
            UpdateClanWarIndicator();
        }

        /// <summary>
        /// The id is saved before the request so DisposeClanInfoRequest can cancel it if the screen
        /// is cleaned first. The war panel is built only in the callback, but the matchmaking panel
        /// is hidden at once.
        /// </summary>
        private void InitializeWarPanel()
        {
            _clanInfoRequestClanId = _logic.Clan.war.enemyClanId;
            _dataCenter.ClanManager.GetClanInfo(_clanInfoRequestClanId, false, info =>
            {
                // Removes any earlier panel so repeated stage changes do not stack panels in the
                // container.
                DestroyWarPanel();
                _warPanel = _warInfoPanelPrefab.gameObject.InstantiateInParent<ClanWarPanel>(_warPanelContainer, false);
                _warPanel.Init(_logic.Clan, info.clanData, _logic);
                _warPanel.SetGotoButtonLabel(Locale.TryGet("clan_goto_preview"));
                _warPanel.GotoClick += GameStateManager.OpenClanGlobalMap;
                _warPanel.EnemyWatch += () => _guiManager.Show<ClanInfoDialog>().Init(info.clanData);

                // The request is complete once the panel exists, so it is stopped and its id reset
                // here.
                DisposeClanInfoRequest();
            });
            _matchmakingPanel.gameObject.SetActive(false);
        }

        /// <summary>
        /// Init may run several times, so each handler is removed before it is added; one click
        /// then raises one server command.
        /// </summary>
        private void InitializeMatchmakingPanel()
        {
            _matchmakingPanel.gameObject.SetActive(true);
            _matchmakingPanel.Init(_logic.Clan, _logic.TimeProvider, _logic.Data.self.userId, _logic.Defs.clan.war);
            _matchmakingPanel.StartMatchmakingClick -= OnStartMatchmakingClicked;
            _matchmakingPanel.StartMatchmakingClick += OnStartMatchmakingClicked;
            _matchmakingPanel.StopMatchmakingClick -= OnStopMatchmakingClicked;
            _matchmakingPanel.StopMatchmakingClick += OnStopMatchmakingClicked;
            _matchmakingPanel.NotEnoughRole -= OnRoleNotEnough;
            _matchmakingPanel.NotEnoughRole += OnRoleNotEnough;
            _matchmakingPanel.NotEnoughMembers -= OnMembersNotEnough;
            _matchmakingPanel.NotEnoughMembers += OnMembersNotEnough;

            // The matchmaking and war panels are not shown together, so the war panel is removed.
            DestroyWarPanel();
        }

        private void DestroyWarPanel()
        {
            if (_warPanel == null)
                return;

            _warPanel.Dispose();
            Destroy(_warPanel.gameObject);
        }

        /// <summary>
        /// Stage thresholds are 0 followed by each clan level's exp; for example, level exps 100
        /// and 300 give [0, 100, 300]. The stage the value falls in drives the level label through
        /// OnStageCapacityChanged.
        /// </summary>
        private void InitializeLevel()
        {
            List<int> stages;
            stages = new List<int>();
            stages.Add(0);
            stages.AddRange(_logic.Defs.clanLevels.Select(levelDef => levelDef.exp));
            _exp.SetCapacityStages(stages.ToArray());
            _exp.OnStageCapacityChanged += OnProgressBarLevelChanged;

            // The initial value is applied with false, while later exp updates from ClanManager
            // pass true.
            _exp.SetValue(_clan.exp, false);
            _dataCenter.ClanManager.OnExpChanged += OnExpChanged;
        }

        /// <summary>
        /// Does nothing when no request is pending, so both Clean and the request callback can call
        /// it.
        /// </summary>
        private void DisposeClanInfoRequest()
        {
            if (_clanInfoRequestClanId != null)
            {
                _dataCenter.ClanManager.StopRequestClanInfo(_clanInfoRequestClanId);
                _clanInfoRequestClanId = null;
            }
        }

        /// <summary>
        /// Opens the global map only during a war; without one, the press is ignored.
        /// </summary>
        public void OnClanWarPressed()
        {
            if (_logic.Clan.war != null)
            {
                GameStateManager.OpenClanGlobalMap();
            }
        }

        /// <summary>
        /// The reset timer handler is removed before the timer is disposed; Clean then releases the
        /// clan, exp, tick and request subscriptions and work.
        /// </summary>
        public override void Dispose()
        {
            _resetTimer.OnEnabled -= OnResetTimerEnabled;
            base.Dispose();
            _resetTimer.Dispose();
            Clean();
        }

        private void Clean()
        {
            // On the first Init nothing has been attached yet.
            if (_clan == null)
                return;

            ClanData enemyClanData = _clan as ClanData;
            if (enemyClanData != null)
            {
                enemyClanData.resources.ItemChanged -= OnClanResourceChanged;
                enemyClanData.warChanged -= OnWarChanged;
                enemyClanData.warInvitationChanged -= OnWarInvitationChanged;
                // The stage handler is attached to the player's own war, so it is removed from
                // _logic.Clan.war rather than from the shown clan.
                if (_logic.Clan != null && _logic.Clan.war != null)
                {
                    _logic.Clan.war.stageChanged -= OnWarStageChanged;
                }
            }

            _dataCenter.ClanManager.OnExpChanged -= OnExpChanged;

            _exp.OnStageCapacityChanged -= OnProgressBarLevelChanged;

            if (_clanWarTick != null)
            {
                _clanWarTick.Dispose();
                _clanWarTick = null;
            }

            // The panel's Dispose drops all its event subscribers, which is why
            // InitializeMatchmakingPanel re-adds them each time.
            _matchmakingPanel.Dispose();
            DisposeClanInfoRequest();
        }

        #region LevelBar
        /// <summary>
        /// The bar's stage index is zero-based, so index 2 shows level "3"; the upper value is
        /// unused.
        /// </summary>
        private void OnProgressBarLevelChanged(int index, int upperValue)
        {
            OnLvlChanged(index);
        }

        private void OnLvlChanged(int lvl)
        {
            _levelLabel.text = (lvl + 1).ToString();
        }

        private void OnExpChanged(int exp)
        {
            _exp.SetValue(exp, true);
        }
        #endregion

        /// <summary>
        /// A null value leaves the field unchanged, and resources without a matching link are
        /// ignored.
        /// </summary>
        private void OnClanResourceChanged(string res, int? value)
        {
            if (value.HasValue)
            {
                ResourceFieldLink link = _resourceFields.FirstOrDefault(lnk => lnk.Resource == res);
                if (link != null)
                {
                    link.Field.text = Formatter.SplitNumber(value.Value);
                }
            }
        }

        public void OnAddToBankClicked()
        {
            _guiManager.Show<ClanBankDialog.ClanBankDialog>().Init();
        }

        /// <summary>
        /// The hero screen of the carrier: a hero picked there goes to the member's hero place on the
        /// carrier (PlacingHeroController's carrier target, the clan screen's tabs).
        /// </summary>
        public void OpenHeroButton()
        {
            var data = new HeroActionData { Type = HeroActionType.Carrier };
            _guiManager.Show<ScreenHeroSelect>(Elravan.Gui.DisplayMode.ReplaceAll).Init(data, null, false, true);
        }

        private void OnStartMatchmakingClicked()
        {
            _logic.ServerCommands.StartClanMatchmaking();
        }

        private void OnStopMatchmakingClicked()
        {
            _logic.ServerCommands.StopClanMatchmaking();
        }

        private void OnRoleNotEnough()
        {
            _guiManager.ShowAlert(Locale.TryGet("clan_war_declare_error_notenoughrole"));
        }

        private void OnMembersNotEnough()
        {
            // The clan war definition's minimum member count is passed as the format argument of
            // the localized message.
            _guiManager.ShowAlert(Locale.TryGet("clan_war_declare_error_minmembers", _logic.Defs.clan.war.minMembersCount));
        }

        #region clan war indicator

        /// <summary>
        /// The indicator is shown only when the viewed map is the player's clan map and there is
        /// either a war or an unexpired incoming invitation; the invitation takes precedence over
        /// the war.
        /// </summary>
        private void UpdateClanWarIndicator()
        {
            var isMyClan = _logic.Clan != null && _dataCenter.MapModel.ClanMapId == _logic.Clan.id;
            var hasWar = _logic.Clan != null && _logic.Clan.war != null;
            var isInvitationExist = _logic.Clan != null
                && _logic.Clan.warInvitation != null
                && _logic.TimeProvider.GetTime() < _logic.Clan.warInvitation.expireTime;

            if (!isMyClan || (!hasWar && !isInvitationExist))
            {
                _clanWar.gameObject.SetActive(false);
                return;
            }
            
            _clanWar.gameObject.SetActive(true);

            // Drops any earlier hide tick so an old deadline cannot hide the indicator after the
            // state has changed.
            if (_clanWarTick != null)
            {
                _clanWarTick.Dispose();
                _clanWarTick = null;
            }

            if (isInvitationExist)
            {
                // Hides the indicator at the invitation's expiry; an invitation expiring at time T
                // disappears at T without any further event.
                _clanWarTick = _logic.GlobalTicks.AddAt(_logic.Clan.warInvitation.expireTime,
                    () => { _clanWar.gameObject.SetActive(false); });
                _clanWar.SetText(Locale.TryGet("clan_war_challenge"));
            } else if (hasWar)
            {
                // The war end time comes from the war data and the clan war definitions, and
                // serves as both the countdown target and the hide time.
                var gameEndTime = _logic.Clan.war.GetWarEndTime(_logic.Defs.clan.war);
                _clanWarTick = _logic.GlobalTicks.AddAt(gameEndTime,
                    () => { _clanWar.gameObject.SetActive(false); });
                _clanWar.SetEndTime(gameEndTime);
            }
        }
        #endregion

        #region other info panels handling

        /// <summary>
        /// Toggles the battle reports panel by sliding its container. An x of 0 shows it, and minus
        /// the prefab width moves it out by one panel width.
        /// </summary>
        public void OnBattleReportsButton()
        {
            // Stops any running slide so two coroutines never move the container at once.
            if (_battleReportsCoroutine != null)
            {
                StopCoroutine(_battleReportsCoroutine);
                _battleReportsCoroutine = null;
            }

            var panelPrefabWidth = (_battleReportsPrefab.transform as RectTransform).sizeDelta.x;

            float newXValue;
            Action onFinish;
            if (!IsBattleReportsPanelOpen())
            {
                newXValue = 0;
                _battleReportsPanel = _battleReportsPrefab.InstantiateInParent<BattleReportsPanel>(_battleReportsContainer, true);
                _battleReportsPanel.Init(_guiManager, _logic, _dataCenter, gameObject, CloseBattleReports);
                // Reports are marked viewed on opening, and the counter is refreshed afterwards so
                // it shows the new count after marking.
                if (_dataCenter.BattleReportsManager.NewBattleReportsCount() > 0)
                {
                    _dataCenter.BattleReportsManager.MarkReportsAsViewed();
                }

                UpdateNewBattleReportsCount();

                MapItemBase.ClearSelection();

                onFinish = delegate () { _battleReportsCoroutine = null; };
                if(OnInfoPanelOpen != null)
                {
                    OnInfoPanelOpen();
                }
            } else
            {
                // When closing, the panel is destroyed and the field cleared only after the slide
                // ends, so IsBattleReportsPanelOpen stays true during the slide.
                newXValue = -panelPrefabWidth;
                _battleReportsPanel.Unselect();
                onFinish = delegate ()
                {
                    _battleReportsCoroutine = null;
                    Destroy(_battleReportsPanel.gameObject);
                    _battleReportsPanel = null;
                };
            }

            // At quality level 0 the slide is skipped: the position jumps to the target and
            // onFinish runs synchronously.
            if (QualitySettings.GetQualityLevel() != 0)
            {
                _battleReportsCoroutine = AnimatePanel(_battleReportsContainer, newXValue, 0.3f, onFinish);
                StartCoroutine(_battleReportsCoroutine);
            }
            else
            {
                var targetPosition = _battleReportsContainer.anchoredPosition;
                targetPosition.x = newXValue;
                _battleReportsContainer.anchoredPosition = targetPosition;
                onFinish.Invoke();
            }
        }

        public bool IsBattleReportsPanelOpen()
        {
            return _battleReportsPanel != null;
        }

        public void CloseBattleReports()
        {
            if (IsBattleReportsPanelOpen())
            {
                OnBattleReportsButton();
            }
        }

        /// <summary>
        /// Each frame lerps from the current position toward the target with t = elapsed /
        /// duration, so movement slows near the end; with 0.3 s and 0.15 s elapsed, it covers half
        /// the remaining distance. After the loop the position is snapped to the target and
        /// onFinish runs.
        /// </summary>
        private IEnumerator AnimatePanel(RectTransform panel, float toXValue, float animationTime, Action onFinish)
        {
            var targetPosition = panel.anchoredPosition;
            targetPosition.x = toXValue;

            var timePass = 0.0f;
            while (timePass <= animationTime)
            {
                timePass += Time.deltaTime;
                panel.anchoredPosition = Vector3.Lerp(panel.anchoredPosition, targetPosition, timePass / animationTime);
                yield return null;
            }

            panel.anchoredPosition = targetPosition;
            onFinish.Invoke();
        }

        /// <summary>
        /// Counts every report held for the player, viewed or not, unlike
        /// UpdateNewBattleReportsCount.
        /// </summary>
        public bool HasBattleReports()
        {
            return _logic.Data.self.battleReports.Count > 0;
        }

        public void UpdateNewBattleReportsCount()
        {
            int newReportsCount = _dataCenter.BattleReportsManager.NewBattleReportsCount();
            _battleReportsCounter.SetValue(newReportsCount);
        }

        /// <summary>
        /// The battle reports panel is the only info panel here, so these wrappers delegate to it.
        /// </summary>
        public bool IsInfoPanelsOpen() { return IsBattleReportsPanelOpen(); }

        public void CloseInfoPanels() { CloseBattleReports(); }

        /// <summary>
        /// Closes the panel before hiding its container.
        /// </summary>
        public void HideInfoPanelsButtons()
        {
            CloseInfoPanels();
            _battleReportsContainer.gameObject.SetActive(false);
        }

        public void ShowInfoPanelsButtons()
        {
            _battleReportsContainer.gameObject.SetActive(true);
        }
        #endregion
    }
}
