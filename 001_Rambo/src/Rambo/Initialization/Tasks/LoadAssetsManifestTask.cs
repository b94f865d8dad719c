/*
 * Produces a RawCdnAssetsUriProvider built from the CDN URL and a map of asset names to integers.
 * With the CDN loader type, the map is downloaded over HTTP and Complete fires from the request's
 * callback. With any other loader type, the provider gets an empty map and Complete fires
 * synchronously inside Start.
 */
using System;
using System.Collections.Generic;
using Elravan.Common;
using Elravan.Server;
using JsonFx.Json;
using Rambo.Configuration;
using UnityEngine;

namespace Rambo.Initialization.Tasks
{
    public class LoadAssetsManifestTask : ITask<ILoadingTask>, ILoadingTask
    {
        /// <summary>
        /// Set only in the CDN branch, which is why Stop checks for null.
        /// </summary>
        private HttpRequest _request;

        public LoadAssetsManifestTask()
        {
        }

        public Action<ILoadingTask> Complete { get; set; }
        public Action<ILoadingTask> Error { get; set; }
        public int Priority { get; protected set; }

        public int Weight
        {
            get { return 10; }
        }

        public float Progress
        {
            get { return -1f; }
        }

        public string LoadingText
        {
            get { return null; }
        }

        public string ErrorMsg { get; private set; }

        public string ErrorCode
        {
            get { return "LMT"; }
        }

        public RawCdnAssetsUriProvider AssetsUriProvider { get; private set; }

        public void Start()
        {
            if(Config.Instance.ResourceLoaderType == Elravan.Rambo.Resources.ResourceLoaderType.Cdn)
            {
               _request = new HttpRequest (UrlType.AssetsManifest, "assetsManifest", HttpRequest.GET);
               _request.PrintLoadedData = false;
               _request.Complete += RequestOnComplete;
               _request.Error += RequestOnError;
               _request.Start ();
            }
            else
            {
               AssetsUriProvider = new RawCdnAssetsUriProvider(Config.Instance.CdnUrl, new Dictionary<string, int>());
               if (Complete != null)
               {
                 Complete(this);
               }
            }
        }

        /// <summary>
        /// Detaches both handlers so that later events from this request no longer reach the task;
        /// ErrorMsg is left unset on this path.
        /// </summary>
        private void RequestOnError(HttpRequest task)
        {
            task.Complete -= RequestOnComplete;
            task.Error -= RequestOnError;

            if (Error != null)
            {
                Error(this);
            }
        }

        private void RequestOnComplete(HttpRequest task)
        {
            task.Complete -= RequestOnComplete;
            task.Error -= RequestOnError;

            Dictionary<string, int> remoteAssetsManifest;
            // A body that does not parse as a string-to-int map falls back to an empty map, so a
            // malformed manifest still ends in Complete rather than Error.
            try
            {
                remoteAssetsManifest = JsonReader.Deserialize<Dictionary<string, int>>(_request.ResponseBody);
            }
            catch (Exception)
            {
                remoteAssetsManifest = new Dictionary<string, int>();
            }

            AssetsUriProvider = new RawCdnAssetsUriProvider(Config.Instance.CdnUrl, remoteAssetsManifest);

            if (Complete != null)
            {
                Complete(this);
            }
        }

        /// <summary>
        /// Stops an in-flight manifest download; it does nothing in the non-CDN branch.
        /// </summary>
        public void Stop()
        {
            if (_request != null)
            {
                _request.Stop();
            }
        }
    }
}
