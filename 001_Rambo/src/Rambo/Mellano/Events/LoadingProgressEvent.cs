/*
 * Reports a loading stage, its loading time and whether this is the first load. The JSON body is
 * trimmed of null fields, and the same three values are mapped into DeltaDNA params.
 */
using System.Collections.Generic;
using System.Linq;
using DeltaDNA;
using JsonFx.Json;
using Rambo.SharedLogic;

namespace Rambo.Mellano.Events
{
	[TalbenoEventType(MellanoEventType.LoadingProgress)]
	public class LoadingProgressEvent : TrackEventRequest
	{
		[JsonName("stage")]
		public string Stage { get; set; }

		[JsonName("loading_time")]
		public int LoadingTime { get; set; }

		[JsonName("if_first_loading")]
		public bool IfFirstLoading { get; set; }

		protected override string GetBody()
		{
			string json = JsonWriter.Serialize(this);
			var tempArray = JsonFx.Json.JsonReader.Deserialize<Dictionary<string, object>>(json);
			// Keys are copied with ToList before removal, because removing entries while
			// enumerating Keys would throw. For example, a null Stage drops the stage key from the
			// body.
			var removeKeys = tempArray.Keys.Where(s => tempArray[s] == null).ToList();
			removeKeys.ForEach(s => tempArray.Remove(s));
			return JsonWriter.Serialize(tempArray);
		}

		public override void AddDDnaParams(GameEvent gameEvent, ISharedLogic logic,
			System.Collections.Generic.Dictionary<string, string> extraParams)
		{
			gameEvent.AddParam("stage", Stage);
			gameEvent.AddParam("loadingTime", LoadingTime);
			gameEvent.AddParam("ifFirstLoading", IfFirstLoading);
		}
	}
}
