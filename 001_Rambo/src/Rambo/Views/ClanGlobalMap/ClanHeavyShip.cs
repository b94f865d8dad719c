/*
 * Enemy or own clan carrier on the global map. Init stores the clan data before calling the shared
 * ClanShip.Init, because that call reads it through GetPopupInitializer and GetMenuButtons; it
 * then fills the bubble and a health bar. Enemy carriers get the heavy popup with both clans, own
 * ones a light popup titled with the localized carrier string, and the one button opens the
 * carrier view.
 */
using System.Collections.Generic;
using Rambo.Common;
using Rambo.GlobalMap;
using Rambo.Gui.Canvases;
using Rambo.Gui.Controllers.Elements;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine.Events;
using UnityEngine;
using Rambo.Views.Behaviours;
using Elravan.Locale;

namespace Rambo.Views.ClanGlobalMap
{
    public class ClanHeavyShip : ClanShip
    {
        private ClanDataBase _clanData;
        private ClanDataBase _ownClan;

        public void Init(DataCenter dataCenter, Gui.GuiManager guiManager, bool isEnemy, ClanDataBase clanData)
        {
            _clanData = clanData;
            _ownClan = dataCenter.ClanManager.OwnClan;
            Init(dataCenter.Defs.clan, isEnemy);

            var bubble = _menuManager.CreateBubble();
            // _isEnemy is set by the base Init just above.
            bubble.InitHeavyShip(GetEventTriggerEntries(), _clanData, dataCenter.Defs.clan, _isEnemy,
                                 dataCenter.ClanManager.GetLevel(_clanData.exp));

            // Full bar by default; zero when the clan's war data marks its carrier destroyed.
            float progressValue = 1f;


            if (_clanData.war.ownCarrierDestroyed)
            {
                progressValue = 0;
            }else if(_clanData.map.items[(int) MapPosition.ClanShip].damageState != null)
            {
                // Dividing by 10000 maps startPercent to the bar value, e.g. 7500 gives 0.75.
                progressValue = (float) _clanData.map.items[(int) MapPosition.ClanShip].damageState.startPercent /
                                10000f;
            }
            _menuManager.AddProgressBar(progressValue); 
        }

        protected override ClanGlobalMapPopupInitializerBase GetPopupInitializer(ClanDef clanDef)
        {
            return _isEnemy
                       ? (ClanGlobalMapPopupInitializerBase)
                         new HeavyShipPopupInitializer(clanDef, DynamicCanvas.Instance.CanvasRect.size, _clanData,
                                                       _ownClan)
                       : new LightShipPopupInitializer(clanDef, DynamicCanvas.Instance.CanvasRect.size, Locale.TryGet("carrier"));
        }

        protected override Dictionary<CanvasButtonType, UnityAction> GetMenuButtons()
        {
            var dictionary = new Dictionary<CanvasButtonType, UnityAction>();
            dictionary.Add(CanvasButtonType.PreviewBase, GotoCarrier);
            return dictionary;
        }

        private void GotoCarrier()
        {
            GameStateManager.GoToCarrier(_clanData);
        }
    }
}
