/*
 * Request sent under the name get_distinct_id, carrying up to four account identifiers. GetBody
 * serializes the object, parses it into a dictionary, removes keys with null values and serializes
 * it again, so ids that were never set are left out.
 */
using System.Collections.Generic;
using JsonFx.Json;
using Elravan.Auth;
using System.Linq;
using UnityEngine;

namespace Rambo.Mellano
{
    [MellanoRequestClassAttribute("get_distinct_id")]
    public class GetDistinctRequest:BaseMellanoRequest
    {
        [JsonName("app_user_id")]
        public string AppUserId { get; set; }
        [JsonName("fb_scoped_id")]
        public string FbScopedId { get; set; }
        [JsonName("gc_id")]
        public string GcId { get; set; }
        [JsonName("gp_id")]
        public string GpId { get; set; }

        protected override string GetBody() {
            string json = JsonWriter.Serialize(this);
            Dictionary<string, object> tempArray = JsonReader.Deserialize<Dictionary<string, object>>(json);
            // If only AppUserId and GpId are set, the body holds just app_user_id and gp_id.
            // Copying the keys to a list first avoids changing the dictionary while iterating over
            // it.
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
