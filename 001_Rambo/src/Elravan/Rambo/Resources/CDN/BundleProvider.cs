/*
 * Fetch only queues a download and makes sure Update is subscribed. Update runs every frame while
 * work remains: it starts queued downloads in order into free slots, polls them, and unsubscribes
 * itself when both lists are empty. A finished download reports through Done, and its bytes stay
 * under the bundle name for GetData until Release drops them.
 */
namespace Elravan.Rambo.Resources.CDN
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using Elravan.Common;
    using Elravan.Resources;
    using UnityEngine;

    /// <summary>
    /// Downloads each bundle from &lt;url&gt;&lt;name&gt;?v=&lt;version&gt;, at most threadsCount at a time; a failed
    /// download is tried again until attemptsTime seconds have passed since its first attempt.
    /// </summary>
    public class BundleProvider : Elravan.Resources.BundleProvider
    {
        private readonly string _url;

        private readonly int _threadsCount;

        private readonly float _attemptsTime;

        private readonly List<Download> _queue = new List<Download>();

        private readonly List<Download> _running = new List<Download>();

        private readonly Dictionary<string, byte[]> _data = new Dictionary<string, byte[]>();

        public BundleProvider(string url, StringBuilder manifest, int threadsCount, float attemptsTime) : base(manifest)
        {
            _url = url;
            // Zero or negative counts become 1.
            _threadsCount = Math.Max(1, threadsCount);
            _attemptsTime = attemptsTime;
        }

        public override void Fetch(Bundle bundle, Action<float> progress, Action<bool> done)
        {
            // Update unsubscribes when idle, so only the first Fetch after an idle spell
            // subscribes it again.
            if (_queue.Count == 0 && _running.Count == 0)
            {
                UpdateProvider.Instance.SubscribeUpdate(Update);
            }

            _queue.Add(new Download { Bundle = bundle, Progress = progress, Done = done });
        }

        public override void Release(Bundle bundle)
        {
            _data.Remove(bundle.Name);
        }

        /// <summary>
        /// The downloaded bytes of a loaded bundle.
        /// </summary>
        public byte[] GetData(Bundle bundle)
        {
            byte[] data;
            return _data.TryGetValue(bundle.Name, out data) ? data : null;
        }

        private void Update()
        {
            while (_running.Count < _threadsCount && _queue.Count > 0)
            {
                var download = _queue[0];
                _queue.RemoveAt(0);
                // Set once and kept by retries, so attemptsTime bounds the whole download. With 10
                // s, a failure at 4 s is retried and a failure at 11 s gives up.
                download.FirstAttempt = Time.realtimeSinceStartup;
                download.Request = new WWW(string.Format("{0}{1}?v={2}", _url, download.Bundle.Name, download.Bundle.Version));
                _running.Add(download);
            }

            // Iterates over a copy because finished downloads are removed in the loop.
            foreach (var download in _running.ToArray())
            {
                // Progress is reported every frame, before the done check.
                download.Progress(download.Request.progress);
                if (!download.Request.isDone)
                {
                    continue;
                }

                if (string.IsNullOrEmpty(download.Request.error))
                {
                    _running.Remove(download);
                    // A later download of the same name replaces the bytes.
                    _data[download.Bundle.Name] = download.Request.bytes;
                    download.Done(true);
                }
                else if (Time.realtimeSinceStartup - download.FirstAttempt < _attemptsTime)
                {
                    // The retry reuses the failed request's URL and keeps its slot.
                    download.Request = new WWW(download.Request.url);
                }
                else
                {
                    _running.Remove(download);
                    // The last error text is kept on the bundle for the caller of Done(false).
                    download.Bundle.ErrorCode = download.Request.error;
                    download.Done(false);
                }
            }

            if (_queue.Count == 0 && _running.Count == 0)
            {
                UpdateProvider.Instance.UnSubscribeUpdate(Update);
            }
        }

        private class Download
        {
            public Bundle Bundle;

            public Action<float> Progress;

            public Action<bool> Done;

            public WWW Request;

            public float FirstAttempt;
        }
    }
}
