/*
 * Base for clan tracking events that carry the alliance name, access, level and rating
 * requirements, and member count. FillClanData copies these from a clan record and maps open to
 * "open" or "invite".
 */
using System.Security.Cryptography;
using JsonFx.Json;

namespace Rambo.Mellano.Events
{
	public class BaseClanEvent : TrackEventRequest
	{
		public BaseClanEvent()
		{
		}
		
		[JsonName("alliance_name")]
		public string Name { get; set; }
		
		[JsonName("access")]
		public string Access { get; set; }

		[JsonName("req_level")]
		public int MinLevel { get; set; }
		
		[JsonName("req_rating")]
		public int MinRating { get; set; }
		
		[JsonName("members_amt")]
		public int MemberCount { get; set;}

	    public virtual void FillClanData(lanvetor.rambo.clanData.ClanDataBase clan)
	    {
	        Name = clan.name;
	        Access = clan.open ? "open" : "invite";
	        MemberCount = clan.members.Count;
	        // The reported level is one above the stored minLevel, so a stored 0 is sent as
	        // req_level 1.
	        MinLevel = clan.minLevel + 1;
	        MinRating = clan.minRating;
	    }
	}
}
