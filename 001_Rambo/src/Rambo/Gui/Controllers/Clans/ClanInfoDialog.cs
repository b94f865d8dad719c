/*
 * Shows one clan in a tabbed dialog with a members panel, a top list and a settings panel that
 * reuses the clan create panel, and a game object group keeps one panel visible at a time. Init
 * records whether the local user belongs to the clan, enables the settings tab only in that case
 * and shows the back button only when a back callback is given. A clan-change listener re-runs
 * Init to refresh the view, so Init is built to be called repeatedly.
 */
using System;
using System.Globalization;
using Elravan.Locale;
using Elravan.SharedLogic;
using Elravan.Configuration;
using Rambo.Clans;
using Rambo.Gui;
using Rambo.Gui.Controllers.Elements;
using Rambo.SharedLogic;
using lanvetor;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans
{
    public class ClanInfoDialog : GuiController
    {
        [SerializeField] private Text _title;

        [SerializeField] private GameObject _backButton;

        [SerializeField] private DialogTabsManager _tabsManager;

        [SerializeField] private DialogTab _settingsTab;

        [SerializeField] private ClanMembersContent _membersContent;

        [SerializeField] private ClanTopContent _topContent;

        [SerializeField] private GameObject _editClanContainer;

        [SerializeField] private GameObject _editClanPrefab;

        private ClanDataBase _clan;

        private bool _isMyClan;

        private Action _backCallback;

        private GameObjectsGroup _group;

        private ClanCreateContent _editClan;

        public void Init(ClanDataBase clan, Action backCallback = null, int tab = 0)
        {
            _logic.ClanChanged -= OnClanChanged;
            _logic.ClanChanged += OnClanChanged;

            _clan = clan;
            _isMyClan = _clan.members.ContainsKey(_logic.Data.self.userId);

            // Reused across Init calls, so the refresh from OnClanChanged does not create another
            // panel.
            _editClan = _editClan ?? _editClanPrefab.InstantiateInParent<ClanCreateContent>(_editClanContainer.transform, true);
            _group = new GameObjectsGroup(_topContent.gameObject, _editClan.gameObject, _membersContent.gameObject);

            _tabsManager.Init(tab);
            _settingsTab.Enabled = _isMyClan;

            _backCallback = backCallback;
            _backButton.SetActive(_backCallback != null);
        }

        private void OnClanChanged(ClanData clan)
        {
            if (clan != null)
            {
                // Only updates for the clan on screen refresh it. The re-init keeps the selected
                // tab but passes a null back callback, which hides the back button.
                if (clan.id == _clan.id)
                    Init(clan, null, _tabsManager.SelectedTab);
            }
            else if (_isMyClan)
            {
                // A null clan while _isMyClan is set means the user left the clan on screen.
                // Removing the user locally makes the re-run Init compute _isMyClan as false,
                // which disables the settings tab. A selected tab index of 2 becomes 0, and other
                // indices are kept.
                var userId = _logic.Data.self.userId;
                if (_clan.members.ContainsKey(userId))
                    _clan.members.Remove(userId);
                Init(_clan, null, _tabsManager.SelectedTab != 2 ? _tabsManager.SelectedTab : 0);
            }
        }

        public void OnMembersClicked()
        {
            _title.text = _clan.name.ToUpper(CultureInfo.InvariantCulture);
            _group.SetActive(go => go == _membersContent.gameObject);
            _membersContent.Init(_clan, _logic, _dataCenter, _guiManager, _playerInfoManager);
        }

        public void OnTopClicked()
        {
            _title.text = Locale.TryGet("clan_top_title").ToUpperInvariant();
            _group.SetActive(go => go == _topContent.gameObject);
            _topContent.Init(_clan, _playerInfoManager, _logic.Data.self.userId, this);
        }

        public void OnSettingsClicked()
        {
            _title.text = Locale.TryGet("clan_settings_title").ToUpperInvariant();
            _group.SetActive(go => go == _editClan.gameObject);
            _editClan.Init(_clan, _logic, _dataCenter, _guiManager);
        }

        public void OnBackButtonClicked()
        {
            if (_backCallback != null)
                _backCallback();
        }

        public override void Close()
        {
            base.Close();
            _editClan.Dispose();
        }

        public override void Dispose()
        {
            base.Dispose();
            _logic.ClanChanged -= OnClanChanged;
        }
    }
}
