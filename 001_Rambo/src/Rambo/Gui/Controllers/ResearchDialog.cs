/*
 * Shows the research grid. Selecting a tab fills it either with units and mine map items, or with
 * actions that have levels, and pairs each def with a factory that builds its ResearchItemHandler.
 * InitializeContent rebuilds the grid from scratch, wires each element's info and upgrade events
 * back into this dialog, and pads the grid with coming-soon placeholders. Clicking info or upgrade
 * opens the matching child dialog and hands it a callback that reopens this dialog on the same
 * tab. It then closes this dialog, so only one of them is shown at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Gui;
using Elravan.SharedLogic;
using Elravan.Utils;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Controllers.Elements.Upgrade;
using Rambo.Gui.Data;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;
using UnityEngine;
using UnityEngine.UI;
using Locale = Elravan.Locale;

namespace Rambo.Gui.Controllers
{
    public class ResearchDialog : GuiController
    {
        /// <summary>
        /// Grid slot count. When there are fewer items, the remaining slots are filled with
        /// coming-soon placeholders, so 5 items get 3 placeholders and 8 or more items get none.
        /// </summary>
        private const int _maxItems = 8;

        [SerializeField] private GameObject _unitItemPrefab;
        [SerializeField] private GameObject _comingSoonPrefab;

        [SerializeField] private Text _title;
        [SerializeField] private GridLayoutGroup _grid;
        [SerializeField] private DialogTabsManager _tabsManager;

        private List<TabCallbackEntry> _tabCallbacks;
        private List<ResearchElement> _upgradeItems;

        /// <summary>
        /// tabIndx picks the tab selected first; the child dialogs pass the remembered tab back
        /// here when they reopen this dialog.
        /// </summary>
        public void Init(int tabIndx = 0)
        {
            _tabsManager.Init(tabIndx);
            _title.text = Locale.Locale.TryGet("research_dialog_title").ToUpperInvariant();
        }

        private void OnInfoClicked(InfoDialogEntry entry)
        {
            // Only defs found in the actions table get the bonus section in the info dialog; units
            // and mines do not.
            bool showBonus = _logic.Defs.actions.ContainsKey(entry.DefId);
            // The tab index is read before this dialog closes, so the back callback can restore
            // the same tab.
            int selectedTabIndex = _tabsManager.SelectedTab;

            _guiManager.Show<ResearchItemInfoDialog>()
                .Init(entry, () => _guiManager.Show<ResearchDialog>().Init(selectedTabIndex), showBonus);

            _guiManager.Close(this);
        }

        private void OnUpgradeClicked(InfoDialogEntry entry)
        {
            int selectedTabIndex = _tabsManager.SelectedTab;

            _guiManager.Show<ResearchItemUpgradeDialog>()
                .Init(entry, () => _guiManager.Show<ResearchDialog>().Init(selectedTabIndex));

            _guiManager.Close(this);
        }

        public void OnCloseClicked()
        {
            _guiManager.Close(this);
        }

        /// <summary>
        /// Unsubscribes and destroys the tracked elements, then destroys every remaining grid
        /// child, which also removes the untracked coming-soon placeholders. When nothing has been
        /// built yet, _upgradeItems is null and only the child loop runs.
        /// </summary>
        private void ClearUpgradeItems()
        {
            if (_upgradeItems != null)
            {
                foreach (ResearchElement item in _upgradeItems)
                {
                    item.InfoClicked -= OnInfoClicked;
                    item.UpgradeClicked -= OnUpgradeClicked;

                    Destroy(item.gameObject);
                }

                _upgradeItems = null;
            }

            // Iterates backwards over the children; Unity's Destroy takes effect at the end of the
            // frame, so childCount stays the same during the loop.
            for (int i = _grid.transform.childCount - 1; i >= 0; i--)
            {
                Destroy(_grid.transform.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// Units come first, in the order the research model returns them, followed by every
        /// MineDef in mapItems sorted by headquarters level requirement.
        /// </summary>
        public void OnUnitsSelected()
        {
            List<KeyValuePair<string, SharedLogicCallback>> defIds = new List<KeyValuePair<string, SharedLogicCallback>>();

            List<string> availableUnits = _dataCenter.ResearchModel.GetSortedUnits();

            foreach (string defId in availableUnits)
            {
                defIds.Add(new KeyValuePair<string, SharedLogicCallback>(defId, ResearchItemHandler.CreateUnitItemHandler));
            }

            List<KeyValuePair<string, SharedLogicCallback>> mineTypDefs = new List<KeyValuePair<string, SharedLogicCallback>>();

            foreach (var kv in _dataCenter.Defs.mapItems)
            {
                if (kv.Value is MineDef)
                {
                    mineTypDefs.Add(new KeyValuePair<string, SharedLogicCallback>(kv.Key, ResearchItemHandler.CreateMineItemHandler));
                }
            }

            SortDefs(mineTypDefs, (defId) => _logic.Defs.mapItems[defId].restriction);

            defIds.AddRange(mineTypDefs);

            InitializeContent(defIds);
        }

        /// <summary>
        /// Sorts in place. Entries with a null restriction come first, two entries that both have a
        /// headquarterLevel compare by it, and any other pair counts as equal. Example:
        /// restrictions null, level 3 and level 1 end up in the order null, 1, 3.
        /// </summary>
        private void SortDefs(List<KeyValuePair<string, SharedLogicCallback>> defIds, Func<string, RestrictionsDef> restrictionAccessor)
        {
            defIds.Sort((first, second) =>
            {
                RestrictionsDef firstRDef = restrictionAccessor(first.Key);
                RestrictionsDef secondRDef = restrictionAccessor(second.Key);

                if (firstRDef == null && secondRDef == null)
                {
                    return 0;
                }

                if (firstRDef == null)
                {
                    return -1;
                }

                if (secondRDef == null)
                {
                    return 1;
                }

                if (firstRDef.headquarterLevel != null && secondRDef.headquarterLevel != null)
                {
                    return firstRDef.headquarterLevel.Value.CompareTo(secondRDef.headquarterLevel.Value);
                }

                return 0;
            });
        }
        
        /// <summary>
        /// Lists every action that has levels, ordered by the headquarters level needed for the
        /// command post level that grants it.
        /// </summary>
        public void OnActionsSelected()
        {
            List<KeyValuePair<string, SharedLogicCallback>> defIds = new List<KeyValuePair<string, SharedLogicCallback>>();

            foreach (var kv in _dataCenter.Defs.actions)
            {
                if (kv.Value.levels != null)
                {
                    defIds.Add(new KeyValuePair<string, SharedLogicCallback>(kv.Key, ResearchItemHandler.CreateActionItemHandler));
                }
            }

            // First throws when mapItems holds no CommandPostDef, so at least one must be defined.
            CommandPostDef def = (CommandPostDef)_logic.Defs.mapItems.Values.First(d => d is CommandPostDef);

            SortDefs(defIds, (defId) =>
            {
                for (int i = 0; i < def.levels.Length; ++i)
                {
                    var levelDef = (CommandPostLevelDef)def.levels[i];

                    if (levelDef.ability != defId)
                    {
                        continue;
                    }

                    // An ability granted at command post level i is gated by the upgrade out of
                    // level i - 1, so an ability on levels[2] sorts by
                    // levels[1].upgrade.restriction. An ability on level 0, or on no level, gets
                    // null and sorts first.
                    return i > 0 ? def.levels[i - 1].upgrade.restriction : null;
                }

                return null;
            });

            InitializeContent(defIds);
        }

        /// <summary>
        /// The grid is cleared before building, so switching tabs never stacks old and new
        /// elements.
        /// </summary>
        private void InitializeContent(IEnumerable<KeyValuePair<string, SharedLogicCallback>> defs)
        {
            ClearUpgradeItems();

            _upgradeItems = new List<ResearchElement>();

            foreach (KeyValuePair<string, SharedLogicCallback> def in defs)
            {
                ResearchElement upgradeElement = _unitItemPrefab.InstantiateInParent<ResearchElement>(_grid.transform, false);
                {
                    upgradeElement.InfoClicked += OnInfoClicked;
                    upgradeElement.UpgradeClicked += OnUpgradeClicked;

                    // The stored factory turns the def id into the handler that supplies the
                    // element's content.
                    upgradeElement.Init(def.Value(def.Key, _dataCenter, _logic));
                }

                _upgradeItems.Add(upgradeElement);
            }

            for (int i = _upgradeItems.Count; i < _maxItems; ++i)
            {
                ComingSoonItem comingSoon = _comingSoonPrefab.InstantiateInParent<ComingSoonItem>(_grid.transform, false);
                {
                    comingSoon.Init();
                }
            }
        }

        private void OnDestroy()
        {
            ClearUpgradeItems();
        }

        /// <summary>
        /// Factory signature stored with each def id; the three ResearchItemHandler.Create...
        /// methods used above match it.
        /// </summary>
        private delegate ResearchItemHandler SharedLogicCallback(string defId, DataCenter dataCenter, ISharedLogic logic);
    }
}
