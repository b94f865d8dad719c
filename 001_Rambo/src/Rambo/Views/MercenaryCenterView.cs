/*
 * Controls the mercenary center: a boost hero button while the center is idle or upgrading, and a
 * boost hint tooltip. The model's UpdateBoostStatus event only sets a flag, and the next Update
 * refreshes the tooltip and clears the flag. The tooltip is also refreshed after the map object
 * loads and after each state switch. The hint appears when some hero can be boosted and medals are
 * held, or when a hero is at its level cap, can fuse, and enough of the needed materials are held.
 */
using System.Collections.Generic;
using Elravan.Common;
using Elravan.Locale;
using Rambo.Gui.Controllers;
using Rambo.Models;
using Rambo.Views.Behaviours;
using Rambo.Views.Common;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace Rambo.Views
{
    public class MercenaryCenterView : MapItemView<MercenaryCenterModel>
    {
        private bool _updateBoostStatus;

        public override void Init(IMapItemModel model, ITickScheduler tickScheduler, DataCenter dataCenter, Gui.GuiManager guiManager, bool swappable, Assets.Scripts.Rambo.Views.IDamageStateProxy damageProxy)
        {
            base.Init(model, tickScheduler, dataCenter, guiManager, swappable, damageProxy);
            _model.UpdateBoostStatus += OnUpdateBoostStatus;
        }

        protected override void AddMenuButtons(Dictionary<CanvasButtonType, UnityEngine.Events.UnityAction> buttons)
        {
            base.AddMenuButtons(buttons);
            if (_model.State.stateId == "idle" || _model.State.stateId == "upgrade")
                buttons.Add(CanvasButtonType.BoostHero, OnBoostHero);
        }

        protected override void OnMapObjectInited()
        {
            base.OnMapObjectInited();
            UpdateBoostTooltip();
        }

        public override void OnDestroy()
        {
            _model.UpdateBoostStatus -= OnUpdateBoostStatus;
            base.OnDestroy();
        }

        /// <summary>
        /// Only raises a flag, so the tooltip is rebuilt in Update rather than inside the event.
        /// </summary>
        private void OnUpdateBoostStatus()
        {
            _updateBoostStatus = true;
        }

        public override void Update()
        {
            if (_updateBoostStatus)
            {
                UpdateBoostTooltip();
                _updateBoostStatus = false;
            }
        }

        private void OnBoostHero()
        {
            _guiManager.Show<BoostHeroDialog>(Elravan.Gui.DisplayMode.Popup, true)
                .Init(null);
        }

        public override void SwitchState(bool clear = false)
        {
            base.SwitchState(clear);

            UpdateBoostTooltip();
        }

        private void UpdateBoostTooltip()
        {
            if (_menuManager == null)
                return;

            var isTutorialNow = _dataCenter.Data.self.tutorialStage != null;
            // The tooltip is hidden during the tutorial, outside the idle state, and while the
            // center is selected and its menu is open.
            if (isTutorialNow || _model.State.stateId != "idle" || IsThisSelected)
            {
                _menuManager.HideTooltip();
                return;
            }

            bool showHint = false;
            if (_dataCenter.Data.self.heroBoostConsumables != null)
            {
                bool medalsAvailable = false, materialsAvailable = false;
                // Only consumables with a positive count are considered, sorted by their def type
                // into medal and material.
                foreach (var kvp in _dataCenter.Data.self.heroBoostConsumables)
                {
                    if (kvp.Value > 0)
                    {
                        var def = _dataCenter.Defs.heroBoostConsumables[kvp.Key];
                        if (def.type == "medal")
                            medalsAvailable = true;
                        if (def.type == "material")
                            materialsAvailable = true;
                    }
                }

                foreach (var kvp in _dataCenter.HeroesModel.Heroes)
                {
                    lanvetor.rambo.queries.ReturnType_getMaxHeroLevel maxLevelReason;
                    // CanBoost is always evaluated first, so maxLevelReason is already set when
                    // the second condition reads it. A non-null reason together with CanFuse is
                    // what sends the check on to the material counts.
                    if ((kvp.Value.CanBoost(out maxLevelReason) && medalsAvailable) ||
                        (maxLevelReason != null && kvp.Value.CanFuse() && materialsAvailable && IsEnoughMaterials(kvp.Value.Data)))
                    {
                        showHint = true;
                        break;
                    }
                }
            }

            if (showHint)
            {
                _menuManager.ShowTooltip(Locale.TryGet("boost_tooltip"));
            }
            else
            {
                _menuManager.HideTooltip();
            }
        }

        private bool IsEnoughMaterials(lanvetor.rambo.gameData.Hero hero)
        {
            // Reads the fusion def for the next fusion step (fusionCounter + 1) and the materials
            // for the rarity of the hero's skill. For example, if 3 of a material are needed and 2
            // are held, the result is false.
            var fuseDef = _dataCenter.Defs.heroFuses[hero.fusionCounter + 1];
            var skillRarity = _dataCenter.Defs.heroSkills[_dataCenter.Defs.heroes[hero.defId].skillId].type;
            foreach (var kvp in fuseDef.materials[skillRarity])
            {
                int count;
                if (_dataCenter.Data.self.heroBoostConsumables.TryGetValue(kvp.Key, out count))
                {
                    if (count < kvp.Value)
                        return false;
                }
                else
                {
                    // A needed material that is not held at all also fails. An empty material list
                    // passes.
                    return false;
                }
            }
            return true;
        }
    }
}
