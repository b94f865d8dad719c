/*
 * Data classes that JsonFx fills from server player-info JSON, with keys mapped by JsonName.
 * PrivateInfoResult adds the "real" amount to the shared fields.
 */
using System.Collections.Generic;
using JsonFx.Json;

namespace Rambo.Server
{
  public class PlayerInfoResult
  {
    [JsonName("name")]
    public string Name { get; set; }

    [JsonName("rating")]
    public int Rating { get; set; }

    /// <summary>
    /// The JSON key "xp" fills Experience.
    /// </summary>
    [JsonName("xp")]
    public int Experience { get; set; }

    [JsonName("mapId")]
    public string MapId { get; set; }

    [JsonName("links")]
    public Dictionary<string, string> Links { get; set; }

    [JsonName("flagId")]
    public string FlagId { get; set; }

    [JsonName("league")]
    public int League { get; set; }

    [JsonName("clanDonateExp")]
    public int ClanDonateExp { get; set; }
  }


  public class PrivateInfoResult : PlayerInfoResult
  {
    /// <summary>
    /// The JSON key "real" fills this field, which PlayerInfoResult lacks.
    /// </summary>
    [JsonName("real")]
    public int Real { get; set; }

  }
}
