/*
 * Checks how the client signs in to the test server shared by the "Server" collection. A session
 * opened through the fixture leaves credentials that AuthManager reuses. An init sent with a key
 * that does not match the player's is refused with PasswordMismatch.
 */
using Elravan.Auth;
using Elravan.Server;
using Xunit;

namespace Rambo.Tests.Server
{
    [Collection("Server")]
    public class AuthTests
    {
        private readonly ServerFixture _server;

        public AuthTests(ServerFixture server)
        {
            _server = server;
            // Reset runs in the constructor, so every test starts from the fixture's cleared
            // server state.
            _server.Reset();
        }

        [Fact]
        public void SavedCredentialsAreUsedWithoutRegisteringAgain()
        {
            string userId;
            _server.OpenSession(out userId);

            var auth = new AuthManager(_server, null, null, null);
            bool done = false;
            auth.Init(() => done = true, e => { });

            // This is checked without RunUntil: with saved credentials, Init must call back before
            // it returns.
            Assert.True(done);
            Assert.Equal(userId, auth.AuthData.UserId);
            Assert.Equal(_server.Host.GetPlayer(userId).AuthKey, auth.AuthData.AuthKey);
        }

        [Fact]
        public void InitWithAWrongAuthKeyFailsWithPasswordMismatch()
        {
            string userId;
            _server.OpenSession(out userId);
            var queue = new ProcessingQueue(userId, "not-the-key");
            IProcessingTask failed = null;
            queue.ProcessingTaskError += t => failed = t;

            queue.SendInit(true, "test");
            ServerFixture.RunUntil(() => failed != null);

            Assert.Equal(ServerError.PasswordMismatch, failed.Result.Error);
        }
    }
}
