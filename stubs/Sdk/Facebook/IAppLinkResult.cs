// Stands in for the Facebook SDK for Unity's IAppLinkResult: the link the app was opened from.
namespace Facebook.Unity
{
    public interface IAppLinkResult : IResult
    {
        string Url { get; }

        string TargetUrl { get; }
    }
}
