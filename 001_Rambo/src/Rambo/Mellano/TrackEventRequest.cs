/*
 * The track_event payload, whose shared fields are serialized under the snake_case keys given by
 * JsonName. The same object also becomes a DeltaDNA GameEvent. Its event name comes from the
 * class's TalbenoEventTypeAttribute. Its parameters come from reflection over public properties,
 * minus an ignore set. Subclasses hook in by overriding FillData, DDnaEventName and AddDDnaParams.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using DeltaDNA;
using JsonFx.Json;
using Elravan.Native.DeviceInfo;
using Rambo.SharedLogic;


namespace Rambo.Mellano
{
  [MellanoRequestClass("track_event")]
  public class TrackEventRequest : BaseMellanoRequest
  {
    /// <summary>
    /// Entries are matched against lower-cased C# property names, not JSON keys; for example,
    /// ConnetctionType becomes "connetctiontype". Repeated entries are harmless in a HashSet.
    /// Properties not listed, such as UserRating or HqLevel, are passed to DeltaDNA.
    /// </summary>
    protected static HashSet<string> DDNA_IGNORE_PARAMS = new HashSet<string>
    {
      "distinctid",
      "platform",
      "social",
      "eventid",
      "loggedat",
      "clienttimestamp",
      "timezone",
      "appuserid",
      "socialid",
      "clientversion",
      "connetctiontype",
      "iftester",
      "country",
      "contentversion",
      "goldamtmax",
      "oilamtmax",
      "woodamtmax",
      "ironamtmax",
      "platformosversion",
      "referrertype",
      "contentversion",
      "goldamtmax",
      "oilamtmax",
      "woodamtmax",
      "ironamtmax",
      "platformosversion",
      "referrertype",
      "referrercampaign",
      "referrersource",
      "sessionnum",
      "screenheight",
      "screenwidth",
      "regdate",
      "realbuycount",
      "devicemodel",
      "platfromid",
      "realspent",
      "requestid",
      "appid",
      "debug",
      "platformid",
      "serverversion",
      "abcode",
      "abgroup"
    };


    [JsonName("distinct_id")]
    public string DistinctId { get; set; }

    [JsonName("platform")]
    public string Platform { get; set; }

    [JsonName("social")]
    public string Social { get; set; }

    /// <summary>
    /// MellanoStats.SendEvent uses this id to recognise tutorial events.
    /// </summary>
    [JsonName("event_id")]
    public int EventId { get; set; }

    [JsonName("logged_at")]
    public long LoggedAt { get; set; }

    [JsonName("client_timestamp")]
    public long ClientTimestamp { get; set; }

    [JsonName("timezone")]
    public string Timezone { get; set; }

    [JsonName("app_user_id")]
    public string AppUserId { get; set; }

    [JsonName("social_id")]
    public string SocialId { get; set; }

    [JsonName("client_version")]
    public string ClientVersion { get; set; }

    [JsonName("connetction_type")]
    public string ConnetctionType { get; set; }

    [JsonName("if_tester")]
    public bool IfTester { get; set; }

    [JsonName("user_rating")]
    public int UserRating { get; set; }

    [JsonName("user_level")]
    public int UserLevel { get; set; }

    [JsonName("country")]
    public string Country { get; set; }

    [JsonName("content_version")]
    public string ContentVersion { get; set; }

    [JsonName("reals")]
    public int RealsAmt { get; set; }

    [JsonName("product")]
    public int ProductAmt { get; set; }

    [JsonName("product_max")]
    public int ProductAmtMax { get; set; }

    [JsonName("bucks")]
    public int BucksAmt { get; set; }

    [JsonName("bucks_max")]
    public int BucksAmtMax { get; set; }

    [JsonName("stone")]
    public int StoneAmt { get; set; }

    [JsonName("stone_max")]
    public int StoneAmtMax { get; set; }

    [JsonName("wood")]
    public int WoodAmt { get; set; }

    [JsonName("wood_max")]
    public int WoodAmtMax { get; set; }

    [JsonName("iron")]
    public int IronAmt { get; set; }

    [JsonName("iron_max")]
    public int IronAmtMax { get; set; }

    [JsonName("platform_os_version")]
    public string PlatformOsVersion { get; set; }

    [JsonName("referrer_type")]
    public string ReferrerType { get; set; }

    [JsonName("referrer_campaign")]
    public string ReferrerCampaign { get; set; }

    [JsonName("referrer_source")]
    public string ReferrerSource { get; set; }

    [JsonName("session_num")]
    public long SessionNum { get; set; }

    [JsonName("screen_height")]
    public int ScreenHeight { get; set; }

    [JsonName("screen_width")]
    public int ScreenWidth { get; set; }

    [JsonName("reg_date")]
    public long RegDate { get; set; }

    [JsonName("real_buy_count")]
    public int RealBuyCount { get; set; }

    [JsonName("device_model")]
    public string DeviceModel { get; set; }

    [JsonName("platform_id")]
    public string PlatformId { get; set; }

    [JsonName("real_spent")]
    public int RealSpent { get; set; }

    [JsonName("server_version")]
    public string ServerVersion { get; set; }

    [JsonName("hq_level")]
    public int HqLevel { get; set; }

    [JsonName("user_league")]
    public string League { get; set; }

    [JsonName("ab_code")]
    public string AbCode { get; set; }

    [JsonName("ab_group")]
    public string AbGroup { get; set; }

    [JsonName("alliance_id")]
    public string ClanId { get; set; }

    [JsonName("alliance_role")]
    public string ClanRole { get; set; }

    [JsonName("alliance_level")]
    public int ClanLevel { get; set; }

    /// <summary>
    /// Empty in the base; subclasses fill their own fields here.
    /// </summary>
    public virtual void FillData(IDeviceInfoProvider deviceInfo)
    {
    }

    /// <summary>
    /// The enum value is turned into a string and its first letter lowered; for example, a member
    /// named LevelUp gives "levelUp".
    /// </summary>
    public virtual string DDnaEventName()
    {
      var eventType = TalbenoEventTypeAttribute.GetEventId(GetType());
      return ToLowerFirstLetter(eventType + "");
    }

    public virtual void AddDDnaParams(GameEvent gameEvent, ISharedLogic logic, Dictionary<string, string> extraParams)
    {
      AddAllParameters(gameEvent);
    }

    /// <summary>
    /// GetProperties includes inherited public properties, so subclass fields are sent too. Value
    /// types are never null, so zero ints and false bools are sent; only null strings are skipped.
    /// A name such as UserRating becomes the parameter "userRating".
    /// </summary>
    protected void AddAllParameters(GameEvent gameEvent, HashSet<string> additionIgnore = null)
    {
      var propertiesArray = GetType().GetProperties();
      foreach (var t in propertiesArray) {
        if(DDNA_IGNORE_PARAMS.Contains(t.Name.ToLower())) continue;
        if(additionIgnore != null && additionIgnore.Contains(t.Name.ToLower())) continue;
        var value = t.GetValue(this, null);
        if (value != null) {
          gameEvent.AddParam(ToLowerFirstLetter(t.Name), t.GetValue(this, null));
        }
      }
    }

    /// <summary>
    /// The whole string is lowered, but only its first character is kept from that; an empty string
    /// throws on index 0.
    /// </summary>
    protected static string ToLowerFirstLetter(string text) 
    {
      return text.ToLower()[0] + text.Substring(1);
    }
  }
}
