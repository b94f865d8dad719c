/*
 * Builds and positions a tooltip that lists the unique free-chest rewards the player has not
 * claimed yet. Init destroys the previously spawned entries, sorts the unique chest definitions by
 * the daily session they require, drops those without a description or already claimed, and spawns
 * one reward entry per remaining chest under _root. If none remain, the top text shows instead.
 * Show and Hide move the tooltip on or off screen horizontally and toggle it. Show also
 * repositions its first child relative to the tail.
 */
using System.Collections.Generic;
using Elravan.Resources;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;
using UnityEngine;

namespace Rambo.Gui.Controllers.Elements
{
    public class FreeChestTooltip : MonoBehaviour
    {
        [SerializeField] private RectTransform _tail;
        [SerializeField] private Transform _root;
        [SerializeField] private GameObject _topText;
        [SerializeField] private GameObject _uniqueRewardPrefab;
        [SerializeField] private GameObject _button;

        /// <summary>
        /// Holds the entries spawned by the last Init, which the next Init destroys and clears so
        /// repeated calls don't pile up rows.
        /// </summary>
        private readonly List<GameObject> _items = new List<GameObject>();
        private readonly TooltipRepositioner _repositioner = new TooltipRepositioner();

        public void Show()
        {
            var rect = transform as RectTransform;
            rect.anchoredPosition = new Vector2(0f, rect.anchoredPosition.y);
            _repositioner.Reposition(transform.GetChild(0));
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            var rect = transform as RectTransform;
            // Moves the tooltip far to the right as well as deactivating it. Show puts the x
            // position back to 0 before activating.
            rect.anchoredPosition = new Vector2(10000f, rect.anchoredPosition.y);
            gameObject.SetActive(false);
        }

        public void Init(ISharedLogic logic, Transform dockTo)
        {

            _repositioner.Init(_tail);
            foreach (var go in _items)
            {
                Destroy(go);
            }
            _items.Clear();

            var descs = new Dictionary<int, UniqueFreeChestsDef>();
            var sorted = new List<KeyValuePair<int, UniqueFreeChestsDef>>(logic.Defs.freeChestSettings.unique);
            // Sorts ascending by required session, for example 3, 7, 14, so the entries are added
            // in that order.
            sorted.Sort((def1, def2) => def1.Value.dailySession.CompareTo(def2.Value.dailySession));
            // Missing freeChest data and a missing unique record both count as nothing claimed
            // yet.
            var claimed = logic.Data.self.freeChest == null || logic.Data.self.freeChest.unique == null ?
                new List<int>() : new List<int>(logic.Data.self.freeChest.unique.claimed);
            
            foreach (var unique in sorted)
            {
                // For example, if key 2 is in the claimed list, that chest gets no row.
                if (unique.Value.desc == null || claimed.Contains(unique.Key)) continue;
                descs.Add(unique.Key, unique.Value);
            }
            
            if (descs.Count == 0)
            {
                _topText.SetActive(true);
            }
            else
            {
                _topText.SetActive(false);
                foreach (var chestUnique in descs)
                {
                    var reward = _uniqueRewardPrefab.InstantiateInParent<FreeChestUniqueReward>(_root, false);
                    _items.Add(reward.gameObject);
                    // Passes the player's current daily session, or 0 when it is null, together
                    // with the session the chest needs, so the title can show progress such as 3
                    // of 7.
                    reward.Init(logic.Defs.chests[chestUnique.Value.chest], chestUnique.Value.desc, logic.Data.self.dailySession ?? 0, chestUnique.Value.dailySession);
                }

                // Keeps the button after the newly spawned entries in the layout order.
                _button.transform.SetAsLastSibling();
            }
        }
    }
}
