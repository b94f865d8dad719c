/*
 * Create looks up the prefab name for a controller type, instantiates the prefab under the parent
 * and returns its controller, adding the component when the prefab lacks it. CreateModal does the
 * same for the map's modal prefab.
 */
namespace Elravan.Gui
{
    using System;
    using Elravan.Resources;
    using UnityEngine;

    /// <summary>
    /// Builds windows from the prefabs the IGuiMap names: from a loaded bundle of the
    /// ResourceStorage when one holds the prefab, else from the Resources folder.
    /// </summary>
    public class GuiFactory
    {
        private readonly ResourceStorage _storage;

        private readonly IGuiMap _map;

        public GuiFactory(ResourceStorage storage, IGuiMap map)
        {
            _storage = storage;
            _map = map;
        }

        public GuiControllerBase Create(Type guiType, Transform parent)
        {
            var prefabName = _map.GetPrefabName(guiType);
            if (prefabName == null)
            {
                // A null name from the map means the type has no prefab.
                throw new ArgumentException("No prefab for " + guiType.Name);
            }

            var go = Instantiate(prefabName, parent);
            go.name = guiType.Name;

            // A component the prefab already has is reused, so its set-up values stay.
            var controller = (GuiControllerBase)go.GetComponent(guiType);
            if (controller == null)
            {
                controller = (GuiControllerBase)go.AddComponent(guiType);
            }

            return controller;
        }

        public GameObject CreateModal(Transform parent)
        {
            var go = Instantiate(_map.GetModalPrefabName(), parent);
            go.name = "Modal";
            return go;
        }

        private GameObject Instantiate(string prefabName, Transform parent)
        {
            GameObject prefab = null;
            if (_storage != null && _storage.GetBundleByResourceName(prefabName) != null)
            {
                // The storage handle is disposed once the prefab reference has been taken.
                using (var resource = _storage.Get<GameObject>(prefabName))
                {
                    prefab = resource.Asset;
                }
            }

            if (prefab == null)
            {
                // Also used when the bundle gave no asset.
                prefab = UnityEngine.Resources.Load<GameObject>(prefabName);
            }

            var go = (GameObject)UnityEngine.Object.Instantiate(prefab);
            // False keeps the prefab's local position, rotation and scale under the new parent.
            go.transform.SetParent(parent, false);
            return go;
        }
    }
}
