/*
 * Shows a Facebook share dialog with a message the user types. The share button's handler calls
 * TryShare, which passes the input text to the callback given to Init and then closes the dialog.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Rambo.Gui.Controllers.Elements;
using Rambo.Social.SocialButtonClickHandlers;
using Elravan.Locale;

namespace Rambo.Gui.Controllers
{
	public class ShareDialog : GuiController
	{
		[SerializeField]
		private StretchedTitle _title;
		[SerializeField]
		private InputField _userMessage;
		[SerializeField]
		private FacebookButton _shareButton;

		private Action<string> _onShare;

		public void Init(Action<string> onShare)
		{
			_shareButton.InitShare(_logic, new FacebookShareHandler(TryShare, null));
			_onShare = onShare;
			_title.SetText(Locale.TryGet("share_dialog_title"), true);
		}

		/// <summary>
		/// The share button is disposed before the base teardown.
		/// </summary>
		public override void Dispose()
		{
			_shareButton.Dispose();
			base.Dispose();
		}

		private void TryShare()
		{
			if (_onShare != null)
				_onShare(_userMessage.text);

			Close();
		}
	}
}
