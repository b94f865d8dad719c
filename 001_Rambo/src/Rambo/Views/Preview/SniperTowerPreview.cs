/*
 * Shows a preview item's range and damage only when its model is an IDefenseModel; any other model
 * shows neither. Every SwitchState creates or removes the DamageZone effect. The effect's creation
 * callback sizes its CircleRange from the defence's minimum and maximum range.
 */
using System.Collections.Generic;
using Rambo.Fx;
using Rambo.Models;
using Rambo.Views.Behaviours;
using UnityEngine;

namespace Rambo.Views.Preview
{
    /// <summary>
    /// Preview of a defence building on an enemy's base: selecting it shows its attack range, and
    /// its menu its damage per second.
    /// </summary>
    public class SniperTowerPreview : MapItemPreview<IMapItemModel>
    {
        public override void SwitchState(bool clear = false)
        {
            base.SwitchState(clear);
            // Any state change that leaves the item unselected, or a model that is not a defence,
            // removes the range effect.
            if (IsThisSelected && _model is IDefenseModel)
            {
                CreateEffect(EffectType.DamageZone, OnRangeEffectCreated);
            }
            else
            {
                DestroyEffect(EffectType.DamageZone);
            }
        }

        protected override Dictionary<MapItemMenuLabels.StatKey, float> GetObjectStats()
        {
            var defense = _model as IDefenseModel;
            if (defense == null)
            {
                // A model that is not a defence returns null, not an empty stat set.
                return null;
            }
            return new Dictionary<MapItemMenuLabels.StatKey, float>
            {
                {MapItemMenuLabels.StatKey.Damage, defense.CalculateDPS()}
            };
        }

        private void OnRangeEffectCreated(GameObject effectObject)
        {
            var defense = (IDefenseModel) _model;
            effectObject.GetComponent<CircleRange>().SetRange(defense.MinRange, defense.MaxRange);
        }
    }
}
