/*
 * Hero placement preview that loads the hero's model into an EffectPoint child and shows defence
 * stats derived from the hero's data. When selected, and the hero's skill has an effect with a
 * building-boost range, it draws a circle of that radius and tells the map view which nearby items
 * the boost affects. Deselecting removes both. The hero loader is created once, after the map
 * object is ready, and is stopped on destroy.
 */
using System.Collections.Generic;
using System.Linq;
using Elravan.Common.Resources;
using Elravan.Locale;
using rambo.battle;
using Rambo.Battle.View;
using Rambo.Fx;
using Rambo.Models;
using Rambo.Utils;
using Rambo.Views.Behaviours;
using Rambo.Views.Common;
using lanvetor.rambo;
using lanvetor.rambo.defData;
using UnityEngine;
using Elravan.Resources;

namespace Rambo.Views.Preview
{
    public class HeroPlacePreview : MapItemPreview<IMapItemModel>
    {
        private HeroLoader _loader;
        private bool _inited;
        private SniperTower _battleView;
        private HeroSkillEffectDef _boostSkillEffect;

        public HeroPlacePreview()
        {
        }

        public override void SwitchState(bool clear = false)
        {
            base.SwitchState(clear);
            // First skill effect that has a building-boost range, or null, in which case selection
            // changes add nothing extra. The cast requires the model to be a HeroPlaceModel.
            _boostSkillEffect = (_model as HeroPlaceModel).HeroSkillDef.effects.FirstOrDefault(s => s.rangeBuildingBoost != null);
            if (_boostSkillEffect != null)
            {
                if (IsThisSelected)
                {
                    CreateEffect(EffectType.DamageZone, OnRangeEffectCreated);
                    UpdateMovingEffects();
                }
                else
                {
                    DestroyEffect(EffectType.DamageZone);
                    // Clears the highlight set by UpdateMovingEffects.
                    _dataCenter.MapView.ClearBoostedItems();
                }
            }
        }

        private void OnRangeEffectCreated(GameObject effectObject)
        {
            CircleRange range = effectObject.GetComponent<CircleRange>();
            // Inner range zero, outer range the boost radius.
            range.SetRange(0, _boostSkillEffect.rangeBuildingBoost.radius);
        }

        /// <summary>
        /// Gets the item ids within the boost radius around the current position, truncated to
        /// whole cells. It applies the hero's skill to each other item and sends the map view a map
        /// from every item that returned stats to this hero's id.
        /// </summary>
        protected void UpdateMovingEffects()
        {
            HeroPlaceModel heroModel = _model as HeroPlaceModel;
            if (_boostSkillEffect.rangeBuildingBoost != null)
            {
                var value = heroModel.Hero.CalculateSkillPowerForView(0);
                var items = _dataCenter.MapModel.BattleMapHelper.getItemsInRadius((int)_curPos.x, (int)_curPos.y,
                    _boostSkillEffect.rangeBuildingBoost.radius);
                var boostedIds = new Dictionary<int, int>();
                foreach (var id in items)
                {
                    // Skips the hero place itself.
                    if (id != _model.ItemId)
                    {
                        var item = _dataCenter.MapModel.GetMapItem(id);
                        MapObjectStats stats = item.ApplyBoostSkillEffects(heroModel.Hero.BattleSkillDef, value);
                        if (stats != null)
                        {
                            boostedIds[id] = heroModel.HeroId;
                        }
                   }
                }                
                _dataCenter.MapView.SetBoostedItems(boostedIds);
            }
        }

        protected override void OnMapObjectInited()
        {
            base.OnMapObjectInited();

            // _inited stops the hero from loading again if the map object is initialised more than
            // once.
            if (!_inited && _mapObject != null)
            {
                _inited = true;
                if (_loader == null)
                {
                    _loader = new HeroLoader(_dataCenter, transform.FindChild("EffectPoint"), false);
                }

                HeroPlaceModel heroModel = _model as HeroPlaceModel;
                if (heroModel != null)
                {
                    _loader.LoadHero(heroModel.Hero.Data.defId);
                }
            }
        }

        protected override Dictionary<MapItemMenuLabels.StatKey, float> GetObjectStats()
        {
            var heroModel = _model as HeroPlaceModel;

            // Health bonus is the defender modifier's extra health plus the defend-health perk
            // share: health 1000, modifier 1.5 and perk 0.1 give 500 + 100 = 600. Damage is DPS
            // from the hero def, and its bonus is that DPS times the defend-damage perk.
            var heroStats = _dataCenter.HeroesModel.CalculateHeroStats(heroModel.Hero.Data.defId, heroModel.Hero.Data.level, heroModel.Hero.Data.fusionCounter);
            var originalHp = heroStats.health * (float) _dataCenter.Defs.commonVariables.defenderHeroHealthModifier;
            var healthBonus = originalHp - heroStats.health;
            var healthPerk = heroStats.health * heroModel.GetDefendHealthPerk();

            var dps = DefTools.CalculateDPS(heroModel.Hero.Def, heroStats.damage);
            var dpsPerk = dps * heroModel.GetDefendDamagePerk();

            return new Dictionary<MapItemMenuLabels.StatKey, float>
            {
                {MapItemMenuLabels.StatKey.Health, (float) heroStats.health},
                {MapItemMenuLabels.StatKey.HealthBonus, healthBonus + healthPerk},
                {MapItemMenuLabels.StatKey.Damage, dps},
                {MapItemMenuLabels.StatKey.DamageBonus, dpsPerk}
            };
        }

        protected override string GetObjectLevelText()
        {
            var heroModel = _model as HeroPlaceModel;
            if (heroModel != null && heroModel.Hero != null)
            {
                // Shows the stored level plus one, so stored 4 reads as 5.
                return Locale.TryGet("formated_level", heroModel.Hero.Data.level + 1);
            }

            return base.GetObjectLevelText();
        }

        public override void OnDestroy()
        {
            if (_loader != null)
            {
                // Stops any hero load still in progress before the base cleanup.
                _loader.StopLoadingHero();
            }
            _loader = null;
            base.OnDestroy();
        }
    }
}
