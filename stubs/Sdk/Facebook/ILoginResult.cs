// Stands in for the Facebook SDK for Unity's ILoginResult: the answer of a login.
namespace Facebook.Unity
{
    public interface ILoginResult : IResult
    {
    }
}
