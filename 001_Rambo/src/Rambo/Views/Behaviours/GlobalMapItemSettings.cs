/*
 * Extends common map item settings with the serialized bubble prefab that GlobalMapItemMenuManager
 * instantiates.
 */
using UnityEngine;
using Rambo.Gui.Controllers.Elements;

namespace Rambo.Views.Behaviours
{
    public class GlobalMapItemSettings : CommonMapItemSettings {
        [SerializeField] private GameObject _bubblePrefab;
        public GameObject BubblePrefab { get { return _bubblePrefab; } }
        
    }
}
