/*
 * Light ship variant of the popup initializer, built either for a clan member with an enemy flag
 * or for a plain title. Init requires the instance from Create, sets its follow point and anchors,
 * then picks the member or the title overload of LightShipGlobalItemPopup.Init by whether member
 * info was supplied.
 */
using System.Collections.Generic;
using Rambo.Gui.Controllers.Elements;
using Rambo.Models;
using static Rambo.Models.ClanInfoManager;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using UnityEngine;
using Rambo.Views;
using Rambo.Views.Behaviours;
using UnityEngine.Events;
using System;

namespace Rambo.GlobalMap
{
    public class LightShipPopupInitializer : ClanGlobalMapPopupInitializerBase
    {
        /// <summary>
        /// Set only by the member constructor; the title constructor leaves it null, which selects
        /// the title branch in Init.
        /// </summary>
        private readonly ClanMemberInfo _memberInfo;
        private readonly bool _isEnemy;
        private readonly string _title;

        public LightShipPopupInitializer(ClanDef clanDef, Vector2 canvasSize, ClanMemberInfo memberInfo, bool isEnemy) : base(clanDef, canvasSize)
        {
            _memberInfo = memberInfo;
            _isEnemy = isEnemy;
        }

        public LightShipPopupInitializer(ClanDef clanDef, Vector2 canvasSize, string title) : base(clanDef, canvasSize)
        {
            _title = title;
        }

        protected override string PrefabId
        {
            get { return "Gui/ClanWar/LightShipGlobalItemPopup"; }
        }

        public override IGlobalItemPopup Init(Vector3 followPoint, Vector3 topAnchor, Vector3 bottomAnchor, Dictionary<CanvasButtonType, UnityAction> entries)
        {
            if (_popupObject == null)
            {
                throw new Exception("Create popup object first");
            }
            var popup = _popupObject.GetComponent<LightShipGlobalItemPopup>();
            popup.Init(followPoint, topAnchor, bottomAnchor);
            // A member constructor given null member info also lands in the title branch, with
            // _title still null.
            if (_memberInfo != null)
            {
                popup.Init(_memberInfo, _isEnemy, _clanDef, entries);
            }
            else
            {
                popup.Init(_title, _clanDef, entries);
            }
            return popup;
        }
    }
}
