/*
 * The update_profile payload, whose body marks each profile field as a set operation. GetBody
 * serializes the object, drops null values, and replaces the value of each marked property with
 * {"op":"SET","value":…}. DistinctId carries no marker, so it stays a plain value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JsonFx.Json;

namespace Rambo.Mellano
{
  [MellanoRequestClass("update_profile")]
  public class UpdateProfileRequest : BaseMellanoRequest
  {
    /// <summary>
    /// Marker for properties whose JSON value is wrapped in a SET operation.
    /// </summary>
    private class UpdateProfileSetAttribute : Attribute
    {
    }

    [JsonName("distinct_id")]
    public string DistinctId { get; set; }

    [UpdateProfileSet]
    [JsonName("app_user_id")]
    public string AppUserId { get; set; }

    [UpdateProfileSet]
    [JsonName("fb_scoped_id")]
    public string FbScopedId { get; set; }

    [UpdateProfileSet]
    [JsonName("gc_id")]
    public string GcId { get; set; }

    [UpdateProfileSet]
    [JsonName("gp_id")]
    public string GpId { get; set; }

    [UpdateProfileSet]
    [JsonName("push_token")]
    public string PushToken { get; set; }

    [UpdateProfileSet]
    [JsonName("language")]
    public string Language { get; set; }

    [UpdateProfileSet]
    [JsonName("country")]
    public string Сountry { get; set; }

    [UpdateProfileSet]
    [JsonName("timezone")]
    public string TimeZone { get; set; }

    /// <summary>
    /// Bool and long fields are never null, so they are always wrapped; false becomes
    /// {"op":"SET","value":false}.
    /// </summary>
    [UpdateProfileSet]
    [JsonName("if_tester")]
    public bool IfTester { get; set; }

    [UpdateProfileSet]
    [JsonName("device_platform")]
    public string DevicePlatform { get; set; }

    [UpdateProfileSet]
    [JsonName("social")]
    public string Social { get; set; }

    [UpdateProfileSet]
    [JsonName("reg_date")]
    public long RegDate { get; set; }

    [UpdateProfileSet]
    [JsonName("device_id")]
    public string DeviceId { get; set; }

    [UpdateProfileSet]
    [JsonName("os_version")]
    public string OsVersion { get; set; }

    [UpdateProfileSet]
    [JsonName("app_version")]
    public string AppVersion { get; set; }

    /// <summary>
    /// Example: AppUserId "u1" and FbScopedId null give app_user_id as {"op":"SET","value":"u1"}
    /// and no fb_scoped_id key.
    /// </summary>
    protected override string GetBody()
    {
      string o = JsonWriter.Serialize(this);
      var tempArray = JsonReader.Deserialize<Dictionary<string, Object>>(o);
      var keysToRemove = tempArray.Keys.Where(s => tempArray[s] == null).ToList();
      foreach (var key in keysToRemove) {
        tempArray.Remove(key);
      }
      var setKeys = new List<string>();
      foreach (var property in GetType().GetProperties()) {
        // Keys are taken from JsonName so they match the serialized dictionary keys.
        var jsonName = JsonNameAttribute.GetJsonName(property);
        if (jsonName != null && Attribute.IsDefined(property, typeof(UpdateProfileSetAttribute))) setKeys.Add(jsonName);
      }
      foreach (var key in setKeys) {
        // Keys dropped earlier as null are not put back.
        if (!tempArray.ContainsKey(key)) continue;
        tempArray[key] = new Dictionary<string, object> {
          {"op", "SET"}, 
          {"value", tempArray[key]}
        };
      }
      return JsonWriter.Serialize(tempArray);
    }
  }
}
