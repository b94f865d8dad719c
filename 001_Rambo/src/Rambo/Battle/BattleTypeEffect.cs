/*
 * Maps a battle type name to an object that reports the status effect that type applies. Create is
 * the sole entry point: each private nested subclass fixes one BattleEffectType, and callers read
 * only the Effect property.
 */
using Rambo.Battle.Fx;

namespace Rambo.Battle
{
    public abstract class BattleTypeEffect
    {
        public abstract BattleEffectType Effect { get; }

        /// <summary>
        /// The protected constructor limits instances to subclasses, which here are only the nested
        /// ones that Create builds.
        /// </summary>
        protected BattleTypeEffect() { }

        public static BattleTypeEffect Create(string battleType)
        {
            // FlameGun and FlameThrower share one subclass, so both yield Burn. Matching is exact
            // and case-sensitive, and any other name, including null, returns null, which callers
            // must check.
            switch (battleType)
            {
                case FlameThrower:
                case FlameGun:
                    return new FlameThrowerBattleType();
                case Medic:
                    return new MedicBattleType();
                case TeslaGun:
                    return new TeslaGunBattleType();
                case AcidGun:
                    return new AcidGunBattleType();
                default:
                    return null;
            }
        }

        /// <summary>
        /// These literals are the only names Create recognises.
        /// </summary>
        private const string FlameGun = "FlameGun";
        private const string FlameThrower = "FlameThrower";
        private const string Medic = "Medic";
        private const string TeslaGun = "TeslaGun";
        private const string AcidGun = "AcidGun";

        private class FlameThrowerBattleType : BattleTypeEffect
        {
            public override BattleEffectType Effect
            {
                get { return BattleEffectType.Burn; }
            }
        }

        private class MedicBattleType : BattleTypeEffect
        {
            public override BattleEffectType Effect
            {
                get { return BattleEffectType.Healing; }
            }
        }

        private class TeslaGunBattleType : BattleTypeEffect
        {
            public override BattleEffectType Effect
            {
                get { return BattleEffectType.Shock; }
            }
        }

        private class AcidGunBattleType : BattleTypeEffect
        {
            public override BattleEffectType Effect
            {
                get { return BattleEffectType.Acidify; }
            }
        }
    }
}
