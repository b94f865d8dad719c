using System;
using Elravan.Locale;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui
{
	/// <summary>
	/// The modal layer under a full-screen effect (a chest opening): it takes the taps, holds the
	/// effect's labels, the reward drum and the share buttons, and says when it is disposed.
	/// </summary>
	public class UiEffectModal : GuiController
	{
		[SerializeField]
		private Text _text;
		[SerializeField]
		private Text _heroPartsLabel;
		[SerializeField]
		private Text _heroName;
		[SerializeField]
		private GameObject _shareButtons;
		[SerializeField]
		private GameObject _drum;
		[SerializeField]
		private Text _drumTitle;

		private Action _onClick;
		private Action _onClose;
		private Action _onShare;

		public event Action Disposed;

		public void Init(Action onClick, Action onClose, Action onShare)
		{
			_onClick = onClick;
			_onClose = onClose;
			_onShare = onShare;

			SetText(string.Empty);
			SetHeroPartsLabel(string.Empty);
			SetHeroName(string.Empty);
			ShowShareButtons(false);
			_drum.SetActive(false);
		}

		/// <summary>
		/// Shows the drum that spins before the chest's rewards come out.
		/// </summary>
		public void InitDrum(string chestDefId, OpenChestResult[] result)
		{
			_drumTitle.text = Locale.TryGet(_logic.Defs.chests[chestDefId].name);
			_drum.SetActive(true);
		}

		public void HideDrum()
		{
			_drum.SetActive(false);
		}

		public void SetText(string text)
		{
			SetLabel(_text, text);
		}

		public void SetHeroPartsLabel(string text)
		{
			SetLabel(_heroPartsLabel, text);
		}

		public void SetHeroName(string text)
		{
			SetLabel(_heroName, text);
		}

		public void ShowShareButtons(bool show)
		{
			_shareButtons.SetActive(show);
		}

		private static void SetLabel(Text label, string text)
		{
			label.text = text;
			label.gameObject.SetActive(!string.IsNullOrEmpty(text));
		}

		public void OnModalClick()
		{
			if (_onClick != null)
			{
				_onClick();
			}
		}

		public void OnShareClick()
		{
			if (_onShare != null)
			{
				_onShare();
			}
		}

		/// <summary>
		/// Back closes the effect as its close action does.
		/// </summary>
		public override bool OnAndroidBackButton()
		{
			if (_onClose != null)
			{
				_onClose();
			}
			return true;
		}

		public override void Dispose()
		{
			_onClick = null;
			_onClose = null;
			_onShare = null;
			if (Disposed != null)
			{
				Disposed();
			}
			Disposed = null;
			base.Dispose();
		}
	}
}
