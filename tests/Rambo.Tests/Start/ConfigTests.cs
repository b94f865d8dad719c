using Elravan.Server;
using Rambo.Configuration;
using Xunit;

namespace Rambo.Tests.Start
{
    [Collection("Server")]
    public class ConfigTests
    {
        [Fact]
        public void LaterLayersOverrideAndRoutesGiveTheUrls()
        {
            var config = Config.Create();
            config.AppendConfig("{\"serverUrl\": \"http://127.0.0.1:1\", \"maxRetries\": 5, \"build\": {\"PlatformType\": \"Android\", \"DefaultLocale\": \"en\"}}");
            config.AppendConfig("{\"serverUrl\": \"http://127.0.0.1:2\", \"defsUrl\": \"http://cdn/defs.1234.json\", \"localeUrl\": \"http://cdn/locale/{0}.json\"}");
            config.Lang = "ru";

            Assert.Equal(5, config.MaxRetries);
            Assert.Equal("android", config.Platform);
            Assert.Equal("en", config.Build.DefaultLocale);
            Assert.Equal("http://127.0.0.1:2/init", config.GetUrl(UrlType.Init));
            Assert.Equal("http://127.0.0.1:2/status", config.GetUrl(UrlType.AppState));
            Assert.Equal("http://cdn/defs.1234.json", config.GetUrl(UrlType.JsonDefs));
            Assert.Equal("http://cdn/locale/ru.json", config.GetUrl(UrlType.Locales));
        }
    }
}
