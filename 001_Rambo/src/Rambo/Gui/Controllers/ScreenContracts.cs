/*
 * Init creates one ContractItem per airport contract slot and wires each one to close the screen
 * and to drive the shared tooltip. The two lock methods let callers freeze the item toggles and
 * the scrolling independently.
 */
using System.Collections.Generic;
using System.Linq;
using Rambo.Gui.Controllers.Elements;
using Rambo.Models;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    /// <summary>
    /// The airport's contract table: one ContractItem a contract slot, in slot order. Selecting an item (its
    /// Toggle) shows the tooltip under it; an item that starts a contract closes the screen.
    /// </summary>
    public class ScreenContracts : GuiController
    {
        [SerializeField] private GameObject _contractItemPrefab;
        [SerializeField] private Transform _container;
        [SerializeField] private ScrollRect _scrollRect;
        [SerializeField] private ContractItemTooltip _tooltip;

        private readonly List<ContractItem> _items = new List<ContractItem>();

        public void Init(AirportModel airportModel)
        {
            // Slots are sorted by id, so the table order does not depend on the dictionary's
            // enumeration order. Each item gets the contract model for its own slot.
            foreach (int slotId in _logic.Data.self.airport.contractSlots.Keys.OrderBy(id => id))
            {
                var item = _contractItemPrefab.InstantiateInParent<ContractItem>(_container, false);
                item.Init(airportModel, airportModel.getContractModel(slotId), _logic, _guiManager, _dataCenter);
                item.CloseDialog += Close;
                item.Toggled += OnItemToggled;
                _items.Add(item);
            }
            // The tooltip starts hidden until an item is toggled on.
            _tooltip.Hide();
        }

        public void LockContractsToggles(bool isLock)
        {
            foreach (var item in _items)
            {
                // Each ContractItem must carry a Toggle on its own GameObject; GetComponent
                // returns null otherwise.
                item.GetComponent<Toggle>().interactable = !isLock;
            }
        }

        public void SetScrollLock(bool isLock)
        {
            _scrollRect.enabled = !isLock;
        }

        private void OnItemToggled(ContractItem item, bool on)
        {
            if (on)
            {
                _tooltip.Show(item);
            }
            else if (_tooltip.Owner == item)
            {
                _tooltip.Hide();
            }
        }
    }
}
