/*
 * Clan member's ship on the global map. Init stores the member before the shared ClanShip.Init,
 * which reads it through GetPopupInitializer, then fills the level bubble and an info bubble with
 * name, order and a boat count. Its single button previews that member's map, or returns home when
 * the member is the local player.
 */
using System.Collections.Generic;
using Rambo.Common;
using Rambo.GlobalMap;
using Rambo.Gui.Canvases;
using Rambo.Gui.Controllers.Elements;
using static Rambo.Models.ClanInfoManager;
using lanvetor.rambo.defData;
using UnityEngine.Events;
using Rambo.Views.Behaviours;

namespace Rambo.Views.ClanGlobalMap
{
    public class ClanLightShip : ClanShip
    {
        private ClanMemberInfo _memberInfo;
        private bool isSelf;
        public void Init(DataCenter dataCenter, Gui.GuiManager guiManager, bool isEnemy, ClanMemberInfo memberInfo)
        {
            _memberInfo = memberInfo;
            Init(dataCenter.Defs.clan, isEnemy);

            isSelf = _memberInfo.userId == dataCenter.PlayerModel.PlayerId;

            var bubble = _menuManager.CreateBubble();
            bubble.InitLightShip(GetEventTriggerEntries(), _isEnemy, dataCenter.PlayerModel.GetLevelFromExp(memberInfo.playerInfo.Experience));

            // Own members show attacks left for the own clan's current war stage; enemy members
            // show wins, or 0 when none are recorded.
            int boatsCount = !_isEnemy ? memberInfo.warMember.attacksLeft[dataCenter.ClanManager.OwnClan.war.stage] : memberInfo.warMember.winsCount.GetValueOrDefault();

            _menuManager.CreateInfoBubble( _memberInfo.playerInfo.Name, _memberInfo.warMember.orderId, boatsCount, _isEnemy);
        }

        protected override ClanGlobalMapPopupInitializerBase GetPopupInitializer(ClanDef clanDef)
        {
            return new LightShipPopupInitializer(clanDef, DynamicCanvas.Instance.CanvasRect.size, _memberInfo, _isEnemy);
        }

        protected override Dictionary<CanvasButtonType, UnityAction> GetMenuButtons()
        {
            var dictionary = new Dictionary<CanvasButtonType, UnityAction>();
            dictionary.Add(CanvasButtonType.PreviewBase, PreviewMember);
            return dictionary;
        }

        private void PreviewMember()
        {
            // isSelf is fixed at Init from the player id and is not rechecked on click.
            if (isSelf)
            {
                GameStateManager.ReturnHome();
            }else
            {
                GameStateManager.MapClanPreview(_memberInfo.userId, _memberInfo.playerInfo.MapId);
            }
        }
    }
}
