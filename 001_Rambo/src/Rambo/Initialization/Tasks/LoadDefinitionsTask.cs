/*
 * Loads the game definitions JSON and hands it, together with GetWorldTask.AbGroup, to the shared
 * logic through SetDefs. With the Local loader type, the text is read synchronously from a project
 * asset and Complete fires inside Start. Otherwise the text is fetched over HTTP and Complete or
 * Error fires from the request's callback. InitSharedLogicTask's Logic and GetWorldTask's AbGroup
 * must both be available before Start runs.
 */
using System;
using JsonFx.Json;
using Elravan.Common;
using Elravan.Server;
using UnityEngine;
using Resources = UnityEngine.Resources;
using Rambo.Configuration;

namespace Rambo.Initialization.Tasks
{
    #region LoadDefinitionsTask

    public class LoadDefinitionsTask : ITask<ILoadingTask>, ILoadingTask
    {
        private readonly InitSharedLogicTask _initSharedLogicTask;
        private readonly GetWorldTask _getWorldTask;

        private HttpRequest _request;

        public LoadDefinitionsTask(InitSharedLogicTask initSharedLogicTask, GetWorldTask getWorldTask)
        {
            _initSharedLogicTask = initSharedLogicTask;
            _getWorldTask = getWorldTask;
        }

        public System.Action<ILoadingTask> Complete { get; set; }
        public System.Action<ILoadingTask> Error { get; set; }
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
            get { return "LDT"; }
        }

        public void Start()
        {
            if (Config.Instance.ResourceLoaderType == Elravan.Rambo.Resources.ResourceLoaderType.Local)
            {
                LoadLocalDefs();
            }
            else
            {
                LoadRemoteDefs();
            }
        }

        /// <summary>
        /// Cancels and clears the request, so calling Stop again does nothing.
        /// </summary>
        public void Stop()
        {
            if (_request != null)
            {
                _request.Stop();
            }

            _request = null;
        }

        private void LoadLocalDefs()
        {
            // If the asset is missing, defs is null and the next line throws.
            var defs = Resources.LoadAssetAtPath<TextAsset>("Assets/Defs/defs.json");
            SetDefs(defs.text, _getWorldTask.AbGroup);
            // The text has already been copied into the shared logic, so the asset can be
            // released.
            Resources.UnloadAsset(defs);

            if (Complete != null)
            {
                Complete(this);
            }
        }

        private void LoadRemoteDefs()
        {
            _request = new HttpRequest(UrlType.JsonDefs, "definitions", HttpRequest.GET);
            _request.PrintLoadedData = false;
            _request.Complete += RequestOnComplete;
            _request.Error += RequestOnError;
            _request.Start();
        }

        /// <summary>
        /// ErrorMsg is not set on this path, so the failure is reported only through ErrorCode.
        /// </summary>
        private void RequestOnError(HttpRequest request)
        {
            _request.Complete -= RequestOnComplete;
            _request.Error -= RequestOnError;
            if (Error != null)
            {
                Error(this);
            }
        }

        private void RequestOnComplete(HttpRequest request)
        {
            _request.Complete -= RequestOnComplete;
            _request.Error -= RequestOnError;

            // The body is passed on unchecked; if SetDefs throws, the exception leaves this
            // callback and Complete does not fire.
            SetDefs(_request.ResponseBody, _getWorldTask.AbGroup);

            if (Complete != null)
            {
                Complete(this);
            }
        }

        private void SetDefs(string defs, string[] groups)
        {
            _initSharedLogicTask.Logic.SetDefs(defs, groups);
        }
    }
    #endregion
}
