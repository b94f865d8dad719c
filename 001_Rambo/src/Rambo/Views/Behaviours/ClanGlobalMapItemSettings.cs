/*
 * Holds inspector-assigned prefabs for the progress bar and info bubble that
 * ClanGlobalMapItemMenuManager instantiates for clan map items.
 */
using UnityEngine;

namespace Rambo.Views.Behaviours
{
    public class ClanGlobalMapItemSettings : GlobalMapItemSettings
    {
        [SerializeField]
        private GameObject _progressBarPrefab;

        [SerializeField]
        private GameObject _infoBubblePrefab;

        public GameObject ProgressBarPrefab { get { return _progressBarPrefab; } }

        public GameObject InfoBubblePrefab { get { return _infoBubblePrefab; } }
    }
}
