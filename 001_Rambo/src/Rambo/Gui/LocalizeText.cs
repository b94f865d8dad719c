/*
 * Fills a UI Text once, in Awake, with the localized string for _localeKey. The formatted variant
 * wraps that string in _format and can upper-case it first.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui
{

	[RequireComponent(typeof(Text))]
	public class LocalizeText: MonoBehaviour
	{
		[SerializeField]
		protected string _localeKey;

		void Awake()
		{
            Localize(Elravan.Locale.Locale.TryGet(_localeKey));
		}

        protected virtual void Localize(string text)
        {
            gameObject.GetComponent<Text>().text = text;
        }
	}

    public class LocalizeTextFormatted : LocalizeText
    {
        [SerializeField] private string _format = "{0}";
        [SerializeField] private bool _toUpper;

	    /// <summary>
	    /// For example, format "{0}:" with text "Gold" and _toUpper set gives "GOLD:".
	    /// </summary>
	    protected override void Localize(string text)
        {
	        base.Localize(string.Format(_format, (_toUpper) ? (text.ToUpperInvariant()) : (text)));
        }
    }
}
