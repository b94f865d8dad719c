/*
 * Drives the clan dialog for a player without a clan, switching between a search panel and a
 * create-clan panel through tab buttons. Init must run first: it wires the clan-change listener,
 * creates the create panel and builds the group that the two tab handlers use to show one panel at
 * a time. Once the player's clan becomes non-null, the dialog closes itself and reports an
 * accepted join request unless the player is the clan's only member.
 */
using Elravan.SharedLogic;
using Rambo.Gui;
using Rambo.Gui.Controllers.Elements;
using Rambo.SharedLogic;
using lanvetor;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;
using Elravan.Locale;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Clans
{
    public class ClanDialog : GuiController
    {
        [SerializeField] private StretchedTitle _title;

        [SerializeField] private DialogTabsManager _tabsManager;

        [SerializeField] private ClanSearchContent _searchContent;

        [SerializeField] private GameObject _editClanContainer;

        [SerializeField] private GameObject _editClanPrefab;

        private ClanCreateContent _editClan;

        private GameObjectsGroup _group;

        public void Init(int tabIndx = 0, bool showOnlyOpen = true, bool showOnlyAvailable = true)
        {
            // Listens only while the player has no clan; removing before adding keeps repeated
            // Init calls from subscribing twice.
            if (_logic.Clan == null)
            {
                _logic.ClanChanged -= OnClanChanged;
                _logic.ClanChanged += OnClanChanged;
            }
            _searchContent.SetDefaultFilters(showOnlyOpen, showOnlyAvailable);
            _editClan = _editClanPrefab.InstantiateInParent<ClanCreateContent>(_editClanContainer.transform, true);
            _group = new GameObjectsGroup(
                _searchContent.gameObject, _editClan.gameObject);

            _tabsManager.Init(tabIndx);
        }

        private void OnClanChanged(ClanData clan)
        {
            if (clan == null)
                return;
            Close();
            
            // A clan whose only member is the own userId (members.Count 1) was made by the player,
            // so no join message is shown.
            if (clan.members.Count == 1 && clan.members.ContainsKey(_logic.Data.self.userId))
                return;
            
            _guiManager.ShowWarning(Locale.TryGet("clan_join_request_accepted", clan.name));
        }

        public void OnSearchClicked()
        {
            _group.SetActive(go => go == _searchContent.gameObject);
            _searchContent.Init(_logic, _dataCenter, _guiManager);
            _title.SetText(Locale.TryGet("clan_search_title"), true);
        }

        public void OnAllianceClicked()
        {
            _group.SetActive(go => go == _editClan.gameObject);
            // Gets a null clan here, unlike the settings tab of ClanInfoDialog, which passes the
            // clan on screen.
            _editClan.Init(null, _logic, _dataCenter, _guiManager);
            
            _title.SetText(Locale.TryGet("clan_create_title"), true);
        }

        public override void Close()
        {
            base.Close();
            _editClan.Dispose();
        }

        public override void Dispose()
        {
            _logic.ClanChanged -= OnClanChanged;
            _searchContent.Dispose();
            
            base.Dispose();
        }
    }
}
