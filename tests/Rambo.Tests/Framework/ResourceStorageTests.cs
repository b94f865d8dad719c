/*
 * Builds ResourceStorage over two providers that read the same two-bundle manifest. With the local
 * provider, bundles and assets load before the call returns. With the CDN provider, bundles are
 * fetched over HTTP from a throwaway loopback server and are reported only as engine frames run.
 * The tests share the "Framework globals" collection because the constructor sets
 * ResourceStorage.Instance.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Elravan.Resources;
using UnityEngine;
using Xunit;

namespace Rambo.Tests.Framework
{
    /// <summary>
    /// The ResourceStorage as InitResourcesTask builds it from a provider and the manifest, and as
    /// LoadBundlesTask and the views then use it.
    /// </summary>
    [Collection("Framework globals")]
    public class ResourceStorageTests
    {
        /// <summary>
        /// Base (size 300, version 2) holds the two icons and Heroes (size 100, version 1) holds
        /// the hero; Base's version comes back as the v query parameter of its CDN request.
        /// </summary>
        private const string Manifest = "{\"bundles\": [" +
            "{\"name\": \"Base\", \"size\": 300, \"version\": 2, \"resources\": [\"IconGold\", \"IconIron\"]}," +
            "{\"name\": \"Heroes\", \"size\": 100, \"version\": 1, \"resources\": [\"HeroRambo\"]}]}";

        [Fact]
        public void LocalBundlesLoadAtOnceAndAssetsComeWhenTheirBundleIsLoaded()
        {
            var storage = new ResourceStorage(new Elravan.Rambo.Resources.Local.BundleProvider(null, new StringBuilder(Manifest)));
            Assert.Same(storage, ResourceStorage.Instance);
            Assert.Equal("Base", storage.GetBundleByResourceName("IconIron"));
            // A name that is in no bundle gives null rather than throwing.
            Assert.Null(storage.GetBundleByResourceName("Gui/SimpleDialog"));
            Assert.Equal(new[] { "IconGold", "IconIron" }, storage.GetBundleResourcesList("Base"));
            Assert.Equal(300, storage.GetBundleSize("Base"));

            var icon = storage.Get<Sprite>("IconGold");
            // A handle starts without an asset; with the local provider, GetAsset's callback runs
            // before GetAsset returns, so loaded is already set on the next line.
            Assert.Null(icon.Asset);
            Sprite loaded = null;
            icon.GetAsset(s => loaded = s);
            Assert.NotNull(loaded);
            Assert.Same(loaded, icon.Asset);

            var progress = new List<float>();
            string done = null;
            storage.LoadBundle("Heroes", n => done = n, (n, p) => progress.Add(p));
            Assert.Equal("Heroes", done);
            // A local bundle reports a single progress value of 1 and its completion before
            // LoadBundle returns.
            Assert.Equal(new[] { 1f }, progress);

            // Base is still held by the icon, Heroes by nothing.
            storage.UnloadUnused();
            Assert.NotNull(storage.Get<Sprite>("IconIron").Asset);
            Assert.Null(storage.Get<GameObject>("HeroRambo").Asset);

            icon.Dispose();
            // Disposing the handle clears its Asset as well.
            Assert.Null(icon.Asset);
        }

        [Fact]
        public void CdnDownloadsBundlesAndReportsOneThatFails()
        {
            // Listening on port 0 makes the system pick a free port; the listener is stopped so
            // that HttpListener can take that port for its prefix.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var http = new HttpListener();
            http.Prefixes.Add("http://127.0.0.1:" + port + "/");
            http.Start();
            var requested = new List<string>();
            // The server thread records each request's path and query, answers 200 only for /Base
            // and 404 for anything else, and always sends the same body.
            new Thread(() =>
            {
                while (http.IsListening)
                {
                    try
                    {
                        var context = http.GetContext();
                        lock (requested) requested.Add(context.Request.Url.PathAndQuery);
                        context.Response.StatusCode = context.Request.Url.AbsolutePath == "/Base" ? 200 : 404;
                        var body = Encoding.UTF8.GetBytes("bundle");
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                    catch (Exception) { }
                }
            }) { IsBackground = true }.Start();

            try
            {
                var storage = new ResourceStorage(new Elravan.Rambo.Resources.CDN.BundleProvider(
                    "http://127.0.0.1:" + port + "/", new StringBuilder(Manifest), 2, 0f));
                var failed = new List<Bundle>();
                storage.BundleLoadError += failed.Add;
                var loaded = new List<string>();
                storage.LoadBundle("Base", loaded.Add, null);
                storage.LoadBundle("Heroes", loaded.Add, null);

                var watch = Stopwatch.StartNew();
                // The CDN provider finishes its work only as frames run, so frames are pumped
                // until both bundles are reported, either loaded or failed, or until 10 seconds
                // pass.
                while (loaded.Count + failed.Count < 2 && watch.ElapsedMilliseconds < 10000)
                {
                    EngineLoop.RunFrame();
                    Thread.Sleep(5);
                }

                Assert.Equal(new[] { "Base" }, loaded);
                var heroes = Assert.Single(failed);
                Assert.Equal("Heroes", heroes.Name);
                Assert.Equal(BundleState.Error, heroes.State);
                Assert.NotNull(heroes.ErrorCode);
                // The lock is needed because the server thread appends to the list; the Base
                // request must carry its manifest version, v=2.
                lock (requested) Assert.Contains("/Base?v=2", requested);
            }
            finally
            {
                http.Stop();
            }
        }
    }
}
