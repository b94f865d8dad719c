/*
 * Reports opening a map sector: its id, the opening cost and the sector count sent as sector_amt.
 */
using JsonFx.Json;
using Rambo.Mellano;

namespace Rambo.Mellano.Events
{
	[TalbenoEventType(MellanoEventType.SectorOpen)]
	public class SectorOpenEvent : TrackEventRequest
	{
		[JsonName("sector_open_cost")]
		public int SectorOpenCost { get; set; }

		[JsonName("sector_amt")]
		public int SectorAmt { get; set; }

		[JsonName("sector_id")]
		public string SectorId { get; set; }
	}
}
