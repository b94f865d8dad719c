/*
 * Achievement-unlocked tracking event with JSON fields for the achievement name, rank and bucks
 * gained. For DeltaDNA, Reward is sent as rewardAmount, and AddAllParameters adds the rest, given
 * a set that holds "reward".
 */
using System.Collections.Generic;

using System.Security.Cryptography;
using JsonFx.Json;
using Elravan.SharedLogic;
using UnityEngine;

namespace Rambo.Mellano.Events
{
	[TalbenoEventType(MellanoEventType.AchievementUnlocked)]
	public class AchievementUnlockedEvent : TrackEventRequest
	{
		
		[JsonName("achievement_name")]
		public string AchievementId { get; set; }
		
		[JsonName("rank")]
		public int Level { get; set; }
		
		[JsonName("bucks_gained")]
		public int Reward { get; set; }

        public override void AddDDnaParams(DeltaDNA.GameEvent gameEvent, SharedLogic.ISharedLogic logic, Dictionary<string, string> extraParams)
        {
            gameEvent.AddParam("rewardAmount", Reward);
            AddAllParameters(gameEvent, new HashSet<string>() {"reward"});
        }
    }
}
