// Stands in for Google Play Games for Unity's GooglePlayGames.BasicApi.CommonStatusCodes: the codes the stand-in gives.
namespace GooglePlayGames.BasicApi
{
    public enum CommonStatusCodes
    {
        Success = 0,
        SignInRequired = 4
    }
}
