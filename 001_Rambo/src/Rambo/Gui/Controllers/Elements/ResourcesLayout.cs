/*
 * Lays out one ProgressValue per player resource through the SmartLayout base. Init stores the
 * resources and passes their count, and the base calls back for the element size and for each
 * element to create; element size comes from the prefab's rect.
 */
using UnityEngine;
using UnityEngine.UI;
using Rambo.Utils;
using Rambo.Gui.Controllers.Elements;


namespace Rambo.Gui.Controllers.Elements
{
    public class ResourcesLayout : SmartLayout
    {
        [SerializeField]
        ProgressValue _elementPrefab;
        [SerializeField]
        SpritesMap _spritesMap;

        private Rambo.Models.PlayerResources _resources;

        public void Init(Rambo.Models.PlayerResources resources)
        {
            _resources = resources;
            base.Init(_resources.Count());
        }

        protected override Vector2 GetSize()
        {
            return ((RectTransform)_elementPrefab.transform).rect.size;
        }

        protected override GameObject CreateElement(int index)
        {
            var progressValue = _elementPrefab.gameObject.InstantiateInParent<ProgressValue>(_rectTransform, false);
            // The element at each index comes from the sorted list, so on-screen order follows
            // GetDataSorted, not the collection's own order.
            var item = _resources.GetDataSorted()[index];
            
            progressValue.SetIcon(_spritesMap.GetSprite(item.Key));
            progressValue.SetValue(item.Value, false);
            
            return progressValue.gameObject;
        }
    }
}
