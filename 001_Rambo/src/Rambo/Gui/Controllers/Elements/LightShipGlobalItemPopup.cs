using System.Collections.Generic;
using Rambo.Views.Behaviours;
using lanvetor.rambo.defData;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static Rambo.Models.ClanInfoManager;

namespace Rambo.Gui.Controllers.Elements
{
	/// <summary>
	/// Popup of a clan member's boat in the clan war: the member's name with rating and war score,
	/// or a title alone (the player's own carrier), and a button for each action given a callback.
	/// </summary>
	public class LightShipGlobalItemPopup : GlobalItemPopupBase
	{
		[SerializeField]
		private Text _titleText;
		[SerializeField]
		private GameObject _memberInfo;
		[SerializeField]
		private Text _ratingText;
		[SerializeField]
		private Text _pointsText;

		public void Init(ClanMemberInfo memberInfo, bool isEnemy, ClanDef clanDef, Dictionary<CanvasButtonType, UnityAction> callbacks)
		{
			_titleText.text = memberInfo.playerInfo.Name;
			_memberInfo.SetActive(true);
			_ratingText.text = memberInfo.playerInfo.Rating.ToString();
			// Enemies are scored by their wins, own members by the points they brought.
			_pointsText.text = isEnemy
				? memberInfo.warMember.winsCount.GetValueOrDefault().ToString()
				: memberInfo.warMember.points.ToString();
			SetupButtons(callbacks);
		}

		public void Init(string title, ClanDef clanDef, Dictionary<CanvasButtonType, UnityAction> callbacks)
		{
			_titleText.text = title;
			_memberInfo.SetActive(false);
			SetupButtons(callbacks);
		}

		public void OnPreviewClicked()
		{
			InvokeCallback(CanvasButtonType.PreviewBase);
		}

		private void SetupButtons(Dictionary<CanvasButtonType, UnityAction> callbacks)
		{
			_callbacks = callbacks;
			foreach (var buttonEntry in _buttons)
			{
				buttonEntry.Button.gameObject.SetActive(_callbacks.ContainsKey(buttonEntry.ButtonType));
			}
		}
	}
}
