/*
 * Builds a row of resource widgets. Init instantiates one ResourceElement for each resource entry,
 * in sorted order. Each widget gets its sprite from the map and the amount as formatted by the
 * formatter.
 */
using Rambo.Models;
using Rambo.Utils;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers
{
    public class ResourcesElement : MonoBehaviour
    {
        [SerializeField]
        GameObject _resourcePrefab;
        [SerializeField]
        GameObject _resourceContainer;
        [SerializeField]
        SpritesMap _spritesMap;
        
        public void Init(PlayerResources resources)
        {
            foreach (KeyValuePair<string, int> data in resources.GetDataSorted())
            {
                // Appends to the container without removing earlier children.
                ResourceElement element = _resourcePrefab.InstantiateInParent<ResourceElement>(_resourceContainer);
                element.Init(_spritesMap.GetSprite(data.Key), Formatter.SplitNumber(data.Value));
            }
        }
    }
}
