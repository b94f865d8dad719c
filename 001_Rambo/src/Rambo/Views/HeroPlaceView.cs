/*
 * Controls a hero place on the map: the loaded hero model, its menu buttons and the name label.
 * Init reads any range building boost from the hero's skill, hooks the hero's level change and
 * works out whether this hero is the player's own hero while the game is in carrier state. When
 * selected, a place with a range boost draws a circle of that radius, applies the hero's boost to
 * nearby items and sends their ids to the map view. Deselecting the place or destroying it while
 * selected clears those items again. The boost button is grayed, with a stored reason, whenever a
 * boost is not possible.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using Elravan.Gui;
using Rambo.Fx;
using Rambo.Models;
using Rambo.Gui.Controllers;
using Rambo.Gui;
using Rambo.Views.Common;
using Elravan.Common;
using Rambo.Views.Behaviours;
using Elravan;
using rambo;

namespace Rambo.Views {
    public class HeroPlaceView : MapItemView<HeroPlaceModel> {
		private HeroLoader _loader;
        private bool _inited;
        private bool _isOurCarrierHero;
        private lanvetor.rambo.defData.RangeBuildingBoostSkillDef _rangeBuildingBoostSkillDef;

        private string _heroMaxLevelReason;

        /// <summary>
        /// A range boost only shows while this place is selected. Selecting draws the radius circle
        /// and applies the boost; deselecting removes both.
        /// </summary>
        public override void SwitchState(bool clear = false)
        {        
            UpdateBoostHeroButton();

            base.SwitchState(clear);
            if (_rangeBuildingBoostSkillDef != null)
            {
                if (IsThisSelected)
                {
                    CreateEffect(EffectType.DamageZone, OnRangeEffectCreated);
                    UpdateMovingEffects();
                }
                else
                {
                    DestroyEffect(EffectType.DamageZone);
					_dataCenter.MapView.ClearBoostedItems();
                }
            }
            UpdateUserName();
        }

        /// <summary>
        /// Only matters for the player's own carrier hero: its user name is hidden while the menu
        /// is open and shown again otherwise.
        /// </summary>
        void UpdateUserName()
        {
            if (!_isOurCarrierHero)
                return;
            if (IsThisSelected)
                _menuManager.RemoveUserName();
            else
                _menuManager.AddUserName();
        }

        /// <summary>
        /// A missing mercenary center level reads as -1 here, so the button is grayed but no reason
        /// is stored. A failed CanBoost stores a localized reason, which Upgrade shows as an alert
        /// instead of opening the dialog.
        /// </summary>
        void UpdateBoostHeroButton()
        {
            if (_menuManager != null && _menuManager.HasButton(CanvasButtonType.BoostHero))
            {
                this._heroMaxLevelReason = null;

                bool grayOut = _dataCenter.PlayerModel.MercenaryCenterLevel.GetValueOrDefault(-1) < 0;

                lanvetor.rambo.queries.ReturnType_getMaxHeroLevel maxHeroLevelReason;
                if (!grayOut && !_model.Hero.CanBoost(out maxHeroLevelReason))
                {
                    this._heroMaxLevelReason = BoostHeroDialog.GetMaxHeroLevelReason(maxHeroLevelReason);
                    grayOut = true;
                }

                _menuManager.GrayOutButton(CanvasButtonType.BoostHero, grayOut);
            }
        }
		
		/// <summary>
		/// The skill power is computed once and applied to every item in range except this place.
		/// Positions are cast to int, so (10.7, 5.2) is queried as (10, 5).
		/// </summary>
		protected override void UpdateMovingEffects()
        {
            if (_rangeBuildingBoostSkillDef != null)
            {
                var hero_power = _model.Hero.CalculateSkillPowerForView(0);
                int[] radiusItems = _dataCenter.MapModel.BattleMapHelper.getItemsInRadius((int)_curPos.x, (int)_curPos.y, _rangeBuildingBoostSkillDef.radius);
                Dictionary<int, int> modifiedItems = new Dictionary<int, int>();
                foreach (var id in radiusItems)
                {
                    if (id == _model.ItemId)
                        continue; //物品不能对自己增加buff,不然会无线增大      
                    IMapItemModel item = _dataCenter.MapModel.GetMapItem(id);
                    var ret = item.ApplyBoostSkillEffects(_model.Hero.BattleSkillDef, hero_power);
                    // Only items whose ApplyBoostSkillEffects returns non-null are recorded, each
                    // mapped to this hero's id.
                    if (ret != null)
                        modifiedItems[id] = _model.HeroId;
                }
				
				_dataCenter.MapView.SetBoostedItems(modifiedItems);
            }
        }

        /// <summary>
        /// A hero place shows no boost marker on itself, so both boost effect hooks do nothing.
        /// </summary>
        public override void AddBoostedEffect(int[] stats){ }
        public override void RemoveBoostedEffect(){ }

        public override void Destroy()
        {
            // destroy boost hero range effect on us in any case (ex. dragging us)
            if (_rangeBuildingBoostSkillDef != null && IsThisSelected)
            {
                _dataCenter.MapView.ClearBoostedItems();
            }
            base.Destroy();
        }

        protected override string GetObjectLevelText()
        {
            // The stored level is shown plus one, so a stored 0 is displayed as 1.
            if (_model.Hero != null)
                return Elravan.Locale.Locale.TryGet("formated_level", _model.Hero.Data.level + 1);
            return base.GetObjectLevelText();
        }


        public override void Init(IMapItemModel model, ITickScheduler tickScheduler, DataCenter dataCenter, GuiManager guiManager, bool swappable, Assets.Scripts.Rambo.Views.IDamageStateProxy damageProxy)
        {
            base.Init(model, tickScheduler, dataCenter, guiManager, swappable, damageProxy);
            // Takes the first skill effect that has a range building boost. When there is none,
            // the field stays null and all range logic in this view is skipped.
            _rangeBuildingBoostSkillDef = _model.HeroSkillDef.effects.FirstOrDefault(s => s.rangeBuildingBoost != null)?.rangeBuildingBoost;
            // Removed again in OnDestroy.
            _model.Hero.Data.levelChanged += OnModelLevelChanged;
            if (GameStateManager.GameState.IsOurCarrier)
            {
                // Finds the keys under which this hero is listed among the current location's
                // heroes. The hero counts as ours only when the first key, as a string, equals the
                // player's id.
                int[] heroPlaceIds =
                    _dataCenter.HeroesModel.CurrentLocationHeroes.Where(
                        kvp => kvp.Value == _model.Hero ).Select(kvp => kvp.Key).ToArray();
                if (heroPlaceIds.Length > 0)
                {
                    var strHeroPlaceId = heroPlaceIds[0].ToString();
                    if (strHeroPlaceId == _dataCenter.PlayerModel.PlayerId)
                        _isOurCarrierHero = true;
                }
            }
        }

        /// <summary>
        /// Once the hero has been loaded, _inited is already true, so a level change only runs the
        /// base handler and refreshes the boost button.
        /// </summary>
        private void OnModelLevelChanged(int level)
        {
            OnMapObjectInited();
        }

        private void OnRangeEffectCreated(GameObject effectObject)
        {
            var circleRange = effectObject.GetComponent<CircleRange>();
            // The circle starts at 0, so it fills the whole boost radius.
            circleRange.SetRange(0, _rangeBuildingBoostSkillDef.radius);
        }

        protected override void OnMapObjectInited()
        {
            base.OnMapObjectInited();

            // The hero is loaded once, and only after the map object exists.
            if (!_inited && _mapObject != null)
            {
                _inited = true;

                if (_loader == null)
                {
					// The loader is created once and anchored on the EffectPoint child. When
					// loading completes, it keeps the loaded hero's RenderHelper, searching
					// inactive children too.
					_loader = new HeroLoader(_dataCenter, this.transform.FindChild("EffectPoint"), false);
					_loader.Complete += hero => 
					{ 
						_renderHelper = hero.GetComponentInChildren<RenderHelper>(true); 
					};
                }

                // The hero's def id is used as the skin id.
                string skinId = _model.Hero.Data.defId;
                _loader.LoadHero (skinId);
            }

            if (IsThisSelected)
                UpdateBoostHeroButton();
        }

        protected override string GetButtonText()
        {
            // Returns the player's own name for our carrier hero. Outside carrier state there is
            // no label. Otherwise it returns the clan member name stored under this hero's
            // location key, or null when the clan info, the member or the player info is missing.
            if (_isOurCarrierHero)
                return _dataCenter.PlayerModel.Name;

			if (!GameStateManager.GameState.IsOurCarrier)
				return null;
			
            int[] heroPlaceIds =
                _dataCenter.HeroesModel.CurrentLocationHeroes.Where(
                    kvp => kvp.Value == _model.Hero).Select(kvp => kvp.Key).ToArray();
            if (heroPlaceIds.Length == 0)
                return null;
            string strHeroPlaceId = heroPlaceIds[0].ToString();
            var clanInfo = _dataCenter.ClanManager.GetCachedClanInfo(_dataCenter.ClanManager.OwnClan.id);
            if (clanInfo == null || !clanInfo.memberInfos.ContainsKey(strHeroPlaceId) ||
                clanInfo.memberInfos[strHeroPlaceId].playerInfo == null)
                return null;
            return clanInfo.memberInfos[strHeroPlaceId].playerInfo.Name;
        }

        protected override void AddMenuButtons(Dictionary<CanvasButtonType, UnityEngine.Events.UnityAction> buttons)
        {
            buttons.Add(CanvasButtonType.Info, ViewInfo);

            // Boosting is only offered on the primary owned map. Cancel moves a removable place to
            // storage.
            if (_dataCenter.MapModel.IsPrimaryOwnedMap())
                buttons.Add(CanvasButtonType.BoostHero, Upgrade);

            if(_model.IsRemovable)
                buttons.Add(CanvasButtonType.Cancel, MoveToStorage);
        }

        protected override void InitMenu()
        {
            base.InitMenu();
            // Runs after the base has built the menu, so the user name state matches the
            // selection.
            UpdateUserName();
        }

        void Upgrade()
        {
            if (this._heroMaxLevelReason != null)
            {
                this._guiManager.ShowAlert(_heroMaxLevelReason);
                return;
            }

            var boostView = BoostHeroDialog.TryCreate(_dataCenter, _guiManager, DisplayMode.Popup);
            if(boostView != null)
                boostView.Init(_model.HeroId);
		}

        void MoveToStorage()
        {
            _model.MoveToStorage();
            _guiManager.ShowAlert(Elravan.Locale.Locale.TryGet("hero_place_remove_hint"));
        }

        void ViewInfo()
        {
            IEnumerable<lanvetor.rambo.gameData.Hero> heroes = null;
            // In carrier state the dialog lists clan heroes and is opened with the hero's Id.
            // Otherwise it lists the player's own heroes and uses the model's HeroId.
            if (GameStateManager.GameState.IsCarrier)
            {
                heroes = _dataCenter.HeroesModel.ClanHeroes.Select(h => h.Value.Data);
                _guiManager.Show<InfoHeroDialog>(DisplayMode.Popup, true).
                    Init(_model.Hero.Id, heroes);
            }
            else
            {
                heroes = _dataCenter.HeroesModel.Heroes.Select(h => h.Value.Data);
                _guiManager.Show<InfoHeroDialog>(DisplayMode.Popup, true).
                    Init(_model.HeroId, heroes);
            }
        }

        public override void OnDestroy()
        {
            if (_model != null)
            {                
                // Undoes the level change subscription made in Init.
                _model.Hero.Data.levelChanged -= OnModelLevelChanged;
            }

            // Stops a hero load that is still in progress before the view goes away.
            if (_loader != null)
                _loader.StopLoadingHero();

            base.OnDestroy();
        }
    }
}
