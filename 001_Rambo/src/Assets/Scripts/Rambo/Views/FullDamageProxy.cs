using Rambo.Models;

namespace Assets.Scripts.Rambo.Views
{
    /// <summary>
    /// Damage state of a map item as its model holds it: destroyed or damaged as the model says,
    /// with the health it was left with (the damage state's start, in hundredths of a percent).
    /// </summary>
    public class FullDamageProxy : IDamageStateProxy
    {
        private readonly IMapItemModel _model;

        public FullDamageProxy(IMapItemModel model)
        {
            _model = model;
        }

        public bool IsDestroyed { get { return _model.IsDestroyed; } }
        public bool IsDamaged { get { return _model.IsDamaged; } }

        /// <summary>
        /// 1 for an item without damage; a start of 2500 gives 0.25.
        /// </summary>
        public float HealthPercent
        {
            get { return _model.DamageState == null ? 1.0f : (float) _model.DamageState.startPercent / 10000; }
        }
    }
}
