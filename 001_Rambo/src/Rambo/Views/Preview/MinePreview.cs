/*
 * Mine preview that shows a range circle while selected and removes it when deselected. The circle
 * takes the model's minimum and maximum range when the model is an IDefenseModel; otherwise the
 * effect is created but its range is left unset here.
 */
using UnityEngine;
using Rambo.Battle.View;
using Elravan.Common;
using Rambo.Battle.Visualization;
using Rambo.Common;
using Rambo.Fx;
using Rambo.Models;
using Rambo.Utils;
using Rambo.Views.Behaviours;
using lanvetor.rambo.defData;
using Rambo.Views.Common;

namespace Rambo.Views.Preview
{
    public class MinePreview : MapItemPreview<IMapItemModel>
    {
        private SniperTower _battleView;

        public override void SwitchState(bool clear = false)
        {
            base.SwitchState(clear);
            if (IsThisSelected)
            {                                
                CreateEffect(EffectType.DamageZone, OnRangeEffectCreated);
            }
            else
            {
                DestroyEffect(EffectType.DamageZone);
            }
        }

        private void OnRangeEffectCreated(GameObject effectObject)
        {
            CircleRange range = effectObject.GetComponent<CircleRange>();
            var defense = _model as IDefenseModel;
            if (defense != null)
            {
                range.SetRange(defense.MinRange, defense.MaxRange);
            }
        }


    }
}
