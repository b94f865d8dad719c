/*
 * Level-up tracking event that DeltaDNA receives as levelUp, with the new level added as the
 * string levelUpName. When game data is loaded, each level-up also sends one hero-status event for
 * every hero the player owns, through DeltaDnaStats.
 */
using System.Collections.Generic;
using Rambo.SharedLogic;
using Elravan.Common;
using JsonFx.Json;
using UnityEngine;
using Assets.Scripts.Rambo.Mellano.Events;

namespace Rambo.Mellano.Events
{
    [TalbenoEventTypeAttribute(MellanoEventType.UserLevelup)]
    public class UserLevelupEvent : TrackEventRequest
    {
        [JsonName("new_level")] public int Level { get; set; }

        public override string DDnaEventName() {
            return "levelUp";
        }

        public override void AddDDnaParams(DeltaDNA.GameEvent gameEvent, ISharedLogic logic, Dictionary<string, string> extraParams) {
            AddAllParameters(gameEvent, new HashSet<string> { "level" });
            gameEvent.AddParam("levelUpName", Level.ToString());
            if (logic.Data != null) {
                // HeroRank is filled from the hero's fusionCounter. Each hero event is sent at
                // once inside the loop, with a null second argument.
                foreach (var hero in logic.Data.self.heroes) {
                    var evt = MellanoStats.CreateEvent<HeroStatusEvent>(false);
                    evt.HeroId = hero.Value.defId;
                    evt.HeroLevel = hero.Value.level;
                    evt.HeroRank = hero.Value.fusionCounter;
                    DeltaDnaStats.SendMellanoEvent(evt, null);
                }
            }
        }
    }
}
