/*
 * Runs a tabbed clan bank dialog with three panels: donations, the save log and the speedup log.
 * Init groups the panels so that each tab handler can show exactly one of them. Each handler sets
 * the localized upper-case title, activates its panel and initializes that panel with the
 * controller's shared services.
 */
using Elravan.Common;
using Elravan.Locale;
using lanvetor;
using UnityEngine;
using UnityEngine.UI;


namespace Rambo.Gui.Controllers.ClanBankDialog
{
	public class ClanBankDialog : GuiController
	{
		[SerializeField]
		private Text _title;
		[SerializeField]
		private GameObject _timerGameObject;

		[SerializeField]
		private DialogTabsManager _tabsManager;
		[SerializeField]
		private ClanBankDonateContent _donateContent;
		[SerializeField]
		private ClanBankSaveLogContent _saveLogContent;
		[SerializeField]
		private ClanBankSpeedupLogContent _speedupLogContent;

		private GameObjectsGroup _group;

		/// <summary>
		/// Groups the three panels and opens on the donate tab.
		/// </summary>
		public void Init()
		{
			// The tab handlers call _group.SetActive, so Init has to run before any tab event
			// arrives.
			_group = new GameObjectsGroup(new[] { _donateContent.gameObject, _saveLogContent.gameObject, _speedupLogContent.gameObject });
			_tabsManager.Init(0);
		}

		[EventHandler]
		void OnDonateTab()
		{
			_title.text = "clan_donate_window_title".TryGet().ToUpper();
			// The donate handler leaves the timer's active state unchanged, while both log tabs
			// hide it.
			_group.SetActive(go => go == _donateContent.gameObject);
			// Close is passed so the donate panel can close the whole dialog.
			_donateContent.Init(_logic, _dataCenter, _guiManager, Close);
		}

		[EventHandler]
		void OnLogTab()
		{
			_title.text = "clan_donate_window_title_logs".TryGet().ToUpper();
			_timerGameObject.SetActive(false);
			_group.SetActive(go => go == _saveLogContent.gameObject);
			_saveLogContent.Init(_logic, _dataCenter, _playerInfoManager);
		}

		[EventHandler]
		void OnSpeedupLogTab()
		{
			_title.text = "clan_donate_window_title_speedup_logs".TryGet().ToUpper();
			_timerGameObject.SetActive(false);
			_group.SetActive(go => go == _speedupLogContent.gameObject);
			_speedupLogContent.Init(_logic, _dataCenter, _playerInfoManager);
		}

		public override void Dispose()
		{
			base.Dispose();
			// Of the three panels, only the donate content is disposed here, after the base
			// controller.
			_donateContent.Dispose();
		}
	}
}
