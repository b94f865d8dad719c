using System;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
	/// <summary>
	/// The message line over every screen: alerts, warnings and plain messages each show for a
	/// few seconds (a new one replaces the one shown), and a pinned text stays, refreshed every
	/// frame from its getter, until HidePinnedText.
	/// </summary>
	public class ScreenMessage : GuiController
	{
		[SerializeField]
		private float _showTime = 3f;
		[SerializeField]
		private GameObject _alert;
		[SerializeField]
		private Text _alertText;
		[SerializeField]
		private GameObject _warning;
		[SerializeField]
		private Text _warningText;
		[SerializeField]
		private GameObject _message;
		[SerializeField]
		private Text _messageText;
		[SerializeField]
		private GameObject _pinned;
		[SerializeField]
		private Text _pinnedText;

		private GameObject _shown;
		private float _hideTime;
		private Func<string> _pinnedTextGetter;

		public void ShowAlert(string message)
		{
			Show(_alert, _alertText, message);
		}

		public void ShowWarning(string message)
		{
			Show(_warning, _warningText, message);
		}

		public void ShowMessage(string message)
		{
			Show(_message, _messageText, message);
		}

		private void Show(GameObject line, Text text, string message)
		{
			if (_shown != null && _shown != line)
			{
				_shown.SetActive(false);
			}
			text.text = message;
			line.SetActive(true);
			_shown = line;
			_hideTime = Time.time + _showTime;
		}

		/// <summary>
		/// Pins the text the getter gives; the getter runs now and then every frame.
		/// </summary>
		public void ShowPinnedTextUpdated(Func<string> textGetter)
		{
			_pinnedTextGetter = textGetter;
			_pinned.SetActive(true);
			UpdatePinnedText();
		}

		public void HidePinnedText()
		{
			_pinnedTextGetter = null;
			_pinned.SetActive(false);
		}

		private void UpdatePinnedText()
		{
			var getter = _pinnedTextGetter;
			if (getter != null)
			{
				_pinnedText.text = getter();
			}
		}

		private void Update()
		{
			if (_shown != null && Time.time >= _hideTime)
			{
				_shown.SetActive(false);
				_shown = null;
			}
			UpdatePinnedText();
		}

		public override bool OnAndroidBackButton()
		{
			return false;
		}
	}
}
