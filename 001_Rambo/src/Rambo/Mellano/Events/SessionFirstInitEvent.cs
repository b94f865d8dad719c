/*
 * Serializes the session first-init event with JsonFx, parses that JSON back into a dictionary,
 * and writes it out again without any key whose value is null.
 */
using System.Collections.Generic;
using System.Linq;
using JsonFx.Json;
using UnityEngine;

namespace Rambo.Mellano.Events {
    [TalbenoEventTypeAttribute(MellanoEventType.SessionFirstInit)]
    public class SessionFirstInitEvent : TrackEventRequest {
        protected override string GetBody() {
            string json = JsonWriter.Serialize(this);
            Dictionary<string, object> tempArray = JsonReader.Deserialize<Dictionary<string, object>>(json);
            // The matching keys are copied into a list first, because removing entries from the
            // dictionary while enumerating its Keys would throw.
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
