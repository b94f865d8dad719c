/*
 * Shows a player's squads for one clan war attack slot, picked by tab, in one of three modes:
 * setup with an accept button, finished with the battle result and a replay button, or a past
 * unused attack with no button. Init sorts the heroes in every stored clan war squad into used and
 * selected sets, then turns a tab on; TabChange records that tab's index and RefreshItems rebuilds
 * the squad elements for it. A hero or unit change click closes this dialog and opens a selection
 * screen, and that screen's callbacks show a fresh dialog through Init(attackIndex).
 * IsPlayerAttackUsed maps an attack index across war stages, and GetPlayerAttackBattleReports
 * builds one report slot per attack, with null where there is no report, which FillReportData and
 * OnPreview read by the current index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Gui;
using Elravan.Locale;
using Elravan.Server;
using Rambo.Battle.Initialization;
using Rambo.Models;
using Rambo.Utils;
using lanvetor;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    public class ClanWarUnitsDialog : GuiController
    {
        [SerializeField] private Toggle[] _tabs;
        [SerializeField] private GameObject _squadPrefab;
        [SerializeField] private RectTransform _squadsContainer;

        [SerializeField] private Text _titleText;
        [SerializeField] private Button _button;
        [SerializeField] private Text _buttonText;

        [SerializeField] private GameObject _readyBlock;
        [SerializeField] private GameObject _doneBlock;

        [SerializeField] private Text _attackTargetText;
        [SerializeField] private Text _attackResultText;
        [SerializeField] private Text _landingStatusText;

        /// <summary>
        /// Stays -1 until a tab turns on; RefreshItems and the report lookups use it as a list
        /// index, so TabChange must run before them.
        /// </summary>
        private int _currentAttackIndex = -1;
        /// <summary>
        /// Hero of the squad being edited, or null; set in OnHeroChangeClicked and read by the hero
        /// comparer and disabler.
        /// </summary>
        private int? _currentSquadHero;

        private readonly List<ClanWarUnitsDialogSquadElement> _squadElements =
            new List<ClanWarUnitsDialogSquadElement>();

        /// <summary>
        /// Used as a set of hero ids (values are always true); holds heroes whose squad is already
        /// deployed.
        /// </summary>
        private readonly Dictionary<int, bool> _usedHeroes = new Dictionary<int, bool>();
        /// <summary>
        /// Set of hero ids assigned to a squad that is not deployed, from any attack.
        /// </summary>
        private readonly Dictionary<int, bool> _selectedHeroes = new Dictionary<int, bool>();
        /// <summary>
        /// One entry per attack index, null where the attack is unused or no report was matched;
        /// rebuilt by every RefreshItems.
        /// </summary>
        private List<BattleReport> _attackBattleReports;
        private BlockingOverlay _blockingOverlay;

        public void Init()
        {
            // Clamps the attack number to the last tab, e.g. with 3 tabs an attack number of 5
            // selects index 2.
            int attackIndex = Math.Min(_dataCenter.ClanManager.GetAttackNumber(), _tabs.Length - 1);
            Init(attackIndex);
        }

        public void Init(int attackIndex)
        {
            // Squads from all attacks are scanned, so a hero counts as used or selected on every
            // tab. Entries are only added, never removed.
            if (_logic.Data.self.clanWarSquads != null)
            {
                foreach (var clanWarStageSquads in _logic.Data.self.clanWarSquads)
                {
                    foreach (var squad in clanWarStageSquads.Value.Values)
                    {
                        int? heroId = squad.heroId;
                        if (heroId == null)
                        {
                            continue;
                        }

                        // A null deployed flag counts as not deployed, so that hero goes into the
                        // selected set.
                        if (squad.deployed.GetValueOrDefault(false))
                        {
                            _usedHeroes[(int) squad.heroId] = true;
                        }
                        else
                        {
                            _selectedHeroes[(int) squad.heroId] = true;
                        }
                    }
                }
            }

            // Unity raises a Toggle's value-changed event only when isOn actually changes.
            _tabs[attackIndex].isOn = true;
            int maxAttackSeen = _dataCenter.ClanManager.GetAttackNumber();
            // Unlike the tab chosen above, this index is not clamped, so it is range-checked
            // before marking the tab of the current attack number.
            if (maxAttackSeen < _tabs.Length && maxAttackSeen >= 0)
            {
                _tabs[maxAttackSeen].transform.FindChild("AvalableIcon").gameObject.SetActive(true);
            }
        }
        public void TabChange(Toggle currentTab)
        {
            // Calls for a tab turning off are ignored, so the list is rebuilt once, for the tab
            // turning on.
            if (!currentTab.isOn)
            {
                return;
            }

            for (int i = 0; i < _tabs.Length; i++)
            {
                var tab = _tabs[i];
                if (tab != currentTab)
                {
                    tab.interactable = true;
                    // Other tabs go to the back and the current tab is made last sibling below, so
                    // the current tab draws on top.
                    tab.transform.SetAsFirstSibling();
                }
                else
                {
                    _currentAttackIndex = i;
                }
            }

            currentTab.transform.SetAsLastSibling();

            RefreshItems();
        }

        private void RefreshItems()
        {
            _attackBattleReports = GetPlayerAttackBattleReports();
            int attackNumber = _dataCenter.ClanManager.GetAttackNumber();
            
            // Old squad elements are disposed first, so _squadElements only ever holds the current
            // tab's squads.
            DestroyItems();
            
            // The shown attack number is one-based: index 0 is titled as attack 1.
            _titleText.text = Locale.TryGet("clan_war_units_title", _currentAttackIndex + 1).ToUpperInvariant();
                
            bool interactable = true;
            _button.gameObject.SetActive(true);
            // The same button serves OnPreview and OnAccept across tab changes, so old listeners
            // are removed before one is added.
            _button.onClick.RemoveAllListeners();
            // Three cases: a used attack shows the done block and replay; an unused index below
            // the current attack number hides both blocks and the button; any other index shows
            // the ready block with accept.
            if (IsPlayerAttackUsed(_currentAttackIndex))
            {
                _readyBlock.SetActive(false);
                _doneBlock.SetActive(true);
                _button.onClick.AddListener(OnPreview);
                _buttonText.text = Locale.TryGet("playback_title");

                _landingStatusText.text = Locale.TryGet("landing_finished");
                
                FillReportData();
            }
            else
            {
                if (_currentAttackIndex < attackNumber)
                {
                    _readyBlock.SetActive(false);
                    _doneBlock.SetActive(false);
                    _button.gameObject.SetActive(false);
                }
                else
                {
                    _readyBlock.SetActive(true);
                    _doneBlock.SetActive(false);
                    _button.onClick.AddListener(OnAccept);
                    _buttonText.text = Locale.TryGet("accept_button");
                    
                    // Only in the ready case are the squad elements created with interactable set
                    // to false.
                    interactable = false;
                }

                _landingStatusText.text = Locale.TryGet("select_landing_squad");
            }

            // Squad ids are sorted so elements appear in ascending id order; the last one is
            // flagged when passed to Init.
            List<int> squadsOrder = _logic.Data.self.squads.Keys.ToList();
            squadsOrder.Sort();
            for (var i = 0; i < squadsOrder.Count; i++)
            {
                var squadId = squadsOrder[i];

                var squadElement = _squadPrefab.InstantiateInParent<ClanWarUnitsDialogSquadElement>(_squadsContainer, false);
                squadElement.HeroChangeClicked += OnHeroChangeClicked;
                squadElement.UnitChangeClicked += OnUnitChangeClicked;
                // i is the display position and squadId the dictionary key; they differ when ids
                // are not 0..n-1.
                squadElement.Init(_logic, _dataCenter, i, squadId, _currentAttackIndex, i == squadsOrder.Count - 1, interactable, IsHeroUnused(squadId));
                _squadElements.Add(squadElement);
            }
        }

        private bool IsHeroUnused(int squadId)
        {
            // Short-circuits to false when there are no clan war squads, no entry for this attack,
            // no entry for the squad, or a null unused flag.
            return _logic.Data.self.clanWarSquads != null &&
                   _logic.Data.self.clanWarSquads.ContainsKey(_currentAttackIndex) &&
                   _logic.Data.self.clanWarSquads[_currentAttackIndex].ContainsKey(squadId) &&
                   _logic.Data.self.clanWarSquads[_currentAttackIndex][squadId].unused.GetValueOrDefault(false);
        }

        private void FillReportData()
        {
            // A null slot means no matched report, so the done block and replay button are hidden
            // instead.
            BattleReport report = _attackBattleReports[_currentAttackIndex];
            if (report == null)
            {
                Debug.LogWarning("cant find battle report for attack index: " + _currentAttackIndex);
                _doneBlock.SetActive(false);
                _button.gameObject.SetActive(false);
                return;
            }
            
            if (report.success)
            {
                _attackResultText.text = Locale.TryGet("attack_win");
            }
            else
            {
                _attackResultText.text = Locale.TryGet("attack_fail");
            }

            // Report types other than these two leave the target text unchanged.
            if (report.type == "clanWarBattleCarrier")
            {
                _attackTargetText.text = Locale.TryGet("attack_target_carrier");
            }
            else if (report.type == "clanWarBattleBase")
            {
                _attackTargetText.text = report.victimName;
            }
        }

        private void OnUnitChangeClicked(ClanWarUnitsDialogSquadElement element)
        {
            // Attack index and squad id are read into locals before Close, and the unit screen is
            // initialised with them.
            int attackIndex = _currentAttackIndex;
            int squadId = element.SquadId;
            Close();
            var dialog = _guiManager.Show<UnitSelectDialog>(DisplayMode.ExclusiveOverlay, true);
            dialog.InitClanWar(squadId, attackIndex);
        }

        private void OnHeroChangeClicked(ClanWarUnitsDialogSquadElement element)
        {
            int attackIndex = _currentAttackIndex;
            int squadId = element.SquadId;
            Close();

            // Reset first, so a hero from an earlier edit never lingers when this attack or squad
            // has no stored entry.
            _currentSquadHero = null;
            if (_logic.Data.self.clanWarSquads != null &&
                _logic.Data.self.clanWarSquads.ContainsKey(attackIndex) &&
                _logic.Data.self.clanWarSquads[attackIndex].ContainsKey(squadId))
            {
                _currentSquadHero = _logic.Data.self.clanWarSquads[attackIndex][squadId].heroId;
            }

            var dialog = _guiManager.Show<ScreenHeroSelect>(DisplayMode.Normal, true);
            // The back callback shows a new dialog on the same attack tab.
            dialog.Init(new HeroActionData
            {
                Type = HeroActionType.Select,
                ShowChests = false,
                ShowAddHero = false,
                ShowHeroBoostConsumables = false,
                HeroSelectText = Locale.TryGet("clan_war_units_choose_hero"),
                HeroDisabler = HeroSelectDisabler,
                HeroComparison = HeroComparer,
                HeroActionTypeSelector = HeroActionSelector
            }, () => _guiManager.Show<ClanWarUnitsDialog>(DisplayMode.ExclusiveOverlay, true).Init(attackIndex), false, true);
            // Picking a hero already assigned to another squad asks for confirmation first; only
            // the yes callback assigns, so cancelling assigns nothing.
            dialog.OnHeroSelect += heroId =>
            {
                if (_selectedHeroes.ContainsKey(heroId))
                {
                    // hero has already been selected by another squad
                    var replaceHeroesConfirmation = _guiManager.Show<SimpleDialog>(DisplayMode.ExclusiveOverlay, true);
                    replaceHeroesConfirmation.InitYesNoDialog("clan_war_units_choose_hero_title", "clan_war_units_choose_hero_desc", 
                                                              "change_hero_place_button", "cancel_button");
                    replaceHeroesConfirmation.OnYesCallback += () =>
                    {
                        SetClanWarHero(dialog, attackIndex, squadId, heroId);
                    };
                    
                }
                else
                {
                    SetClanWarHero(dialog, attackIndex, squadId, heroId);
                }
            };
        }

        /// <summary>
        /// Closes the hero screen, sends the assignment command, then shows a new dialog whose Init
        /// rebuilds the hero sets from the updated data.
        /// </summary>
        private void SetClanWarHero(ScreenHeroSelect dialog, int attackIndex, int squadId, int heroId)
        {
            dialog.Close();
            _logic.Commands.SetClanWarHero(attackIndex, squadId, heroId);
            _guiManager.Show<ClanWarUnitsDialog>(DisplayMode.ExclusiveOverlay, true).Init(attackIndex);
        }

        /// <summary>
        /// Heroes that are used or assigned to a squad get the Squad action type; every other
        /// entry, hero or not, gets Select.
        /// </summary>
        private HeroActionType HeroActionSelector(Gui.Data.ScreenHeroSelectEntry entry)
        {
            Gui.Data.ScreenHeroSelectEntry.Hero hero = entry as Gui.Data.ScreenHeroSelectEntry.Hero;
            if (hero == null)
            {
                return HeroActionType.Select;
            }

            if (_selectedHeroes.ContainsKey(hero.HeroId) || _usedHeroes.ContainsKey(hero.HeroId))
            {
                return HeroActionType.Squad;
            }

            return HeroActionType.Select;
        }

        /// <summary>
        /// Orders hero entries: unused before used, then the current squad's hero after the others,
        /// then unassigned before assigned, then the default order. E.g. with a used, b neither
        /// used nor assigned, the helper returns 1 and a sorts after b. Non-hero pairs use the
        /// default comparer directly.
        /// </summary>
        private int HeroComparer(Gui.Data.ScreenHeroSelectEntry a, Gui.Data.ScreenHeroSelectEntry b,
                                 Comparison<Gui.Data.ScreenHeroSelectEntry> defaultComparer)
        {
            Gui.Data.ScreenHeroSelectEntry.Hero aHero = a as Gui.Data.ScreenHeroSelectEntry.Hero;
            Gui.Data.ScreenHeroSelectEntry.Hero bHero = b as Gui.Data.ScreenHeroSelectEntry.Hero;

            if (aHero!=null && bHero!=null)
            {
                int comparisonResult = HeroComparer(_usedHeroes, aHero, bHero);
                if (comparisonResult != 0)
                {
                    return comparisonResult;
                }

                // HeroId is compared with a nullable int, so the explicit null check is what
                // guards the case of no current hero.
                if (aHero.HeroId == _currentSquadHero && _currentSquadHero!=null)
                {
                    return 1;
                }
                if (bHero.HeroId == _currentSquadHero && _currentSquadHero!=null)
                {
                    return -1;
                }

                comparisonResult = HeroComparer(_selectedHeroes, aHero, bHero);
                if (comparisonResult != 0)
                {
                    return comparisonResult;
                }
                return defaultComparer(a, b);
            }

            return defaultComparer(a, b);
        }

        /// <summary>
        /// Returns 1 when only a is in the collection, -1 when only b is, and 0 when both or
        /// neither are, so members sort after non-members.
        /// </summary>
        private int HeroComparer(Dictionary<int, bool> collection, Gui.Data.ScreenHeroSelectEntry.Hero aHeroEntry, Gui.Data.ScreenHeroSelectEntry.Hero bHeroEntry)
        {
            bool aHeroContains = collection.ContainsKey(aHeroEntry.HeroId);
            bool bHeroContains = collection.ContainsKey(bHeroEntry.HeroId);
            if (aHeroContains && bHeroContains || !aHeroContains && !bHeroContains)
            {
                return 0;
            }
            if (aHeroContains)
            {
                return 1;
            }
            return -1;
        }

        /// <summary>
        /// A non-null string disables the entry and supplies the reason; null leaves it selectable.
        /// Heroes assigned to another squad stay selectable and go through the confirmation
        /// instead.
        /// </summary>
        private string HeroSelectDisabler(Gui.Data.ScreenHeroSelectEntry entry)
        {
            Gui.Data.ScreenHeroSelectEntry.Hero hero = entry as Gui.Data.ScreenHeroSelectEntry.Hero;
            if (hero != null)
            {
                if (_usedHeroes.ContainsKey(hero.HeroId))
                {
                    return Locale.TryGet("clan_war_units_choose_hero_already_used");
                }
                if (_currentSquadHero == hero.HeroId && _currentSquadHero != null)
                {
                    return Locale.TryGet("clan_war_units_choose_hero_current");
                }
            }

            return null;
        }

        private void DestroyItems()
        {
            foreach (var element in _squadElements)
            {
                element.Dispose();
            }

            _squadElements.Clear();
        }

        /// <summary>
        /// Squad elements are disposed before the base class's own disposal.
        /// </summary>
        public override void Dispose()
        {
            DestroyItems();
            base.Dispose();
        }

        /// <summary>
        /// Closes the dialog, shows a connecting overlay, and starts loading the replay for the
        /// current attack's battle id; the handlers below finish the flow.
        /// </summary>
        public void OnPreview()
        {
            Close();
            BattleReport report = _attackBattleReports[_currentAttackIndex];
            _blockingOverlay = BlockingOverlay.ShowConnecting(_guiManager);
            LoadReplayRequest request = new LoadReplayRequest(report.battleId);
            request.Complete += OnReplayLoaded;
            request.Error += OnError;
            request.Start();
        }

        /// <summary>
        /// Both handlers are removed on completion, so the request keeps no reference to this
        /// dialog.
        /// </summary>
        private void OnReplayLoaded(Elravan.Server.HttpRequest request)
        {
            BattleReport report = _attackBattleReports[_currentAttackIndex];
            request.Complete -= OnReplayLoaded;
            request.Error -= OnError;
            if (_blockingOverlay != null)
            {
                BlockingOverlay.Hide(_guiManager, false);
            }

            _blockingOverlay = null;

            IReplayDataProvider replayDataProvider;
            // A returned dialog means the data could not be used; only a null result lets the
            // replay start with the provider filled in.
            SimpleDialog simpleDialog = GuiManagerTools.DeserializeReplayOrShowDialog(_guiManager, request.ResponseBody, out replayDataProvider);
            if (simpleDialog == null)
            {
                GameStateManager.WatchReplay(report, replayDataProvider);
            }
        }

        /// <summary>
        /// On failure the overlay is hidden and the app-reload dialog is shown, with the replay
        /// error code combined with the request's own error code.
        /// </summary>
        private void OnError(Elravan.Server.HttpRequest request)
        {
            request.Complete -= OnReplayLoaded;
            request.Error -= OnError;
            if (_blockingOverlay != null)
            {
                BlockingOverlay.Hide(_guiManager, false);
            }

            _blockingOverlay = null;
            
            GameStateManager.ReloadAppDialog(
                new ComplexErrorCode(GameErrorCode.ReplayError, request.ErrorCode));
        }

        public void OnAccept()
        {
            Close();

            // The clan global map opens only outside the carrier and preview game states;
            // otherwise accepting just closes the dialog.
            if (!GameStateManager.GameState.IsCarrier && !GameStateManager.GameState.IsPreview)
            {
                GameStateManager.OpenClanGlobalMap();
            }
        }

        /// <summary>
        /// index covers the whole war; the loop walks WAR_STAGES in order, adding each stage's
        /// attacks until index falls inside one. With stages of 2 and 3 attacks, index 3 lands in
        /// stage two as local index 1; with 1 attack left there, 3 - 1 = 2 attacks are used, and 1
        /// &lt; 2, so it is used. Past every stage, currentStage stays the first stage and index is
        /// reduced by the total.
        /// </summary>
        public bool IsPlayerAttackUsed(int index)
        {
            ClanWarMember self = _logic.Clan.war.members[_logic.Data.self.userId];

            Dictionary<string, ClanDef_war_stages_value> stageDefs = _logic.Defs.clan.war.stages;
            int startAttackIndex = 0;
            List<string> warStages = ClanManager.WAR_STAGES;
            string currentStage = ClanManager.WAR_STAGES[0];
            for (int i = 0; i < warStages.Count; ++i)
            {
                int attacks = stageDefs[warStages[i]].attacks;
                if (index < attacks + startAttackIndex)
                {
                    currentStage = warStages[i];
                    break;
                }
                startAttackIndex += attacks;
            }

            // When a stage is found, index is at least its start, so this always turns it into a
            // stage-local index.
            if (index >= startAttackIndex)
            {
                index -= startAttackIndex;
            }

            return index < stageDefs[currentStage].attacks - self.attacksLeft[currentStage];
        }

        /// <summary>
        /// Builds one slot per attack in the war, in attack order.
        /// </summary>
        public List<BattleReport> GetPlayerAttackBattleReports()
        {
            string playerId = _logic.Data.self.userId;
            string clanId = _logic.Clan.id;

            int attacksCountPerWar = _logic.Queries.GetAttacksCountPerWar();
            List<BattleReport> attackBattleReports = new List<BattleReport>(attacksCountPerWar);

            List<BattleReport> battleReports = _dataCenter.BattleReportsManager.GetClanBattleReports();
            // Sorts newest first.
            battleReports.Sort((b1, b2) => -b1.time.CompareTo(b2.time));
            
            for (int i = 0; i < attacksCountPerWar; ++i)
            {
                if (IsPlayerAttackUsed(i))
                {
                    bool reportFound = false;
                    foreach (BattleReport report in battleReports)
                    {
                        // Each used attack takes the newest report by this player for this clan
                        // not yet taken; the Contains check stops one report filling two slots.
                        // With attacks 0 and 1 used and reports at times 10 and 20, index 0 gets
                        // time 20 and index 1 gets time 10.
                        if (report.aggressorClanId == clanId && report.aggressorId == playerId &&
                            !attackBattleReports.Contains(report))
                        {
                            attackBattleReports.Add(report);
                            reportFound = true;
                            break;
                        }
                    }

                    if (!reportFound)
                    {
                        attackBattleReports.Add(null);
                    }
                }
                else
                {
                    attackBattleReports.Add(null);
                }
            }

            return attackBattleReports;
        }
    }
}
