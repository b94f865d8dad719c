/*
 * Supplies endpoint URLs, client platform, version and language, plus retry count and per-retry
 * delay.
 */
namespace Elravan.Server
{
    public interface IHttpRequestHelper
    {
        string GetUrl(UrlType urlType);
    
        string Platform { get; }
    
        string Version { get; }

        string Lang { get; }

        int MaxRetries { get; }

        float GetRetryDelay(int retry);
    }
}
