/*
 * Creates and initializes global map item popups in two steps. Create instantiates the prefab
 * named by PrefabId under a given parent and passes the canvas size to its GlobalItemPopupBase
 * component. Init then configures the most recently created object. The concrete initializer uses
 * the standard popup prefab and fills it with the anchor positions, the item, the data center and
 * the button entries.
 */
using System;
using System.Collections.Generic;
using Elravan.Resources;
using Rambo.Models;
using Rambo.Views.Behaviours;
using UnityEngine;
using UnityEngine.Events;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Controllers.Elements.GlobalItemPopups;

namespace Rambo.GlobalMap
{
    public class GlobalMapItemPopupInitializer : GlobalMapItemPopupInitializerBase
    {
        public GlobalMapItemPopupInitializer(GlobalMapItem item, DataCenter dataCenter, Vector2 canvasSize) : base(item, dataCenter, canvasSize)
        {
        }

        protected override string PrefabId { get { return "Gui/GlobalMap/GlobalItemPopup"; } }

        public override IGlobalItemPopup Init(Vector3 followPoint, Vector3 topAnchor, Vector3 bottomAnchor,
            Dictionary<CanvasButtonType, UnityAction> entries)
        {
            // Init depends on Create having run. Each Create replaces _popupObject, so Init always
            // configures the latest instance.
            if (_popupObject==null) throw new Exception("Create popup object first");

            var type = _popupObject.GetComponent<GlobalItemPopup>();
            // Anchors are set before item data, and the prefab must carry a GlobalItemPopup
            // component.
            type.Init(followPoint, topAnchor, bottomAnchor);
            type.Init(_item, _dataCenter, entries);
            return type;
            
        }
    }

    public abstract class GlobalMapItemPopupInitializerBase : IPopupInitializer
    {
        protected readonly GlobalMapItem _item;
        protected readonly DataCenter _dataCenter;
        protected GameObject _popupObject;
        protected Vector2 _canvasSize;
        protected abstract string PrefabId { get; }

        public abstract IGlobalItemPopup Init(Vector3 followPoint, Vector3 topAnchor, Vector3 bottomAnchor,
            Dictionary<CanvasButtonType, UnityAction> entries);

        protected GlobalMapItemPopupInitializerBase(GlobalMapItem item, DataCenter dataCenter, Vector2 canvasSize)
        {
            _item = item;
            _dataCenter = dataCenter;
            _canvasSize = canvasSize;
        }

        public virtual GameObject Create(Transform parent)
        {
            var prefab = ResourceStorage.Instance.Get<GameObject>(PrefabId);
            _popupObject = prefab.Asset.InstantiateInParent(parent, false);
            var popup = _popupObject.GetComponent<GlobalItemPopupBase>();
            if(popup != null)
            {
                popup.SetCanvasSize(_canvasSize);
            }
            else
            {
                // A prefab without GlobalItemPopupBase is still returned, only without the canvas
                // size.
                Debug.LogWarning("Can't set canvas size on object: " + _popupObject);
            }
            _popupObject.name = prefab.Asset.name;
            return _popupObject;
        }
    }
}
