// Stands in for the Facebook SDK for Unity's FacebookDelegate: the callback of an FB call.
namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result) where T : IResult;
}
