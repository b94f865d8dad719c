using System.Collections.Generic;
using Rambo.Views.Behaviours;
using lanvetor.rambo.clanData;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
	/// <summary>
	/// Popup of an enemy clan's carrier in the clan war: the clan's name and the war score of both
	/// clans, with a button for each action given a callback.
	/// </summary>
	public class HeavyShipGlobalItemPopup : GlobalItemPopupBase
	{
		[SerializeField]
		private Text _titleText;
		[SerializeField]
		private Text _enemyPointsText;
		[SerializeField]
		private Text _ownPointsText;

		public void Init(ClanDataBase clan, ClanDataBase ownClan, Dictionary<CanvasButtonType, UnityAction> callbacks)
		{
			_callbacks = callbacks;
			_titleText.text = clan.name;
			_enemyPointsText.text = clan.war != null ? clan.war.points.ToString() : "0";
			_ownPointsText.text = ownClan != null && ownClan.war != null ? ownClan.war.points.ToString() : "0";

			foreach (var buttonEntry in _buttons)
			{
				buttonEntry.Button.gameObject.SetActive(_callbacks.ContainsKey(buttonEntry.ButtonType));
			}
		}

		public void OnPreviewClicked()
		{
			InvokeCallback(CanvasButtonType.PreviewBase);
		}
	}
}
