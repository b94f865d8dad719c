/*
 * Session-start tracking event that carries loading time, memory usage, and base-count and
 * base-level statistics, each under its snake_case JsonName. For DeltaDNA it overrides
 * AddDDnaParams and passes everything to the inherited AddAllParameters together with a fixed set
 * of names. It does not use the logic or extraParams arguments.
 */
using System.Collections.Generic;
using JsonFx.Json;
using Elravan.SharedLogic;
using Rambo.SharedLogic;
using UnityEngine;

namespace Rambo.Mellano.Events {
    [TalbenoEventTypeAttribute(MellanoEventType.SessionStart)]
    public class SessionStartEvent : TrackEventRequest, IBaseSessionDataProvider {
        [JsonName("loading_time")] public int LoadingTime { get; set; }
        [JsonName("memory_usage")] public int MemoryUsage { get; set; }
        [JsonName("sector_amt")] public int SectorAmt { get; set; }
        [JsonName("object_occupied_amt")] public int ObjectOccupiedAmt { get; set; }
        [JsonName("npc_base_amt")] public int NpcBaseAmt { get; set; }
        [JsonName("pvp_base_amt")] public int PvpBaseAmt { get; set; }
        /// <summary>
        /// NpcBaseLevel and PvpBaseLevel are floats, unlike the integer minimum and maximum levels
        /// declared beside them.
        /// </summary>
        [JsonName("npc_base_level")] public float NpcBaseLevel { get; set; }
        [JsonName("pvp_base_level")] public float PvpBaseLevel { get; set; }
        [JsonName("npc_min_level")] public int NpcMinLevel { get; set; }
        [JsonName("pvp_min_level")] public int PvpMinLevel { get; set; }
        [JsonName("npc_max_level")] public int NpcMaxLevel { get; set; }
        [JsonName("pvp_max_level")] public int PvpMaxLevel { get; set; }

        public override void AddDDnaParams(DeltaDNA.GameEvent gameEvent, ISharedLogic logic, Dictionary<string, string> extraParams) {
            // The set holds four lowercase names, none of which is a property declared on this
            // class, and it is built anew on every call.
            AddAllParameters(gameEvent, new HashSet<string> { "distinctid", "realbuycount", "appid", "realspent" });
        }
    }
}
