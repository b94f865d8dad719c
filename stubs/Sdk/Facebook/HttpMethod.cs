// Stands in for the Facebook SDK for Unity's HttpMethod: the verbs FB.API is called with.
namespace Facebook.Unity
{
    public enum HttpMethod
    {
        GET,
        POST
    }
}
