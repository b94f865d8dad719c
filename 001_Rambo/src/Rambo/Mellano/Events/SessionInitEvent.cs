/*
 * Builds the session-init event body in three passes: JsonFx serializes the object, the result is
 * parsed into a dictionary, and null-valued entries are dropped before it is serialized again.
 */
using System.Collections.Generic;
using System.Linq;
using JsonFx.Json;
using UnityEngine;

namespace Rambo.Mellano.Events {
    [TalbenoEventTypeAttribute(MellanoEventType.SessionInit)]
    public class SessionInitEvent : TrackEventRequest {
        protected override string GetBody() {
            string json = JsonWriter.Serialize(this);
            Dictionary<string, object> tempArray = JsonReader.Deserialize<Dictionary<string, object>>(json);
            // ToList collects the matches up front, so the Remove calls below do not change the
            // dictionary while it is being enumerated.
            List<string> nullKeys = tempArray.Keys.Where(delegate(string s) {
                return tempArray[s] == null;
            }).ToList();
            nullKeys.ForEach(delegate(string s) {
                tempArray.Remove(s);
            });
            return JsonWriter.Serialize(tempArray);
        }
    }
}
