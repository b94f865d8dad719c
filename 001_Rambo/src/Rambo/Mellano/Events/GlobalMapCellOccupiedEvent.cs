/*
 * Reports occupying a global map cell. It has the same fields as the cell-lost event plus the
 * object's defence value, which is sent as object_defence_value.
 */
using JsonFx.Json;

namespace Rambo.Mellano.Events
{
	[TalbenoEventType(MellanoEventType.GlobalMapCellOccupied)]
	public class GlobalMapCellOccupiedEvent : TrackEventRequest
	{
		[JsonName("object_level")]
		public int ObjectLevel { get; set; }

		[JsonName("resource_name")]
		public string ResourceName { get; set; }

		[JsonName("resource_per_hour")]
		public int ResourcePerHour { get; set; }

		[JsonName("object_type")]
		public string ObjectType { get; set; }

		[JsonName("loss_num")]
		public int LossNum { get; set; }

		[JsonName("object_defence_value")]
		public int DefenseValue { get; set; }
	}
}
