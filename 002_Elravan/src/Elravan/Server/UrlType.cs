/*
 * Identifies server endpoints; requests pass a value to their base constructor, and
 * IHttpRequestHelper.GetUrl turns one into a URL string.
 */
namespace Elravan.Server
{
	public enum UrlType
	{
		Batch,
		Cdn,
		Init,
		Register,

        CreateLink,
        CheckLink,
        GetLinks,
        PlayerInfo,
        PrivateInfo,
        Rating,

        Manifest,
        AssetsManifest,

        Status,

        SwitchRoom,
        Update,
        Payment,
        LinkUsers,
        GetReplay,
        Definitions,
        Locale,

        TournamentRating,

        GetClans,
        GetClansTop,
        ClanInfo,
        /// <summary>
        /// ServerCommandRequest posts to this endpoint.
        /// </summary>
        ServerCommand,

        // The names 001 uses for the status, locale, definitions and clan endpoints.
        AppState,
        Locales,
        JsonDefs,
        getClans,
        clanInfo,
        clanTop,
	}
}
