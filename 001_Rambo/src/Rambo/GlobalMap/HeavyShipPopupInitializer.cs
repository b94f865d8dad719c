/*
 * Heavy ship variant of the popup initializer: it names the heavy ship prefab, and Init takes the
 * instance made by Create, gives its HeavyShipGlobalItemPopup the follow point and anchors, then
 * the displayed clan, the player's own clan and the button actions.
 */
using Rambo.Gui.Controllers.Elements;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using UnityEngine;
using Rambo.Views;
using Rambo.Views.Behaviours;
using UnityEngine.Events;
using System.Collections.Generic;
using System;

namespace Rambo.GlobalMap
{
    public class HeavyShipPopupInitializer : ClanGlobalMapPopupInitializerBase
    {
        private readonly ClanDataBase _clan;
        private readonly ClanDataBase _ownClan;

        public HeavyShipPopupInitializer(ClanDef clanDef, Vector2 canvasSize, ClanDataBase clan, ClanDataBase ownClan) : base(clanDef, canvasSize)
        {
            _clan = clan;
            _ownClan = ownClan;
        }

        protected override string PrefabId
        {
            get { return "Gui/ClanWar/HeavyShipGlobalItemPopup"; }
        }
        public override IGlobalItemPopup Init(Vector3 followPoint, Vector3 topAnchor, Vector3 bottomAnchor, Dictionary<CanvasButtonType, UnityAction> entries)
        {
            // Without Create there is no instance to read the component from, so this fails at
            // once.
            if (_popupObject == null)
            { 
                throw new Exception("Create popup object first");
            }
            var popup = _popupObject.GetComponent<HeavyShipGlobalItemPopup>();
            popup.Init(followPoint, topAnchor, bottomAnchor);
            popup.Init(_clan, _ownClan, entries);
            return popup;
        }
    }
}
