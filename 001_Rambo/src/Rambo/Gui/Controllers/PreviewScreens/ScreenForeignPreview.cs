/*
 * Shows another player's profile outside clan war, with the attack button and units hidden and a
 * tops button that opens TopDialog. When the owner has no name, the name falls back to the
 * friends-top entry matching the map owner. Reinit repeats Init with the stored id and back type.
 */
namespace Rambo.Gui.Controllers.PreviewScreens
{
	using System.Linq;
	using Rambo.Social;
	using UnityEngine;
	using UnityEngine.UI;
	public class ScreenForeignPreview : ScreenPreview
	{
		[SerializeField] private Button _topsButton;

		public override void Reinit()
		{
			Init(_id, _backButtonType);
		}

		private static Assets.Scripts.Rambo.Gui.Controllers.PreviewScreens.BackButtonType _backButtonType;
		public void Init(string id, Assets.Scripts.Rambo.Gui.Controllers.PreviewScreens.BackButtonType type)
		{
			_id = id;
			_backButtonType = type;
			_homeButton.Init(type);
			_attackButton.gameObject.SetActive(false);
			_unitsContainer.gameObject.SetActive(false);
			_topsButton.gameObject.SetActive(true);
			// A fresh event replaces earlier listeners, so a repeated Init leaves one handler.
			var btnClickedEvent = new Button.ButtonClickedEvent();
			btnClickedEvent.AddListener(() =>
			{
				TopDialog.Show(_dataCenter, _guiManager);
			});
			_topsButton.onClick = btnClickedEvent;
			var playerName = _logic.Data.owner.player.name;
			if (string.IsNullOrEmpty(playerName))
			{
				var tops = _playerInfoManager.GetFriendsTop();
				if (tops != null)
				{
					var pgd = tops.FirstOrDefault(data => data.UserId == _logic.Data.map.owner);
					if (pgd != null)
					{
						playerName = pgd.Name;
					}
				}
			}
			Init(playerName, _logic.Queries.GetLevel(_logic.Data.owner.player.exp.GetValueOrDefault()),
				_logic.Data.owner.player.rating);
		}

		/// <summary>
		/// Does nothing; Init always hides the attack button.
		/// </summary>
		protected override void OnAttackButtonClicked()
		{
		}
	}
}
