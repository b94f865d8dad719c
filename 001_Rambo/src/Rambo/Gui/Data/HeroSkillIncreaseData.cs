/*
 * Holds a hero skill increase drawn in one fixed colour. Its hint lists the defence bonus and the
 * clan bonus, each only when it is positive.
 */
using System;
using Elravan.Locale;
using Rambo.Utils;

namespace Rambo.Gui.Data
{
    public class HeroSkillIncreaseData : InfoDetailsIncreaseData
    {
        private readonly string _defenceBonus;
        private readonly string _clanBonus;

        public HeroSkillIncreaseData(string value, float defenceBonus, float clanBonus)
            : base(value, 0x0066CF)
        {
            // A bonus of zero or less is stored as null, so the hint leaves it out.
            _defenceBonus = defenceBonus > 0 ? Formatter.SmartRound( defenceBonus) : null;
            _clanBonus = clanBonus > 0 ? Formatter.SmartRound(clanBonus) : null;
        }

        public override string Hint
        {
            get
            {
                var text = String.Empty;
                if (!String.IsNullOrEmpty(_defenceBonus))
                    text += Locale.TryGet("defender_health_bonus_tooltip") + ": +" + _defenceBonus;

                // The blank-line separator is added only when both bonus parts are present.
                if (!String.IsNullOrEmpty(_defenceBonus) && !String.IsNullOrEmpty(_clanBonus))
                    text += "\n\n";

                if (!String.IsNullOrEmpty(_clanBonus))
                    text += Locale.TryGet("clan_bonus_tooltip", _clanBonus);

                // Returns null instead of an empty string when neither bonus is positive, matching
                // the base class's value for no hint.
                return !String.IsNullOrEmpty(text) ? text : null;
            }
        }
    }
}
