/*
 * A button whose label, reward badge and interactability follow the Facebook login state, in one
 * of three modes set by the Init method that is called. InitCommon replaces onClick with the
 * handler, subscribes to login and logout, and applies the current state at once. When logged in,
 * the reward is hidden and the label depends on the mode; Share mode also greys out and disables
 * the button. When logged out, the label invites connecting, and a "+N" reward badge appears while
 * the reward is unclaimed. Dispose disposes the handler and unsubscribes.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using Elravan.Locale;
using Rambo.SharedLogic;
using Elravan.Social;
using Rambo.Social.SocialButtonClickHandlers;
using Rambo.Views;
using Rambo.Tutorial;

namespace Rambo.Gui.Controllers.Elements
{
	[ExecuteInEditMode]
	public class FacebookButton : SpecialButton, IDisposable
	{
		public Text _text;
		public GameObject _rewardObject;
		public Text _rewardText;

		private ConnectedMode _mode;
		private ISharedLogic _logic;
		private ISocialButtonClickHandler _handler;
		/// <summary>
		/// Static, so it affects every instance; it is checked only when an Init method runs.
		/// </summary>
		public static bool ForceDisable = false;

		private enum ConnectedMode
		{
			Connected,
			Invite,
			Share,
		}

		/// <summary>
		/// Marks that this code disabled the button in Share mode, so the next login change
		/// re-enables only that disabling and leaves other causes alone.
		/// </summary>
		private bool _shareDisable;

		private void InitCommon(ISharedLogic logic, ISocialButtonClickHandler handler)
		{
			_logic = logic;
			_handler = handler;
			if (_handler != null) {
				ButtonClickedEvent bce = new ButtonClickedEvent();
				bce.AddListener(_handler.Handle);
				// A new ButtonClickedEvent drops any listeners already attached; with a null
				// handler, onClick is left as it is.
				onClick = bce;
			}
			// Removing each handler before adding it keeps repeated Init calls from subscribing
			// twice.
			SocialManager.Instance.LoggedIn -= OnLoginChanged;
			SocialManager.Instance.LoggedIn += OnLoginChanged;
			SocialManager.Instance.LoggedOut -= OnLoginChanged;
			SocialManager.Instance.LoggedOut += OnLoginChanged;
			OnLoginChanged(SocialPlatform.Facebook);

			if (ForceDisable)
				gameObject.SetActive(false);
		}

		private void OnLoginChanged(SocialPlatform platform)
		{
			if (platform != SocialPlatform.Facebook)
				return;
			
			if (_shareDisable && !interactable)
			{
				_shareDisable = false;
				interactable = true;
			}
			
			if (SocialManager.Instance.IsLoggedIn(SocialPlatform.Facebook)){
				if (_rewardObject != null)
					_rewardObject.SetActive(false);
				switch (_mode)
				{
					case ConnectedMode.Connected:
						_text.text = Locale.TryGet("already_connected_label");
						break;
					case ConnectedMode.Invite:
						_text.text = Locale.TryGet("invite_label");
						break;
					case ConnectedMode.Share:
						_text.text = Locale.TryGet("share_button");
                        ColorBlock cbd = colors;
                        cbd.disabledColor = new Color(0.5f,0.5f,0.5f, 0.5f);
                        colors = cbd;
						_shareDisable = true;
						interactable = false;
						break;
				}
			}
			else{
				Dictionary<string, int> dict = _logic.Defs.commonVariables.facebookReward.resources;
				// A null received flag counts as not received. Example: resources {"real": 50}
				// with the flag null shows "+50".
				if ((_logic.Data.self.facebookRewardReceived == null || !_logic.Data.self.facebookRewardReceived.Value) && dict != null && dict.ContainsKey("real")){
					if (_rewardObject != null)
						_rewardObject.SetActive(true);
					if (_rewardText != null)
						_rewardText.text = string.Format("+{0}", dict["real"]);
				}
				else{
					if (_rewardObject != null)
						_rewardObject.SetActive(false);
				}
				_text.text = Locale.TryGet("connect_label");
			}	
		}

		public void Dispose()
		{
			if (_handler != null)
				_handler.Dispose();
			SocialManager.Instance.LoggedIn -= OnLoginChanged;
			SocialManager.Instance.LoggedOut -= OnLoginChanged;
		}

		public void InitConnected(ISharedLogic logic, ISocialButtonClickHandler handler)
		{
			_mode = ConnectedMode.Connected;
			InitCommon(logic, handler);
		}

		public void InitInvite(ISharedLogic logic, ISocialButtonClickHandler handler)
		{
			_mode = ConnectedMode.Invite;
			InitCommon(logic, handler);
		}

		public void InitShare(ISharedLogic logic, ISocialButtonClickHandler handler)
		{
			_mode = ConnectedMode.Share;
			InitCommon(logic, handler);
		}
	}
}
