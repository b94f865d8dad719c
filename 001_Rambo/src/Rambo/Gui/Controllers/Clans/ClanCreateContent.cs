using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Elravan.Auth;
using Elravan.Locale;
using Rambo.Clan;
using Rambo.Clans;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Elements;
using Rambo.Models;
using Rambo.Tools;
using Rambo.Utils;
using Rambo.Utils.GuiEffect;
using lanvetor.rambo.clanData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans
{
	/// <summary>
	/// Create-or-edit panel. A non-null _logic.Clan means the player already has a guild and the
	/// panel edits it; otherwise it creates one.
	/// </summary>
	class ClanCreateContent : MonoBehaviour
	{
		const int _minClanNameChars = 4;

		[SerializeField]
		private CustomInputField _nameField;

		[SerializeField]
		private Text _nameWarning;

		[SerializeField]
		private Text _typeLabel;

		[SerializeField]
		private DropdownList _typeDropdown;

		[SerializeField]
		private Text _levelLabel;

		[SerializeField]
		private CustomInputField _levelField;

		[SerializeField]
		private Text _ratingLabel;

		[SerializeField]
		private CustomInputField _ratingField;

		[SerializeField]
		private Text _logoHint;

		[SerializeField]
		private Text _descLabel;

		[SerializeField]
		private CustomInputField _descField;

		[SerializeField]
		private Button _updateButton;

		[SerializeField]
		private Text _buttonLabel;

		[SerializeField]
		private Button _logoButton;

		[SerializeField]
		private Text _price;

		[SerializeField]
		private GameObject _priceBlock;

		[SerializeField]
		private Image _priceIcon;

		[SerializeField]
		private ClanLogoRenderer _logoRenderer;

		[SerializeField]
		private SpritesMap _spritesMap;

		[SerializeField]
		private GameObject _leaveButton;
		[SerializeField]
		private Text _leaveText;

		[SerializeField]
		private Text _clanTitle;
		[SerializeField]
		private GameObject _nameTextBlock;
		[SerializeField]
		private GameObject _nameInputBlock;

		private ClanLogo _logo;
		private ClanType _clanType;
		private IEnumerator _levelTunedCoroutine;
		private IEnumerator _ratingTunedCoroutine;
		private IEnumerator _nameWarningCoroutine;

		private ClanDataBase _clan;
		private GuiManager _guiManager;
	    private ISharedLogic _logic;
		private DataCenter _dataCenter;

		private List<KeyValuePair<ClanType, string>> _clanTypes;
		bool _buttonEnable = true;

		/// <summary>
		/// Order matters because the dropdown index is the list index, so index 0, the creation
		/// default, is Opened.
		/// </summary>
		private List<KeyValuePair<ClanType, string>> ClanTypes
		{
			get
			{
				if (_clanTypes == null)
				{
					_clanTypes = new List<KeyValuePair<ClanType, string>> {
						new KeyValuePair<ClanType, string>(ClanType.Opened, Locale.Locale.TryGet("clan_type_opened")),
						new KeyValuePair<ClanType, string>(ClanType.Closed, Locale.Locale.TryGet("clan_type_closed"))
					};
				}
				return _clanTypes;
			}
		}

		private ClanLogo Logo
		{
			// Each assignment re-inits the renderer, so the preview follows every logo change.
			set
			{
				_logo = value;
				_logoRenderer.Init(_logo, _logic.Defs.clan);
			}
		}

		public void Init( ClanDataBase clan, ISharedLogic logic, DataCenter dataCenter, GuiManager guiManager )
		{
			_clan = clan;
			_logic = logic;
			_dataCenter = dataCenter;
			_guiManager = guiManager;

			// Stays true in creation mode, where there is no membership to check.
			bool hasEditRights = true;

			if ( _logic.Clan != null )
			{
				var member = _logic.Clan.members[ _logic.Data.self.userId ];
				hasEditRights = ClanMemberRole.Create( member ).CanEdit();
			}

			_typeLabel.text = Locale.Locale.TryGet("clan_type");
			// Unsubscribe before subscribing so repeated Init calls on the same component never
			// attach a handler twice.
			_typeDropdown.Select -= OnTypeSelected;
			_typeDropdown.Select += OnTypeSelected;

			_levelLabel.text = Locale.Locale.TryGet("clan_level_restriction");
			_levelField.SetAllowedChars("[^0-9]");
			_levelField.Changed -= OnLevelChanged;
			_levelField.Changed += OnLevelChanged;
			_levelField.Placeholder = Locale.Locale.TryGet("clan_restriction_undefined");

			_logoHint.text = Locale.Locale.TryGet("clan_logo_hint");

			_ratingField.Placeholder = Locale.Locale.TryGet("clan_restriction_undefined");
			_ratingLabel.text = Locale.Locale.TryGet("clan_rating_restriction");
			_ratingField.SetAllowedChars("[^0-9]");
			_ratingField.Changed -= OnRatingChanged;
			_ratingField.Changed += OnRatingChanged;

			_descLabel.text = Locale.Locale.TryGet("clan_desc");

			if (_logic.Clan != null)
			{
				_nameField.Placeholder = _logic.Clan.name;
				_nameField.Enabled = false;

				var currentType = ClanTypes.First( type => 
                            ( _logic.Clan.open && type.Key == ClanType.Opened ) ||
                            ( !_logic.Clan.open && type.Key == ClanType.Closed ) );
				_typeDropdown.Init(ClanTypes.Select(type => type.Value).ToList(), ClanTypes.IndexOf(currentType), false);
				_typeDropdown.Enabled = hasEditRights;

				_ratingField.Enabled = hasEditRights;
				_levelField.Enabled = hasEditRights;

				_descField.Text = _logic.Clan.description;
				_descField.Enabled = hasEditRights;
				if (hasEditRights)
				{
					_descField.Changed -= OnDescChanged;
					_descField.Changed += OnDescChanged;
				}

				if (_logic.Clan.minRating > 0)
				{
					_ratingField.Text = _logic.Clan.minRating.ToString();
				}
				if (_logic.Clan.minLevel > 0)
				{
					// Level limits are stored one lower than shown. A stored 4 displays as "5",
					// and a stored 0 leaves the field empty, meaning no limit.
					_levelField.Text = (_logic.Clan.minLevel + 1).ToString();
				}

				Logo = new ClanLogo(_logic.Clan.logo);

				_buttonLabel.text = Locale.Locale.TryGet("clan_button_save_changes");

				_priceBlock.SetActive(false);

				_leaveButton.SetActive(true);
				
				_logoButton.enabled = hasEditRights; 
				_logoHint.gameObject.SetActive( hasEditRights );
				_updateButton.gameObject.SetActive(hasEditRights);

				if( hasEditRights ) {
					// A leader alone in the guild gets the text for dissolving it.
					_leaveText.text = Locale.Locale.TryGet( _logic.Clan.members.Count <= 1 ? "clan_edit_leave_text_for_master2" : "clan_edit_leave_text_for_master" );
				}
				else {
					_leaveText.text = Locale.Locale.TryGet( "clan_edit_leave_text_for_servants" );
                }

				_clanTitle.text = _clan.name;
				_nameTextBlock.SetActive(true);
				_nameInputBlock.SetActive(false);

			}
			else
			{
				_nameField.Placeholder = Locale.Locale.TryGet("clan_name_placeholder");
				_nameField.Changed -= OnNameChanged; // Prevent multiple additions
				_nameField.Changed += OnNameChanged;
				_typeDropdown.Init(ClanTypes.Select(type => type.Value).ToList(), 0, false);

				var clansData = _logic.Defs.clan;
				// The int overload of Random.Range excludes the upper bound, so each index falls
				// in 0 to Length-1.
				Logo = new ClanLogo(
					(byte)UnityEngine.Random.Range(0, clansData.fronts.Length),
					(byte)UnityEngine.Random.Range(0, clansData.frontColors.Length),
					(byte)UnityEngine.Random.Range(0, clansData.backs.Length),
					(byte)UnityEngine.Random.Range(0, clansData.backColors.Length));

				_buttonLabel.text = Locale.Locale.TryGet("create_button");
				_priceBlock.SetActive(true);
				var cost = PlayerResources.Create(_logic.Defs.clan.creationCost);
				// Only the first resource of the creation cost is displayed. The cost must hold at
				// least one, as First throws on an empty sequence.
				var first = cost.First(pair => true);
				_price.text = Formatter.SplitNumber((long)first.Value);
				_priceIcon.sprite = _spritesMap.GetSprite(first.Key);

				_leaveButton.SetActive(false);

				_nameTextBlock.SetActive(false);
				_nameInputBlock.SetActive(true);
			}

			UpdateButton();
		}

		/// <summary>
		/// Empty or unparsable text gives 0, which means no restriction.
		/// </summary>
		private int GetRestriction(string text)
		{
			int restriction = 0;
			if (!string.IsNullOrEmpty(text) && Int32.TryParse(text, out restriction))
			{
				return restriction;
			}
			return restriction;
		}

		public void OnNameClicked()
		{
			SetNameWarning(null);
		}

		private void OnNameChanged(string name)
		{
			// Leading spaces are dropped while typing; trailing ones are trimmed only on submit.
			_nameField.Text = name.TrimStart(' ');
			UpdateButton();
		}

		private void OnDescChanged(string desc)
		{
			UpdateButton();
		}

		private void OnLevelChanged(string level)
		{
			if (_levelTunedCoroutine != null)
			{
				StopCoroutine(_levelTunedCoroutine);
			}

			// Unparsable input leaves 0, since TryParse writes 0 on failure.
			int levelRestriction = 0;
			Int32.TryParse(level, out levelRestriction);
			var maxLevelRestriction = _logic.Defs.clan.maxLevelRestriction;
			// Example: with a maximum of 30, typing 99 shows 31, and the submit decrement sends
			// 30.
			if (levelRestriction > maxLevelRestriction)
			{
				levelRestriction = maxLevelRestriction + 1; // +1 because it will be decrement on request
			}

			// 0 or 1 means no limit. The field is not rewritten now but cleared after 2 seconds if
			// still 0 or 1, and each new change restarts that wait.
			if (levelRestriction <= 1)
			{
				_levelTunedCoroutine = OnLevelTuned();
				StartCoroutine(_levelTunedCoroutine);
			}
			else
			{
				// no coroutine, no need to stop it
				_levelField.Text = levelRestriction.ToString();
			}

			// In creation mode the button depends only on the name, so restriction changes need no
			// refresh.
			if (_logic.Clan != null)
			{
				UpdateButton();
			}
		}

		private void OnRatingChanged(string rating)
		{
			if (_ratingTunedCoroutine != null)
			{
				StopCoroutine(_ratingTunedCoroutine);
			}

			int ratingRestriction = 0;
			Int32.TryParse(rating, out ratingRestriction);
			var maxRatingRestriction = _logic.Defs.clan.maxRatingRestriction;
			if (ratingRestriction > maxRatingRestriction)
			{
				ratingRestriction = maxRatingRestriction;
			}

			// As with level, a zero rating is cleared after a 2-second delay rather than at once.
			if (ratingRestriction < 1)
			{
				_ratingTunedCoroutine = OnRatingTuned();
				StartCoroutine(_ratingTunedCoroutine);
			}
			else
			{
				_ratingField.Text = ratingRestriction.ToString();
			}

			if (_logic.Clan != null)
			{
				UpdateButton();
			}
		}

		private IEnumerator OnLevelTuned()
		{			
			yield return new WaitForSeconds(2);

			int levelRestriction = 0;
			Int32.TryParse(_levelField.Text, out levelRestriction);
			if (levelRestriction <= 1)
			{
				_levelField.Text = string.Empty;
			}
		}

		private IEnumerator OnRatingTuned()
		{
			yield return new WaitForSeconds(2);

			int ratingRestriction = 0;
			Int32.TryParse(_ratingField.Text, out ratingRestriction);
			if (ratingRestriction <= 1)
			{
				_ratingField.Text = string.Empty;
			}
		}

		private void OnTypeSelected(int typeIndex)
		{
			// Guards against dropdown indices outside the two known types; the previous type is
			// kept then.
			if (typeIndex >= 0 && typeIndex < ClanTypes.Count)
			{
				_clanType = ClanTypes[typeIndex].Key;
			}
			else
			{
				Debug.LogError(string.Format("typeIndex {0} is out of bounds of alliance type list", typeIndex));
			}

			if (_logic.Clan != null)
			{
				UpdateButton();
			}
			_typeDropdown.TryHideDropdownList();
		}
		
		public void OnLogoClicked()
		{
			var window = _guiManager.Show<ClanLogoDialog>( Elravan.Gui.DisplayMode.overlay );
			window.Init(_logo);
			window.Done += (ClanLogo logo) =>
			{
				Logo = logo;
				UpdateButton();
			};
		}

		private void UpdateButton()
		{
			if (_logic.Clan == null)
			{
				// In creation mode enablement is only the name length, counting trailing spaces
				// that are not yet trimmed.
				var name = !string.IsNullOrEmpty(_nameField.Text) ? _nameField.Text : string.Empty;
				_nameField.Text = name;
				SetButtonEnable(_nameField.Text.Length >= _minClanNameChars);
			}
			else
			{
				// Save is enabled only when some field differs from the stored guild, using the
				// same level offset and parsing as OnUpdateClicked.
				SetButtonEnable(
					(_logic.Clan.open != (_clanType == ClanType.Opened)) ||
					(_logic.Clan.minLevel != Mathf.Max(0, GetRestriction(_levelField.Text) -1)) ||
					(_logic.Clan.minRating != GetRestriction(_ratingField.Text)) ||
					(_logic.Clan.description != _descField.Text) ||
					(_logic.Clan.logo != _logo.ToInt())
               	);

				_updateButton.interactable = _buttonEnable;
				if (_buttonEnable)
				{
					// Restores the label after it showed the saved confirmation.
					_buttonLabel.text = Locale.Locale.TryGet("clan_button_save_changes");
				}
			}
		}

		private void SetButtonEnable(bool enable)
		{
			// Skip repeat calls so the desaturate or reset effect runs once per state change.
			if (enable == _buttonEnable)
				return;

			_buttonEnable = enable;

			if (!enable)
			{
				GuiEffect.Desaturate(_updateButton.gameObject);
			}
			else
			{
				GuiEffect.Reset(_updateButton.gameObject);
			}
		}

		private void SetNameWarning(string text = null)
		{
			var show = !string.IsNullOrEmpty(text);
			// The warning label only appears while the name field holds text, though the blink and
			// the timer run regardless.
			var hideAnyway = show && !string.IsNullOrEmpty(_nameField.Text);
			_nameWarning.text = text;
			_nameWarning.gameObject.SetActive(hideAnyway);
			if (show)
			{
				if (_nameWarningCoroutine != null)
				{
					// Restart the timer so the warning stays a full 2 seconds after the latest
					// one.
					StopCoroutine(_nameWarningCoroutine);
				}
				_nameWarningCoroutine = OnWarningOver();
				_nameField.Blink(Color.red);
				StartCoroutine(_nameWarningCoroutine);
			}
			else
			{
				if (_nameWarningCoroutine != null)
				{
					StopCoroutine(_nameWarningCoroutine);
				}
			}
		}

		private IEnumerator OnWarningOver()
		{			
			yield return new WaitForSeconds(2);
			// Passing no text hides the warning and stops the timer.
			SetNameWarning();
		}

		public void OnUpdateClicked()
		{
			// In creation mode interactable is never cleared, so a click while disabled lands here
			// and shows the name-length warning.
			if (!_buttonEnable)
			{				
				SetNameWarning(Locale.Locale.TryGet("clan_name_restriction", _minClanNameChars));
				return;
			}
			int levelRestriction = Mathf.Max(0, GetRestriction(_levelField.Text) - 1);
			int ratingRestriction = GetRestriction(_ratingField.Text);
			if (_logic.Clan != null)
			{
				_dataCenter.ClanManager.ChangeClan(_descField.Text, _clanType == ClanType.Opened, levelRestriction, ratingRestriction, _logo.ToInt(), () =>
				{
					_buttonLabel.text = Locale.Locale.TryGet("clan_button_save_changes_done");
					_guiManager.ShowAlert(Locale.Locale.TryGet("clan_edit_alert_changes_saved"));
					UpdateButton();
				});
				// Disabled right after sending so the same change is not submitted twice; the
				// success callback re-evaluates it.
				SetButtonEnable(false);
			}
			else
			{
				var name = !string.IsNullOrEmpty(_nameField.Text) ? _nameField.Text.Trim(' ') : string.Empty;
				_nameField.Text = name;
				// Trimming can drop a name below the minimum even when the button was enabled,
				// e.g. "ab  ".
				if(name.Length < _minClanNameChars)
				{
					SetButtonEnable(false);
					SetNameWarning(Locale.Locale.TryGet("clan_name_restriction", _minClanNameChars));
					return;
				}
				var cost = PlayerResources.Create(_logic.Defs.clan.creationCost);
				ResourceSpendTool.Process(cost, _guiManager, _dataCenter.PlayerModel.GetResourcesCost, _dataCenter.PlayerModel.Resources, (builders, reals) =>
				{
					_dataCenter.ClanManager.CreateClan(_nameField.Text, !string.IsNullOrEmpty(_descField.Text) ? _descField.Text : string.Empty, _clanType == ClanType.Opened, levelRestriction, ratingRestriction, _logo.ToInt(), reals, ()=> 
					{
						_guiManager.Show<ClanInfoDialog>().Init(_logic.Clan, null, 0);
					}, 
					(string error) => {
						// Server error codes map to locale keys by suffix.
						SetNameWarning(Locale.Locale.TryGet("clan_create_error_" + error));
					});
				}, () => {
					_guiManager.TryGet<ClanDialog>(d => d.Close());
				});
			}
		}

		void OnDestroy()
		{
			_guiManager = null;
			_logic = null;
		}

		public void Dispose()
		{
			_logoRenderer.Dispose();
		}

		public void OnLeave()
		{
			var member = _logic.Clan.members[_logic.Data.self.userId];
			var role = ClanMemberRole.Create( member );

			// A leader with other members must pick a successor before leaving. A leader who is
			// alone dissolves the guild instead.
			if( role.IsLeader && _logic.Clan.members.Count > 1 ) {
				var selectMemberWindow = _guiManager.Show<SelectClanMemberWindow>( Elravan.Gui.DisplayMode.overlay );
				selectMemberWindow.Init(
					_clan,
					"clan_leave_select_new_leader_title",
					( string userId ) => { OnSelectNewLeader( userId, selectMemberWindow ); } );
			} else {
				var dialog = _guiManager.Show<SimpleDialog>( Elravan.Gui.DisplayMode.overlay);
				if( role.IsLeader && _logic.Clan.members.Count == 1 ) {
					dialog.InitYesNoDialogWithArgs( "clan_edit_leave_confirm_title", "clan_edit_remove_confirm_text", "yes_button", "no_button" );
					dialog.OnYesCallback += () => _dataCenter.ClanManager.RemoveClan( CloseClanInfoDialog );
				} else {
					dialog.InitYesNoDialogWithArgs( "clan_edit_leave_confirm_title", "clan_edit_leave_confirm_text", "yes_button", "no_button" );
					dialog.OnYesCallback += () => _dataCenter.ClanManager.LeaveClan( CloseClanInfoDialog );
				}
			}
		}

		private void CloseClanInfoDialog()
		{
			_guiManager.TryGet<ClanInfoDialog>(d => d.Close());
		}

		private void OnSelectNewLeader( string userId, SelectClanMemberWindow selectClanMemberWindow )
		{
			var dialog = _guiManager.Show<SimpleDialog>( Elravan.Gui.DisplayMode.overlay);
			dialog.InitYesNoDialogWithArgs( "clan_edit_leave_confirm_title", "clan_edit_change_clan_leader", "yes_button", "no_button" );
			dialog.OnYesCallback += () => {
				// After the handover the info dialog is closed and reopened, so it is rebuilt from
				// _logic.Clan.
				_dataCenter.ClanManager.ChangeClanLeader( userId, () => {
                        selectClanMemberWindow.Close();
						CloseClanInfoDialog();
						var clanDialogWindow = _guiManager.Show<ClanInfoDialog>( Elravan.Gui.DisplayMode.overlay);
						clanDialogWindow.Init( _logic.Clan, null, 0 );
				} );
			};
		}
	}
}
