/*
 * Runs a modal dialog in which the player picks a name. Init suggests a default taken first from
 * social logins, then from the stored player name, and shows it as a blinking placeholder. Typing
 * filters the text through CharsValidator, and the Done button stays enabled while there is a
 * typed or default name. Done trims the name, sends it with SetPlayerName and closes the dialog.
 * Update moves the dialog to the top of the screen while the soft keyboard is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using Elravan.Locale;
using Elravan.Social;
using Rambo.Gui.Controllers.Elements;
using Rambo.Utils;

namespace Rambo.Gui.Controllers
{
	public class NameDialog : GuiController
	{
		private	const	int	_maxNameLength	= 16;

		[SerializeField]
		private RectTransform _dialog;

		[SerializeField]
		private StretchedTitle _title;

		[SerializeField]
		private InputField _nameField;

		[SerializeField]
		private Button _doneButton;

		[SerializeField]
		private Text _placeholder;

		[SerializeField] private Color _blinkColor1 = new Color(0.2509804f, 0.11764706f, 0.13725491f);
		[SerializeField] private Color _blinkColor2 = new Color(0.4392157f, 0.3764706f, 0.38431373f);

		private	bool	_prevKeyboardState;

		private	string	_defaultName;
		private	string	_currentName;

		/// <summary>
		/// Returns the typed name, or the default name when nothing is typed. The setter also
		/// writes to the input field and refreshes the Done button.
		/// </summary>
		private string CurrentName
		{
			get
			{
				return string.IsNullOrEmpty(_currentName) ? _defaultName : _currentName;
			}
			set
			{
				_currentName = value;
				_nameField.text = _currentName;
				ResetDoneButtonState();
			}
		}

		protected override void Start()
		{
			base.Start();
			ResetDoneButtonState();
			StartCoroutine(BlinkPlaceholder());
		}

		public void Init()
		{
			IsModal = true;
			_title.SetText(Locale.TryGet("name_dialog_title"), true);
			// Facebook, Vk and Google are tried in that order. Each empty result is also written
			// into _defaultName.
			var name                = _defaultName = SocialManager.Instance.GetUserName(SocialPlatform.Facebook);
            if (string.IsNullOrEmpty(name))
            {
                _defaultName = name = SocialManager.Instance.GetUserName(SocialPlatform.Vk);
            }
            if (string.IsNullOrEmpty(name))
            {
                _defaultName = name = SocialManager.Instance.GetUserName(SocialPlatform.Google);
            }
            if (string.IsNullOrEmpty(name))
			{
				name = _logic.Data.self.player.name;
			}
			// When every source is empty, the placeholder shows a localized name but _defaultName
			// stays empty, so Done is disabled until the player types.
			if (string.IsNullOrEmpty(name))
			{
				name = Locale.TryGet("name_dialog_default_name");
			}
		    else
		    {
			    // Cuts the found name to 16 characters, so a 20-character name keeps its first 16
			    // and becomes the default.
			    _defaultName = name = name.Substring(0, Mathf.Min(name.Length, _maxNameLength));
		    }
		    _nameField.characterLimit = _maxNameLength;
			_placeholder.text = name;
		}

		public void OnDoneClicked()
		{
			// Nothing typed and no default leaves the dialog open.
			if (string.IsNullOrEmpty(CurrentName))
			{
				ResetDoneButtonState();
				return;
			}
			// Trimming to an empty string makes the getter fall back to the default name, and that
			// default is what is sent.
			CurrentName	= CurrentName.Trim();
			_logic.Commands.SetPlayerName(CurrentName, false);
			Close();
		}

		public void OnChanged()
		{
			CurrentName	= CharsValidator.RemoveNonCharacters(_nameField.text);
			var lineType = _nameField.lineType;
			// Switching the line type and marking the text dirty forces the text component to
			// redraw after the filtered text is written back.
			_nameField.lineType = InputField.LineType.SingleLine;
			_nameField.textComponent.SetAllDirty();
			_nameField.lineType = lineType;
		}

		void Update()
		{
            // Acts only when the keyboard's visibility changes, not on every frame.
            if (TouchScreenKeyboard.visible != _prevKeyboardState)
            {
                UpdateDialogPosition(TouchScreenKeyboard.visible);
                _prevKeyboardState = TouchScreenKeyboard.visible;
            }
        }

		private void ResetDoneButtonState()
		{
			_doneButton.interactable = !string.IsNullOrEmpty(_currentName) || !string.IsNullOrEmpty(_defaultName);
		}

		private void UpdateDialogPosition(bool isSoftKeyboardVisible)
		{
			// Without the keyboard the dialog is centred. With the keyboard it is pinned by its
			// top edge to the top middle of its parent.
			_dialog.pivot = _dialog.anchorMin = _dialog.anchorMax = !isSoftKeyboardVisible ? Vector2.one * 0.5f : new Vector2(0.5f, 1f);
		}

		private System.Collections.IEnumerator BlinkPlaceholder()
		{
			var timePass = 0f;
			while(true)
			{
				timePass += Time.deltaTime;
				// Fades from one color to the other over 0.5 seconds, then swaps the two colors so
				// the next pass fades back.
				_placeholder.color = Color.Lerp(_blinkColor1, _blinkColor2, timePass / .5f);
				if (timePass > .5f)
				{
					var tmp = _blinkColor1;
					_blinkColor1 = _blinkColor2;
					_blinkColor2 = tmp;
					timePass = 0;
				}
				yield return null;
			}
		}
	}
}
