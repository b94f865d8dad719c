/*
 * Base for an increase value shown with a colour and an optional hint. The colour comes in as an
 * integer hex value, or as a TintColor cast to one, and is converted once in the constructor.
 */
using UnityEngine;

using Rambo.Utils;

namespace Rambo.Gui.Data
{
    public abstract class InfoDetailsIncreaseData
    {
        public readonly string Value;
        public readonly Color Color;

        protected InfoDetailsIncreaseData(string value, int color)
        {
            Value = value;
            Color = Converter.HexToColor(color);
        }

        protected InfoDetailsIncreaseData(string value, TintedIcon.TintColor color)
            : this(value, (int) color)
        {
        }

        public virtual string Hint
        {
            get { return null; }
        }

        /// <summary>
        /// Lets a plain string stand in for the data: null or empty gives null, and any other
        /// string gives an UpgradeIncreaseData.
        /// </summary>
        public static implicit operator InfoDetailsIncreaseData(string s)
        {
            if (string.IsNullOrEmpty(s))
                return null;

            return new UpgradeIncreaseData(s);
        }
    }
}
