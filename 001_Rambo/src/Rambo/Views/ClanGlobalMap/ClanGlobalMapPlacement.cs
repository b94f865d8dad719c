/*
 * Holds the main item slot and, on Awake, builds an array of every other child transform ordered
 * from nearest to farthest from that slot; Clear empties the main slot and all of those slots.
 */
using Rambo.GlobalMap;
using UnityEngine;

namespace Rambo.Views.ClanGlobalMap
{
    public class ClanGlobalMapPlacement : MonoBehaviour
    {
        [SerializeField]
        private Transform _mainItemPosition;

        public Transform MainItemPosition
        {
            get { return _mainItemPosition; }
        }

        public Transform[] ItemPositions { get; private set; }

        private void Awake()
        {
            var positions = new System.Collections.Generic.List<Transform>();
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform child = transform.GetChild(i);
                if (child != _mainItemPosition)
                {
                    positions.Add(child);
                }
            }

            positions.Sort(CompareItemPositions);

            ItemPositions = positions.ToArray();
        }

        private int CompareItemPositions(Transform position1, Transform position2)
        {
            // The squared-distance difference is cut to an int, so distances of, say, 4.2 and 3.9
            // give 0 and count as equal.
            return (int) ((position1.position - _mainItemPosition.position).sqrMagnitude - (position2.position - _mainItemPosition.position).sqrMagnitude);
        }

        public void Clear()
        {
            // The predicate accepts every child, so all are removed.
            _mainItemPosition.RemoveAllChildren(go => true);
            foreach (var mapItemPosition in ItemPositions)
            {
                mapItemPosition.RemoveAllChildren(go => true);
            }
        }
    }
}
