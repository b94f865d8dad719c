/*
 * Prepares and posts a Facebook Open Graph replay story for one battle report. The constructor
 * fixes the report kind from its flags and computes ExplicitData once; the popups send it as their
 * shown event and it is posted again with the story. TryPost opens the share dialog and hands it
 * ShareReplay as its callback. ShareReplay builds the story text for the report kind and posts it
 * with the user's message.
 */
using Rambo.SharedLogic;
using Rambo.Social;
using Rambo.Gui;
using Rambo.Mellano.Events;
using lanvetor.rambo.gameData;
using Elravan.Gui;

namespace Rambo.Gui.Controllers.BattleReports {
    public class BattleReportPosting
    {

        private readonly ISharedLogic _sharedLogic;
		private readonly GuiManager _guiManager;
	    private readonly BattleReport _battleReport;
		private readonly ReplayStoryDataProvider _storyDataProvider;
		private readonly bool _isNpc;
        private readonly bool _isRevenge;
        private readonly bool _isMine;
        public readonly FacebookOpenGraph.ExplicitData ExplicitData;
		
		public BattleReportPosting (ISharedLogic sharedLogic, GuiManager guiManager, BattleReport battleReport, bool isNpc, bool isAttack, bool isRevenge, bool isMine) {
	        _battleReport = battleReport;
	        _guiManager = guiManager;
	        _sharedLogic = sharedLogic;
            _isMine = isMine;
            _isNpc = isNpc;
            _isRevenge = isRevenge;
            _storyDataProvider = new ReplayStoryDataProvider(_sharedLogic, null, _battleReport);

		    // Computed once here; the flags it reads are readonly, so it does not change
		    // afterwards.
		    ExplicitData = CreateExplicitEventData();
        }

        private FacebookOpenGraph.ExplicitData CreateExplicitEventData()
        {
            // Flags are checked in a fixed order, npc, revenge, mine, then player, and the first
            // true one wins; for example, isNpc and isRevenge both true give npc.
            FacebookOpenGraph.ExplicitData.BattleReasonType reason;
            if (_isNpc)
            {
                reason = FacebookOpenGraph.ExplicitData.BattleReasonType.npc;
            }
            else if (_isRevenge)
            {
                reason = FacebookOpenGraph.ExplicitData.BattleReasonType.revenge;
            }
            else if (_isMine)
            {
                reason = FacebookOpenGraph.ExplicitData.BattleReasonType.mine;
            }
            else
            {
                reason = FacebookOpenGraph.ExplicitData.BattleReasonType.player;
            }
            // Reason carries the enum member's name as text.
            return new FacebookOpenGraph.ExplicitData
            {
                UI = FacebookOpenGraph.ExplicitData.UIType.battle_report,
                Reason = reason.ToString()
            };
        }

		public void TryPost()
		{
			// ShareDialog is shown with the current view hidden, and its Init receives ShareReplay
			// as the callback that takes the user's message.
			_guiManager.Show<ShareDialog>(DisplayMode.HideCurrent).Init(ShareReplay);
        }

        private void ShareReplay (string userMessage) {

            // The story generator follows the same npc, revenge, then mine-or-player order as the
            // share reason; isPlayer is set only on the last branch, which covers both mine and
            // player.
            ReplayStoryData replayStoryData;
            bool isPlayer = false;
            if (_isNpc) {
                replayStoryData = _storyDataProvider.GenerateNpcDesc();
            } else if (_isRevenge) {
                replayStoryData = _storyDataProvider.GenerateRevengeDesc();
            } else {
                isPlayer = true;
                replayStoryData = _isMine ? _storyDataProvider.GenerateMineDesc() : _storyDataProvider.GeneratePlayerDesc(false);
            }

            string code;
            // The codes are default_npc_attack for npc, default_defence for mine or player, and
            // default_attack for revenge.
            if (_isNpc) {
                code = "default_npc_attack";
            } else {
                code = isPlayer ? "default_defence" : "default_attack";
            }
            // Posts with the report's battle id, the local player's name and the precomputed
            // ExplicitData.
            FacebookOpenGraph.PostReplayStory(
                replayStoryData.ActionName,
                replayStoryData.ObjectName,
                replayStoryData.Title,
                replayStoryData.Description,
                replayStoryData.Icon,
                code,
                _battleReport.battleId,
                _sharedLogic.Data.self.player.name,
                ExplicitData,
                userMessage
                );
        }
    }
}
