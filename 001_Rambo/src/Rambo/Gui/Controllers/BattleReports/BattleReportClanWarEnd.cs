/*
 * Fills the detail popup for a finished clan war. It compares the two sides' war points, attacks
 * used, carrier damage and win rate, and it lists the resources gained. Awake maps resource keys
 * to their text fields, and Init walks that map to show each amount. The share button appears only
 * when side 1 scored more war points, and its handler posts through the base class's TryPost.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Rambo.Battle.Initialization;
using Rambo.Common;
using Rambo.Gui;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Data;
using Rambo.Server;
using Rambo.SharedLogic;
using Rambo.Utils;
using Elravan.Server;
using lanvetor;

namespace Rambo.Gui.Controllers.BattleReports
{
    public sealed class BattleReportClanWarEnd : BattleReportInfoBase
    {
        [SerializeField]
        Text _score1;

        [SerializeField]
        Text _score2;

        [SerializeField]
        Text _valueWood;

        [SerializeField]
        Text _valueProduct;

        [SerializeField]
        Text _valueBucks;

        [SerializeField]
        Text _valueStone;

        [SerializeField]
        Text _valueIron;

        [SerializeField]
        GameObject _gotoButton;

        [SerializeField]
        FacebookButton _shareButton;

        [SerializeField]
        GameObject _arrowLeft;

        [SerializeField]
        GameObject _arrowDown;

        [SerializeField]
        List<Stat> _stats;

        /// <summary>
        /// Built in Awake so that it exists when Init iterates it. Only these five keys are shown,
        /// and other keys in the report are ignored.
        /// </summary>
        Dictionary<string, Text> _resources;

        BlockingOverlay _blockingOverlay;
        
        void Awake()
        {
            _resources = new Dictionary<string, Text>();
            _resources["product"] = _valueProduct;
            _resources["bucks"] = _valueBucks;
            _resources["wood"] = _valueWood;
            _resources["stone"] = _valueStone;
            _resources["iron"] = _valueIron;
        }

        protected override void OnDestroy()
        {
            _shareButton.Dispose();
            base.OnDestroy();
        }

        public override void Init(GuiManager guiManager, lanvetor.rambo.gameData.BattleReport battleReport, ISharedLogic sharedLogic, DataCenter dataCenter, Views.Behaviours.TouchOutsideHandler touchOutsideHandler, BattleReportCell.CreateInfoMode mode)
        {
            base.Init(guiManager, battleReport, sharedLogic, dataCenter, touchOutsideHandler, mode);

            // Items 1 and 2 of each pair below are the two sides, in the report's order.
            _score1.text = Formatter.SplitNumber(_battleReport.clanWarInfo1.warPoint);
            _score2.text = Formatter.SplitNumber(_battleReport.clanWarInfo2.warPoint);

            _stats[0].text.text = Elravan.Locale.Locale.TryGet("stat_attacks_count");
            _stats[0].value1.text = _battleReport.clanWarInfo1.attackUsed.ToString();
            _stats[0].value2.text = _battleReport.clanWarInfo2.attackUsed.ToString();

            _stats[1].text.text = Elravan.Locale.Locale.TryGet("stat_damage_carrier");
            // Shown as 100 minus a hundredth of carrierDamage: 2500 gives 100 - 25 = 75, displayed
            // as "75 %".
            _stats[1].value1.text = Formatter.SplitNumber(100 - _battleReport.clanWarInfo1.carrierDamage/100) + " %";
            _stats[1].value2.text = Formatter.SplitNumber(100 - _battleReport.clanWarInfo2.carrierDamage/100) + " %";

            _stats[2].text.text = Elravan.Locale.Locale.TryGet("stat_win_count");
            _stats[2].value1.text = _battleReport.clanWarInfo1.winRate.ToString();
            _stats[2].value2.text = _battleReport.clanWarInfo2.winRate.ToString();

            // The comparison is strict, so a tie hides the button. When shown, the button is wired
            // to TryPost and the shown event is sent.
            if (_battleReport.clanWarInfo1.warPoint > _battleReport.clanWarInfo2.warPoint)
            {
                _shareButton.gameObject.SetActive(true);
                _shareButton.InitShare(sharedLogic, new Social.SocialButtonClickHandlers.FacebookShareHandler(TryPost, null));
                SendExplicitShownEvent();
            }
            else
            {
                _shareButton.gameObject.SetActive(false);
            }
            
            // Every listed resource is written. It defaults to 0 when the report has no resource
            // map or lacks the key.
            foreach (var item in _resources)
            {
                int value = 0;
                if (_battleReport.achieveResources != null && _battleReport.achieveResources.ContainsKey(item.Key))
                {
                    value = _battleReport.achieveResources[item.Key];
                }

                item.Value.text = Formatter.ClipThousands(value);
            }

            // Down arrow above a map item, left arrow beside the row.
            if (_mode == BattleReportCell.CreateInfoMode.PointAtMapItem)
            {
                _arrowDown.SetActive(true);
            }
            else
            {
                _arrowLeft.SetActive(true);
            }
        }

        /// <summary>
        /// Every flag is false except isMine, which is true when the target map is not the player's
        /// primary map.
        /// </summary>
        protected override void InitBattleReportPosting(out bool isNpc, out bool isAttack, out bool isRevenge, out bool isMine)
        {
            isNpc = false;
            isAttack = false;
            isRevenge = false;
            isMine = _battleReport.targetMapId != _sharedLogic.Data.self.primaryMap;
        }

        public void OnGoto()
        {
            GameStateManager.ReturnHome();
        }

        /// <summary>
        /// Inspector row: a label between the two sides' values.
        /// </summary>
        [System.Serializable]
        public class Stat
        {
            public Text value1;
            public Text text;          
            public Text value2;
        }
    }
}
