/*
 * Drives the fuse panel of a hero boost dialog. For the owner's selected hero it works out a
 * FuseState, builds one cell per required material, shows current and next-level health, DPS and
 * skill power, and switches between the enabled and disabled fuse buttons. UpdateFuseContent is
 * the entry point and needs Init to have run first. It resets the state, lets UpdateFuseElements
 * lower it, and then updateFuseResult reads the final value. Clicks on material cells or on the
 * disabled button toggle a shared tooltip whose action closes the dialog or re-inits it. FuseHero
 * charges bucks, except at the tutorial stage, runs the fuse command, and has the owner refresh.
 */
using Elravan.Gui;
using Elravan.Locale;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Data;
using Rambo.Models;
using Rambo.SharedLogic;
using Rambo.Tools;
using Rambo.Utils;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    public class HeroFuseController : MonoBehaviour
    {
        /// <summary>
        /// When the player's tutorialStage equals this id, the price shows as free and FuseHero
        /// skips the resource spend.
        /// </summary>
        private const string FuseHeroTutorialStageId = "heroFuse0";

        /// <summary>
        /// CanFuse is the starting value; each other value records why fusing is blocked and
        /// decides what the disabled-button click shows.
        /// </summary>
        public enum FuseState
        {
            CanFuse,
            LowLevel,
            MaxFuse,
            NoMaterials
        }

        [SerializeField]
        private GameObject _fuseResult;

        [SerializeField]
        private PriceElement _fusePriceElement;

        [SerializeField]
        private Transform _fuseItemsContainer;

        [SerializeField]
        private GameObject _fuseItemPrefab;

        [SerializeField]
        private GameObject _fuseButton;

        [SerializeField]
        private Text _fuseLockedDescriptionText;

        [SerializeField]
        private GameObject _fuseDisabledButton;

        [SerializeField]
        private ScrollRect _fuseScrollRect;

        [SerializeField]
        private TextValuesAssigner _healthRise;

        [SerializeField]
        private TextValuesAssigner _damageRise;

        [SerializeField]
        private Text _skillRiseDescText;

        [SerializeField]
        private Color _skillColor;

        [SerializeField]
        private FuseTooltip _fuseTooltip;

        private BoostHeroDialog _owner;
        private List<BoostHeroDialogFuseElement> _fuseElements;
        /// <summary>
        /// Written by UpdateFuseContent and UpdateFuseElements, read by updateFuseResult and
        /// OnFuseBlockedClicked.
        /// </summary>
        private FuseState _currentFuseState;

        protected GuiManager _guiManager;
        protected DataCenter _dataCenter;
        protected ISharedLogic _logic;

        /// <summary>
        /// Only stores references; every other member reads these fields, so this must be called
        /// first.
        /// </summary>
        public void Init(BoostHeroDialog owner, GuiManager guiManager, DataCenter data, ISharedLogic logic)
        {
            _owner = owner;
            _guiManager = guiManager;
            _dataCenter = data;
            _logic = logic;
        }

        private void OnFuseElementSelect(BoostHeroDialogFuseElement element)
        {
            // Clicking a cell other than the tooltip's current Owner always shows it; clicking the
            // same cell again flips its visibility. Example: tooltip open for cell A, click A
            // hides it, then click B shows it for B.
            _fuseTooltip.gameObject.SetActive(_fuseTooltip.Owner != element.gameObject ? true : !_fuseTooltip.gameObject.activeInHierarchy);

            if (_fuseTooltip.gameObject.activeInHierarchy)
            {
                var boostHeroConsumableDef = _logic.Defs.heroBoostConsumables[element.Data.Id];
                // A material obtainable from a capturable map cell offers a jump to that cell;
                // otherwise, or when no cell id is found, the market offer below is shown.
                if (boostHeroConsumableDef.restriction.captureCell != null)
                {
                    var cellId = _logic.Queries.GetCellIdByMaterialId(element.Data.Id);
                    if(!string.IsNullOrEmpty(cellId))
                    {
                        _fuseTooltip.Show(1,
                            new[] {Locale.TryGet(boostHeroConsumableDef.name), Locale.TryGet("get_fuse_material_cell") },
                            element.gameObject,
                            () => {
                                _owner.Close();
                                _dataCenter.GlobalMapView.GotoCell(cellId);
                            });
                        // Returning here keeps the market tooltip from replacing the cell tooltip.
                        return;
                    }
                }
                _fuseTooltip.Show(1, new[] { Locale.TryGet("no_material_cells") }, element.gameObject, () => {
                    _owner.Close();
                    _guiManager.TryGetOrCreate<ScreenPlayerMarket>(DisplayMode.Window)
                                .Init(MarketType.Premium, "medalChest", false, true);
                });
            }
        }

        public void OnFuseBlockedClicked()
        {
            // Same toggle rule as for material cells, except that in MaxFuse the tooltip is always
            // hidden and only the locked text reacts.
            _fuseTooltip.gameObject.SetActive(
                ((_fuseTooltip.Owner != _fuseDisabledButton.gameObject) ?
                    true
                    : !_fuseTooltip.gameObject.activeInHierarchy) &&
                _currentFuseState != FuseState.MaxFuse
            );
           
            switch (_currentFuseState)
            {
                case FuseState.MaxFuse:
                    _fuseLockedDescriptionText.color = Color.red;
                    // The coroutine turns the text back to white after two seconds.
                    StartCoroutine(OnMaxFuseBlockedClicked());
                    break;
                case FuseState.LowLevel:
                    if (_fuseTooltip.gameObject.activeInHierarchy)
                    {
                        var heroData = _logic.Data.self.heroes[_owner.HeroId];
                        // fusionCounter + 1 indexes the next fuse level, whose restriction holds
                        // the required hero level shown in the message.
                        var nextFuseLevelDef = _logic.Defs.heroFuses[heroData.fusionCounter + 1];
                        _fuseTooltip.Show(0, new[] { Locale.TryGet("hero_boost_dialog_low_level_for_fuse", nextFuseLevelDef.restriction.heroLevel.level) }, _fuseDisabledButton.gameObject, () =>
                        {
                            // The action re-runs the owner's Init for the same hero with 0 as the
                            // second argument.
                            _owner.Init(_owner.HeroId, 0);
                        });
                    }
                    break;
                case FuseState.NoMaterials:
                    if (_fuseTooltip.gameObject.activeInHierarchy)
                    {
                        _fuseTooltip.Show(0, new[] { Locale.TryGet("hero_boost_dialog_not_enought_materials_for_fuse") }, _fuseDisabledButton.gameObject, () => {
                            _owner.Close();
                            _guiManager.TryGetOrCreate<ScreenPlayerMarket>(DisplayMode.Window)
                                        .Init(MarketType.Premium, "medalChest", false, true);
                        });
                    }
                    break;
            }
        }

        private IEnumerator OnMaxFuseBlockedClicked()
        {
            yield return new WaitForSeconds(2.0f);
            _fuseLockedDescriptionText.color = Color.white;
        }

        public void UpdateFuseContent(bool enableFuse)
        {
            // The state is reset on every call. The max check only runs when a hero is selected,
            // because HeroId -1 means none.
            _currentFuseState = FuseState.CanFuse;
            _fuseResult.gameObject.SetActive(_owner.HeroId != -1);
            if (_owner.HeroId != -1)
            {
                var heroData = _logic.Data.self.heroes[_owner.HeroId];

                // Example: with 5 heroFuses entries, fusionCounter 4 is the last level, so there
                // is no next level to index.
                if (heroData.fusionCounter == _logic.Defs.heroFuses.Length - 1)
                    _currentFuseState = FuseState.MaxFuse;
            }

            // enableFuse is passed by ref so a material shortage or a low level can switch to the
            // disabled button. It must run before updateFuseResult, which reads the state it sets.
            UpdateFuseElements(ref enableFuse);
            updateFuseResult();

            // The locked description is visible only at max fuse.
            _fuseLockedDescriptionText.gameObject.SetActive(_currentFuseState == FuseState.MaxFuse);
            _fuseButton.SetActive(enableFuse);
            _fuseDisabledButton.SetActive(!enableFuse);
        }

        /// <summary>
        /// Does nothing when no hero is selected.
        /// </summary>
        private void updateFuseResult()
        {
            if (_owner.HeroId != -1)
            {
                var heroData = _logic.Data.self.heroes[_owner.HeroId];
                var heroDef = _logic.Defs.heroes[heroData.defId];
                var skillDef = _logic.Defs.heroSkills[heroDef.skillId];
                var currentHeroStats = _logic.Queries.CalculateHeroStats(heroData.defId, heroData.level, heroData.fusionCounter);

                // Each list holds the current value and, unless at max fuse, the next-level value,
                // so the assigners receive one or two strings.
                List<string> healthList = new List<string>();
                healthList.Add(currentHeroStats.health.ToString());
                List<string> dpsList = new List<string>();
                dpsList.Add(DefTools.CalculateDPS(heroDef, currentHeroStats.damage).ToString());

                // At max fuse this stays a plain number; otherwise it becomes a colored "(current
                // -> next)" string, for example "(12 -> 15)" wrapped in a tag with _skillColor's
                // hex.
                string skillPower = DefTools.CalculateSkillPowerForView(_logic, heroDef.skillId, heroData.fusionCounter).ToString();
                if (_currentFuseState != FuseState.MaxFuse)
                {
                    var nextStateHeroStats = _logic.Queries.CalculateHeroStats(heroData.defId, heroData.level, heroData.fusionCounter + 1);
                    healthList.Add(nextStateHeroStats.health.ToString());
                    dpsList.Add(DefTools.CalculateDPS(heroDef, nextStateHeroStats.damage).ToString());

                    if (_logic.Data.self.tutorialStage == FuseHeroTutorialStageId)
                    {
                        _fusePriceElement.Init(null, Locale.TryGet("free"));
                    }
                    else
                    {
                        var fuseLevelDefwww = _logic.Defs.heroFuses[heroData.fusionCounter + 1];
                        int price = fuseLevelDefwww.bucksCost;
                        // The third argument is true when the player has fewer bucks than the
                        // price. Example: price 100 with 80 bucks gives true.
                        _fusePriceElement.Init(null, price, _dataCenter.PlayerModel.Resources["bucks"] < price);
                    }

                    var skillStringRiseColor = _currentFuseState != FuseState.MaxFuse ? " -> " + DefTools.CalculateSkillPowerForView(_logic, heroDef.skillId, heroData.fusionCounter + 1).ToString() : string.Empty;
                    skillPower = "<color=" + Converter.ColorToHex(_skillColor) + ">(" + skillPower + skillStringRiseColor + ")</color>";
                }

                _healthRise.SetValues(healthList.ToArray());
                _damageRise.SetValues(dpsList.ToArray());
                // The localized skill description receives the power string as its format
                // argument.
                _skillRiseDescText.text = Locale.TryGet(skillDef.desc, skillPower);
            }
        }

        /// <summary>
        /// Old cells are destroyed and rebuilt on every call. Detaching them first removes them
        /// from the container at once, because Unity's Destroy is deferred until the end of the
        /// frame.
        /// </summary>
        private void UpdateFuseElements(ref bool enableFuse)
        {
            if (_fuseElements == null)
            {
                _fuseElements = new List<BoostHeroDialogFuseElement>();
            }
            else
            {
                foreach (var fuseElement in _fuseElements)
                {
                    fuseElement.transform.SetParent(null);
                    Destroy(fuseElement.gameObject);
                }

                _fuseElements.Clear();
            }

            // Material cells are built only when the caller passed true; otherwise the container
            // stays empty.
            if (enableFuse)
            {
                var heroData = _logic.Data.self.heroes[_owner.HeroId];
                var heroDef = _logic.Defs.heroes[heroData.defId];
                var fuseLevelDefwww = _logic.Defs.heroFuses[heroData.fusionCounter + 1];

                var newData = new List<BoostHeroDialog.FuseEntry>();

                // The required materials depend on the hero's skill type and map consumable id to
                // required count.
                var matsStat = fuseLevelDefwww.materials[_logic.Defs.heroSkills[heroDef.skillId].type];
                var userMats = _logic.Data.self.heroBoostConsumables;
                var defMats = _logic.Defs.heroBoostConsumables;
                foreach (var mat in matsStat)
                {
                    // A missing inventory or a missing entry counts as zero owned.
                    var userMatCount = (userMats != null && userMats.ContainsKey(mat.Key)) ? userMats[mat.Key] : 0;
                    var defMat = defMats[mat.Key];

                    BoostHeroDialog.FuseEntry fuseEntry = new BoostHeroDialog.FuseEntry()
                    {
                        Id = mat.Key,
                        IconId = defMat.icon,
                        AvailableCount = userMatCount,
                        RequairedCount = mat.Value
                    };
                    newData.Add(fuseEntry);

                    var go = _fuseItemPrefab.InstantiateInParent<BoostHeroDialogFuseElement>(_fuseItemsContainer);
                    _fuseElements.Add(go);

                    go.Init(_dataCenter, fuseEntry, OnFuseElementSelect);

                    // Any single shortfall blocks fusing. Example: 3 required and 2 owned gives
                    // NoMaterials.
                    if (userMatCount < mat.Value)
                    {
                        _currentFuseState = FuseState.NoMaterials;
                        enableFuse = false;
                    }
                }

                // Scrolling is enabled only when there are more than four cells.
                _fuseScrollRect.enabled = _fuseElements.Count > 4;
                // This runs after the material loop, so LowLevel overrides NoMaterials. Example:
                // required level 10 means a hero at level 9 passes, while level 8 sets LowLevel.
                if (fuseLevelDefwww.restriction.heroLevel.level - 1 > heroData.level)
                {
                    _currentFuseState = FuseState.LowLevel;
                    enableFuse = false;
                }
            }
        }

        /// <summary>
        /// Uses the same fuse level as the price shown in updateFuseResult.
        /// </summary>
        public void FuseHero()
        {
            if (_logic.Data.self.tutorialStage == FuseHeroTutorialStageId)
            {
                DoFuseHero(_owner.HeroId, false);
            }
            else
            {
                var heroData = _logic.Data.self.heroes[_owner.HeroId];
                var fuseLevelDefwww = _logic.Defs.heroFuses[heroData.fusionCounter + 1];

                int price = fuseLevelDefwww.bucksCost;
                var resCost = new PlayerResources();
                resCost.SetResource("bucks", price);
                // The callback's enough flag decides the second argument: when bucks are not
                // enough, DoFuseHero is called with spendReal true.
                ResourceSpendTool.Process(resCost, _guiManager, _dataCenter.PlayerModel.GetResourcesCost, _dataCenter.PlayerModel.Resources,
                (enough, builders) =>
                {
                    DoFuseHero(_owner.HeroId, !enough);
                });
            }
        }

        private void DoFuseHero(int heroId, bool spendReal)
        {
            _logic.Commands.FuseHero(heroId, spendReal);

            // After the command, the owner reloads the hero and rebuilds this panel through its
            // own UpdateFuseContent.
            _owner.SetHero(heroId);
            _owner.UpdateFuseContent();
        }

        public void Disable()
        {
            // The tooltip is hidden first so it does not stay visible while the panel is inactive.
            _fuseTooltip.Hide();
            gameObject.SetActive(false);
        }
    }
}
