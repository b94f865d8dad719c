using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Elravan.Auth;
using Elravan.Server;
using GameServer;
using UnityEngine;

namespace Rambo.Tests.Server
{
    /// <summary>
    /// The game server stand-in on a free loopback port, and the client's requests pointed at it.
    /// </summary>
    public sealed class ServerFixture : IDisposable, IHttpRequestHelper, IOdinProvider
    {
        public ServerFixture()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Host = new GameServerHost(port, GameServerHost.FindRoot(AppContext.BaseDirectory));
            Host.Start();
        }

        public GameServerHost Host { get; }

        public string Platform => "android";
        public string Version => "1.0.0";
        public string Lang => "en";
        public int MaxRetries => 0;

        public float GetRetryDelay(int retry) => 0f;

        public string GetUrl(UrlType urlType)
        {
            var name = urlType.ToString();
            return Host.BaseUrl + "/" + char.ToLowerInvariant(name[0]) + name.Substring(1);
        }

        public string GetOdin() => "device-" + Guid.NewGuid().ToString("N");

        /// <summary>
        /// Points the requests at the server, with no common reply handler.
        /// </summary>
        public void Reset()
        {
            HttpRequest.SetHelper(this);
            HttpRequest.SetCommonHandler(null);
        }

        /// <summary>
        /// Runs engine frames until the condition holds (requests finish in the background).
        /// </summary>
        public static void RunUntil(Func<bool> condition, double seconds = 60)
        {
            var clock = Stopwatch.StartNew();
            while (!condition())
            {
                if (clock.Elapsed.TotalSeconds > seconds)
                {
                    throw new TimeoutException("condition not met in " + seconds + "s");
                }
                EngineLoop.RunFrame();
                Thread.Sleep(1);
            }
        }

        /// <summary>
        /// A registered player with an open session, as the client gets one: register, then init.
        /// </summary>
        public ProcessingQueue OpenSession(out string userId)
        {
            SendInitTask init;
            return OpenSession(out userId, out init);
        }

        public ProcessingQueue OpenSession(out string userId, out SendInitTask init)
        {
            var auth = new AuthManager(this, null, null, null);
            auth.Clear();
            bool registered = false;
            auth.Init(() => registered = true, e => throw new InvalidOperationException(e.ToString()));
            RunUntil(() => registered);
            userId = auth.AuthData.UserId;

            var queue = new ProcessingQueue(auth.AuthData.UserId, auth.AuthData.AuthKey);
            init = queue.SendInit(true, "test");
            bool inited = false;
            init.Complete += t => inited = true;
            RunUntil(() => inited);
            queue.SetSessionId((string)init.Response["sessionId"]);
            return queue;
        }

        public void Dispose()
        {
            Host.Dispose();
        }
    }
}
