/*
 * Fills the detail popup that announces a clan war. It shows the aggressor clan's logo, name,
 * level, member count and rating. It also offers a scout action that opens that clan's info
 * dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Elravan.Gui;
using Rambo.Clans;
using Rambo.Gui.Controllers.Clans;

namespace Rambo.Gui.Controllers.BattleReports
{
    public sealed class BattleReportClanWarBegin : BattleReportInfoBase
    {
        [SerializeField]
        GameObject _arrowLeft;

        [SerializeField]
        GameObject _arrowDown;

        [SerializeField]
        Text _clanName;

        [SerializeField]
        ClanLogoRenderer _clanLogo;

        [SerializeField]
        List<Stat> _stats;

        public override void Init(GuiManager guiManager, lanvetor.rambo.gameData.BattleReport battleReport, Rambo.SharedLogic.ISharedLogic sharedLogic, DataCenter dataCenter, Views.Behaviours.TouchOutsideHandler touchOutsideHandler, BattleReportCell.CreateInfoMode mode)
        {
            base.Init(guiManager, battleReport, sharedLogic, dataCenter, touchOutsideHandler, mode);

            // Down arrow above a map item, left arrow beside the row.
            if (_mode == BattleReportCell.CreateInfoMode.PointAtMapItem)
            {
                _arrowDown.SetActive(true);
            }
            else
            {
                _arrowLeft.SetActive(true);
            }

            // A missing logo id is drawn as logo 0, using the clan definitions.
            _clanLogo.Init(new ClanLogo(_battleReport.aggressorLogo ?? 0), _sharedLogic.Defs.clan);
            _clanName.text = _battleReport.aggressorName;

            _stats[0].text.text = Elravan.Locale.Locale.TryGet("stat_level");
            // The clan manager derives the level from the aggressor's experience, and it is shown
            // one higher. Missing experience or member count counts as 0. The stats list needs
            // three entries.
            _stats[0].value.text = (_dataCenter.ClanManager.GetLevel(_battleReport.aggressorExp ?? 0) + 1).ToString();

            _stats[1].text.text = Elravan.Locale.Locale.TryGet("stat_members_count");
            _stats[1].value.text = (_battleReport.aggressorMembersCount ?? 0).ToString();

            _stats[2].text.text = Elravan.Locale.Locale.TryGet("stat_rating");
            _stats[2].value.text = _battleReport.aggressorRating.ToString();
        }

        protected override void InitBattleReportPosting(out bool isNpc, out bool isAttack, out bool isRevenge, out bool isMine)
        {
            // A war start sets every posting flag to false.
            isNpc = isAttack = isRevenge = isMine = false;
        }

        /// <summary>
        /// Closes the carrier screen's info panels if that screen exists, then requests the
        /// aggressor's clan info. The dialog opens in focus mode only when that callback arrives.
        /// </summary>
        public void OnScout()
        {
            _guiManager.TryGet<ScreenCarrierMain>(screen =>
            {
                screen.CloseInfoPanels();
            });

            _dataCenter.ClanManager.GetClanInfo(_battleReport.aggressorClanId, false, info =>
            {
                _guiManager.Show<ClanInfoDialog>(DisplayMode.Focus, true).Init(info.clanData);
            });
        }

        /// <summary>
        /// Inspector row: label and value.
        /// </summary>
        [System.Serializable]
        public class Stat
        {
            public Text text;
            public Text value;
        }
    }
}
