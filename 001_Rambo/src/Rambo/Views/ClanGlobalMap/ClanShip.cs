/*
 * Shared base for ships on the clan global map. Init, called by subclasses once their data is
 * stored, wires the menu manager to this object, the dynamic canvas and the view's GUI anchors,
 * hands it the subclass's popup initializer and buttons, and picks the own or enemy material.
 * SwitchState shows the menu only while this ship is selected, and a camera drag hides it until
 * the next switch.
 */
using System.Collections.Generic;
using EventTriggerEntry = UnityEngine.EventSystems.EventTrigger.Entry;
using Rambo.Gui.Canvases;
using Rambo.Models;
using Rambo.Input;
using UnityEngine;
using UnityEngine.Events;
using Rambo.Common;
using Rambo.Gui.Controllers.Elements;
using EventType = UnityEngine.EventSystems.EventTriggerType;
using Elravan.Locale;
using Rambo.GlobalMap;
using Rambo.Views.Behaviours;
using Rambo.Fx;
using lanvetor.rambo.defData;

namespace Rambo.Views.ClanGlobalMap
{
    public abstract class ClanShip : EventProvider
    {
        [SerializeField] protected ClanGlobalMapItemMenuManager _menuManager;
        [SerializeField] protected ViewData _viewData;
        [SerializeField] protected RenderHelper _renderHelper;
        [SerializeField] protected CommonMapItemSettings _settings;
        [SerializeField] protected Material _ownClanMaterial;
        [SerializeField] protected Material _enemyClanMaterial;
        protected bool _isEnemy;

        protected abstract ClanGlobalMapPopupInitializerBase GetPopupInitializer(ClanDef clanDef);
        protected abstract Dictionary<CanvasButtonType, UnityAction> GetMenuButtons();

        /// <summary>
        /// Both abstract methods are called here, so any subclass fields they read must already be
        /// set.
        /// </summary>
        protected void Init(ClanDef clanDef, bool isEnemy)
        {
            _isEnemy = isEnemy;
            _menuManager.SetParent(gameObject);
            _menuManager.Init(_settings, DynamicCanvas.Instance, transform);
            _menuManager.SetTopGuiAnchor(_viewData.TopGuiAnchor);
            _menuManager.SetBottomGuiAnchor(_viewData.BottomGuiAnchor);
            _menuManager.Setup(GetPopupInitializer(clanDef));
            _menuManager.InitButtons(GetMenuButtons());

            _renderHelper.SetRenderMaterial(!isEnemy ? _ownClanMaterial : _enemyClanMaterial);
        }

        public void UpdateItemsOpacity(float opacity)
        {
            _menuManager.UpdateInfoBubleOpacity(opacity);
        }

        private void OnDestroy()
        {
            CameraManager.Instance.ActiveGameCamera.DragStarted -= OnDragStarted;
        }

        public override void SwitchState(bool clear = false)
        {
            // если были выделен другой eventprovider, снизим его состояние чтоб меню отработали
            if (EventProvider.Selected != null && EventProvider.Selected!=this)
            {
                EventProvider.Selected.SwitchState();
            }

            base.SwitchState(clear);
            // Read after the base switch, so IsThisSelected already reflects the new state.
            _menuManager.ShowMenu(IsThisSelected);

            if (IsThisSelected)
            {
                EventSystemManager.SetClickedObject(gameObject);
                // The handler is removed again on deselection and in OnDestroy.
                CameraManager.Instance.ActiveGameCamera.DragStarted += OnDragStarted;
            }
            else
            {
                CameraManager.Instance.ActiveGameCamera.DragStarted -= OnDragStarted;
            }
        }

        private void OnDragStarted()
        {
            // Only the menu is hidden; the selection itself stays.
            _menuManager.ShowMenu(false);
        }
    }
}
