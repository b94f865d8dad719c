using UnityEngine;

namespace Rambo.Battle.Fx
{
    /// <summary>
    /// The flare action's marker: lasts the action's duration and may be attached to the unit it
    /// marks (UnitView.AttachMarker), going back under its own parent when that unit goes away.
    /// </summary>
    public class BattleFlareEffect : BattleTimeEffect
    {
        private Transform _defaultParent;

        protected override string DefId { get { return "flare"; } }

        private void Awake()
        {
            _defaultParent = transform.parent;
        }

        public void SetDefaultParent()
        {
            transform.SetParent(_defaultParent);
        }

        protected override void OnEffectStopped()
        {
            SetDefaultParent();
        }
    }
}
