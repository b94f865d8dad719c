// Stands in for the Facebook SDK for Unity's IAppRequestResult: the answer of an app request.
namespace Facebook.Unity
{
    public interface IAppRequestResult : IResult
    {
    }
}
