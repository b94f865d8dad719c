namespace Elravan.Social
{
	/// <summary>
	/// The social services the client signs in to. The callers name some of them in several
	/// ways; each name is kept, standing for the same service.
	/// </summary>
	public enum SocialPlatform
	{
		None,
		Undefined = None,

		Facebook,
		FACEBOOK = Facebook,
		FB = Facebook,

		GoogleServices,
		Google = GoogleServices,
		GooglePlay = GoogleServices,
		GooglePlayServices = GoogleServices,
		GooglePlayGameServices = GoogleServices,
		GOOGLEPLAYGAMES = GoogleServices,

		GameCenter,
		AppleGameCenter = GameCenter,

		Vk,
	}
}
