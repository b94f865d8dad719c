/*
 * Map-item model for a dock beyond the map that adds one capacity row per resource to the info and
 * upgrade detail lists. It also offers clan checks and a jump to the clan carrier.
 */
using System.Collections.Generic;
using Rambo.Utils;
using Rambo.Gui.Data;
using Rambo.SharedLogic;
using Elravan.Common;
using rambo.battle;
using lanvetor.rambo.defData;
using Elravan.Locale;
using Debug = UnityEngine.Debug;

namespace Rambo.Models
{
	public class DockModel : MapItemModel<DockDef, DockLevelDef>
	{
	    public override bool IsBeyondMap
	    {
	        get { return true; }
	    }

        public DockModel( lanvetor.rambo.gameData.MapItem item, DockDef def,
            ISharedLogic sharedLogic, ITickScheduler tickScheduler, ObstaclesController obstaclesController, DataCenter dataCenter)
            : base(item, def, sharedLogic, tickScheduler, obstaclesController, dataCenter)
        {
        }

	    protected override void AddInfoDetailsItems( List<ItemDetailsEntry> list, Dictionary<string, MapObjectStats> affectingHeroStats, MapObjectStats clanStats)
	    {
	        base.AddInfoDetailsItems( list, affectingHeroStats, clanStats);
	        AddDetailsInfo(list, null);
	    }

	    protected override void AddUpgradeDetailsItems( List<ItemDetailsEntry> list, lanvetor.rambo.defData.MapItemLevelDef nextLevelDef)
	    {
	        base.AddUpgradeDetailsItems(list, nextLevelDef);
	        AddDetailsInfo(list, (DockLevelDef)nextLevelDef);
	    }

	    /// <summary>
	    /// With nextLevelDef null, it lists the current capacities. Otherwise it walks the next
	    /// level's keys, shows the current value, and shows any growth as a badge. A key that is
	    /// new at the next level shows a current value of 0; for example, current 500 and next 800
	    /// gives a badge of SplitNumber(300).
	    /// </summary>
	    private void AddDetailsInfo( List<ItemDetailsEntry> infos, DockLevelDef nextLevelDef)
	    {
	        var levelDef = LevelDef.capacity;
	        if (nextLevelDef != null)
	        {
	            levelDef = nextLevelDef.capacity;
	        }
	        var formater = new System.Func<float, string>(f => Formatter.SplitNumber((long) f));
	        foreach (var capacityData in levelDef)
	        {
	            if (!LevelDef.capacity.ContainsKey(capacityData.Key) && nextLevelDef == null)
	            {
	                continue;
	            }
	            var value = !LevelDef.capacity.ContainsKey(capacityData.Key)
	                ? 0
	                : LevelDef.capacity[capacityData.Key];

	            long next = 0;
                InfoDetailsIncreaseData increaseData = null;
	            if (nextLevelDef != null)
	            {
	                var addedResult = capacityData.Value - value;
	                if (addedResult > 0)
	                {
	                    increaseData = (InfoDetailsIncreaseData) formater(addedResult);
	                }
	            }
	            else
	            {
                    // In info mode, a positive perk adds a badge of value times perk, rounded; for
                    // example, value 500 with perk 0.2 gives 100.
                    var perkValue = GetPerkValue(capacityData.Key);
                    if (perkValue > 0)
	                {
	                    next = (long) System.Math.Round(value*perkValue);
	                    increaseData = new SkillIncreaseData(formater(next), next, new List<KeyValuePair<string, float>>(), formater);
	                }
	            }
	            
	            infos.Add(new ItemDetailsEntry(Locale.TryGet("capacity"), capacityData.Key, Formatter.SplitNumber(value),
                    Locale.TryGet("tooltip_boat_capacity"), increaseData));
	        }
	    }

	    private float GetPerkValue(string resource)
	    {
	        return 0;
	    }

		/// <summary>
		/// Returns null for every boost skill, so no skill stats are produced for the dock.
		/// </summary>
		public override MapObjectStats ApplyBoostSkillEffects( rambo.battle.skills.SkillDef skill, int power )
		{
            return null;
		}

        public bool IsInClan()
        {
            return _sharedLogic.Clan != null;
        }

	    /// <summary>
	    /// HasCarrier also needs the clan map, while GoToCarrier checks only clan membership and
	    /// logs an error when there is no clan.
	    /// </summary>
	    public bool HasCarrier()
	    {
            return _sharedLogic.Clan != null && _sharedLogic.Clan.map != null;
	    }

	    public void GoToCarrier()
        {
            if ( IsInClan() )
            {
                GameStateManager.GoToOurCarrier();
            }
            else
            {
                Debug.LogError( "No clan - no carrier :(" );
            }
        }
	}
}
