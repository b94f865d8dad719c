/*
 * Records one building upgrade as a tracking event: the building's name and type, its cost in each
 * resource, the upgrade time, and the current and maximum count of such buildings. JsonFx writes
 * each property under the key named in its JsonName attribute.
 */
using JsonFx.Json;

namespace Rambo.Mellano.Events
{
	[TalbenoEventType(MellanoEventType.BuildingUpgrade)]
	public class BuildingUpgradeEvent : TrackEventRequest
	{
		[JsonName("building_name")]
		public string BuildingName { get; set; }

		/// <summary>
		/// MarketType is serialized under the key building_type, not under its property name.
		/// </summary>
		[JsonName("building_type")]
		public string MarketType { get; set; }

		[JsonName("product_amt")]
		public int CostProduct { get; set; }

		[JsonName("bucks_amt")]
		public int CostBucks { get; set; }

		[JsonName("wood_amt")]
		public int CostWood { get; set; }

		[JsonName("iron_amt")]
		public int CostIron { get; set; }

		[JsonName("stone_amt")]
		public int CostStone { get; set; }

		[JsonName("real_amt")]
		public int CostReal { get; set; }

		[JsonName("build_time")]
		public int UpgradeTime { get; set; }

		[JsonName("building_amt")]
		public int CurrentBuildingCount { get; set; }

		[JsonName("building_max_amt")]
		public int MaxBuildingCount { get; set; }

		[JsonName("building_level")]
		public int BuildingLevel { get; set; }
	}
}
