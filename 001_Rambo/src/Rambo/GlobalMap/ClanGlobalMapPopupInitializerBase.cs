/*
 * Loads a popup prefab by the resource id a subclass supplies, instantiates it under the given
 * parent and passes the stored canvas size to its popup component. The instance is kept in
 * _popupObject, which each shown subclass's Init then configures, so Create has to run before
 * Init.
 */
using System.Collections.Generic;
using Rambo.Gui.Controllers.Elements;
using Rambo.Utils;
using lanvetor.rambo.defData;
using UnityEngine;
using UnityEngine.Events;
using Rambo.Gui.Canvases;
using Elravan.Locale;
using Rambo.Views;
using Rambo.Views.Behaviours;

namespace Rambo.GlobalMap
{
    public abstract class ClanGlobalMapPopupInitializerBase : IPopupInitializer
    {
        protected readonly ClanDef _clanDef;
        /// <summary>
        /// Null until Create runs; the shown subclasses throw from Init while it is still null.
        /// </summary>
        protected GameObject _popupObject;
        protected Vector2 _canvasSize;

        protected abstract string PrefabId { get; }

        protected ClanGlobalMapPopupInitializerBase(ClanDef clanDef, Vector2 canvasSize)
        {
            _clanDef = clanDef;
            _canvasSize = canvasSize;
        }

        public virtual GameObject Create(Transform parent)
        {
            var prefab = Elravan.Resources.ResourceStorage.Instance.Get<GameObject>(PrefabId).Asset;
            _popupObject = prefab.InstantiateInParent(parent, false);
            var itemPopup = _popupObject.GetComponent<GlobalItemPopupBase>();
            if (itemPopup != null)
            {
                itemPopup.SetCanvasSize(_canvasSize);
            }else{
                // A missing popup component is only logged; the instance is still renamed and
                // returned.
                Debug.LogWarning("Can't set canvas size on object: " + _popupObject);
            }
            _popupObject.name = prefab.name;
           
            return _popupObject;
        }

        public abstract IGlobalItemPopup Init(Vector3 followPoint, Vector3 topAnchor, Vector3 bottomAnchor, Dictionary<CanvasButtonType, UnityAction> entries);
    }
}
