/*
 * Draws one entry of a language list. Init shows the language's native name, passing right-to-left
 * names through ArabicSupportFixer, loads the icon named "Icon" plus the locale name
 * asynchronously, and marks the entry when it is the current language. A button tap raises
 * OnSelectLanguage with the stored LocaleInfo.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Elravan.Locale;
using Rambo.Locales;
using Elravan.Resources;

namespace Rambo.Gui.Controllers
{
	public class LanguageItem : MonoBehaviour
	{
		[SerializeField]
		private Image _languageIcon;

		[SerializeField]
		private Sprite _selectedFrameSprite;

		[SerializeField]
		private Text _languageName;

		[SerializeField]
		private Color _selectedFontColor = Color.white;

		[SerializeField]
		private Color _selectedFontOutlineColor = new Color(202 /255f, 100 /255f, 0f);

		private LocaleInfo _info;
		public event Action<LocaleInfo> OnSelectLanguage;

		public void OnDestroy()
		{
			// Drops all subscribers so the destroyed item holds no references to listeners.
			OnSelectLanguage = null;
		}

		public void Init(LocaleInfo info, bool selected)
		{
			if (info == null)
			{
				throw new ArgumentNullException("info");
			}
			_info = info;
			_languageName.text =  info.RTL ? (new ArabicSupportFixer()).Fix(info.Native) : info.Native;
			var res = ResourceStorage.Instance.Get<Sprite>("Icon" + _info.Name);
			// The sprite is assigned whenever the resource delivers it, which may be after Init
			// returns.
			res.GetAsset(icon =>
						 {
							 _languageIcon.sprite = icon;
						 });

			// Only the selected entry changes its look, by swapping the button frame sprite and
			// the text color.
			if (selected)
			{
				var ui = GetComponent<Button>();
				ui.image.sprite = _selectedFrameSprite;
				_languageName.color = _selectedFontColor;
				
				Debug.Log(_selectedFontOutlineColor);
			}
		}

		public void OnLanguageButton()
		{
			if (OnSelectLanguage != null)
			{
				OnSelectLanguage(_info);
			}
		}
	}
}
