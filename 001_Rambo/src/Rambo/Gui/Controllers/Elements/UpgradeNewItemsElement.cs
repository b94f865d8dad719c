/*
 * Builds a row of UpgradeNewElement cells inside _container, one for each non-null entry. Each
 * cell's Click is wired so the shared tooltip shows that entry's name and description next to the
 * clicked cell. Init only adds cells, so reusing the panel without calling Clear first leaves the
 * old cells in place next to the new ones.
 */
using Elravan.Resources;
using Rambo.Gui.Controllers.Elements.Tooltips;
using Rambo.Gui.Data;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    public class UpgradeNewItemsElement : MonoBehaviour
    {
        [SerializeField]
        private Text _header;

        [SerializeField]
        private RectTransform _container;

        [SerializeField]
        private NewItemTooltip _tooltip;

        [SerializeField]
        private UpgradeNewElement _newItemPrefab;

        [SerializeField]
        private Vector3 _tooltipOffset;

        public void Init(List<NextLevelItemEntry> newItems, bool useStateView)
        {
            foreach (var newItem in newItems)
            {
                if (newItem == null) continue;
                CreateNewItemElement(newItem, useStateView);
            }
        }

        public void Clear()
        {
            // The predicate accepts every child, so all existing cells are removed.
            _container.RemoveAllChildren(go => true);
        }

        private void CreateNewItemElement(NextLevelItemEntry entry, bool useStateView)
        {
            var gameObject = _newItemPrefab.gameObject.InstantiateInParent<UpgradeNewElement>(_container.transform);
            gameObject.Init(entry, useStateView);
            // The handler captures this entry and its cell. The tooltip is first placed at the
            // cell's world position, then shifted by _tooltipOffset in local space, so the offset
            // must be added after SetPosition.
            gameObject.Click += () =>
            {
                _tooltip.Init(entry.Name, entry.Description);
                _tooltip.SetPosition(gameObject.transform.position);
                _tooltip.transform.localPosition += _tooltipOffset;
            };
        }
    }
}
