/*
 * Checks that an HttpRequest whose server never answers is retried up to the helper's MaxRetries
 * and then raises Error instead of Complete. The static helper is swapped for one that counts the
 * retry delays it is asked for.
 */
using Elravan.Server;
using Xunit;

namespace Rambo.Tests.Server
{
    [Collection("Server")]
    public class HttpRequestTests
    {
        private class UnreachableServer : IHttpRequestHelper
        {
            public int Attempts;
            public string Platform => "android";
            public string Version => "1.0.0";
            public string Lang => "en";
            public int MaxRetries => 2;
            /// <summary>
            /// Counts each retry. With MaxRetries at 2, the test expects exactly two calls before
            /// the request gives up.
            /// </summary>
            public float GetRetryDelay(int retry) { Attempts++; return 0.1f; }
            public string GetUrl(UrlType urlType) => "http://127.0.0.1:9/status";
        }

        public HttpRequestTests(ServerFixture server)
        {
            server.Reset();
        }

        [Fact]
        public void ARequestWithoutReplyIsRetriedThenFails()
        {
            var helper = new UnreachableServer();
            HttpRequest.SetHelper(helper);
            var request = new StatusRequest();
            bool failed = false, completed = false;
            request.Error += r => failed = true;
            request.Complete += r => completed = true;

            request.Start();
            ServerFixture.RunUntil(() => failed || completed);

            Assert.True(failed);
            Assert.Equal(2, helper.Attempts);
            Assert.Equal(0, request.ErrorCode);
        }
    }
}
