/*
 * Models the clan club map item, which swaps its ticking strategy according to the clan's perk
 * grade research. When a clan exists at construction, the model subscribes to research changes and
 * starts a research strategy for any research already running. While research is running and its
 * grade has a positive research time, a PerkResearchStrategy drives ticking. When research ends,
 * the normal ticking strategy is restored. OnResearchStateChanged is raised after every swap.
 */
using System;
using Elravan.Common;
using Rambo.Gui.Data;
using Rambo.Models.MapItemTickStateStrategies;
using Rambo.SharedLogic;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Models.ClanBase
{
    public class ClanClubModel : MapItemModel<ClanClubDef, ClanClubLevelDef>
    {
        public event Action OnResearchStateChanged;

        public ClanClubModel(MapItem item, ClanClubDef def, ISharedLogic sharedLogic, ITickScheduler tickScheduler, ObstaclesController obstaclesController, DataCenter dataCenter) 
			: base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter)
        {
			// Without a clan, no handler is attached and no research strategy is set up.
			if (_sharedLogic.Clan == null)
				return;
			
            _sharedLogic.Clan.perkGradeResearchChanged += OnPerkGradeResearchChanged;
			InitResearchStrategy(_sharedLogic.Clan.perkGradeResearch);
        }

        public bool IsInResearchState
        {
			get { return _sharedLogic.Clan.perkGradeResearch != null; }
        }

        public override void Dispose()
        {
            base.Dispose();

            if (_sharedLogic.Clan != null)
            {
                _sharedLogic.Clan.perkGradeResearchChanged -= OnPerkGradeResearchChanged;
            }
        }

		private void OnPerkGradeResearchChanged(PerkGradeResearch perkGradeResearch)
        {
        	// Reads the clan's current research rather than the argument to decide which strategy
        	// applies.
        	if (IsInResearchState)
        	{
        		InitResearchStrategy(perkGradeResearch);
        	}
            else 
            {
                // Restores the ordinary ticking strategy once no research is running.
                InitTickingStrategy(false);
            }
        
        	if (OnResearchStateChanged != null)
        	{
        		OnResearchStateChanged();
        	}
        }

		private void InitResearchStrategy(PerkGradeResearch perkGradeResearch)
        {
			if (perkGradeResearch == null) {
				return;
			}
            
            ClanPerkGradeDef clanPerkGradeDef = _sharedLogic.Queries.GetClanPerkGrade(perkGradeResearch.treeId, perkGradeResearch.packId, perkGradeResearch.gradeIndex);
            // A research time of zero or less leaves the current strategy in place.
            if (clanPerkGradeDef.researchTime > 0)
            {	
            	// The old strategy is disposed before being replaced, so only one strategy stays
            	// active.
            	DisposeTickingStateStrategy(ref _tickingStateStrategy);
            	_tickingStateStrategy = new PerkResearchStrategy(this, _sharedLogic, _dataCenter, _tickScheduler, (long) clanPerkGradeDef.researchTime);
            }
        }
	}
}
