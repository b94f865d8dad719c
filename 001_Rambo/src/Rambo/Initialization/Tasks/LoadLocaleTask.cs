/*
 * Loads the current locale's strings and installs them. With the Internal resource loader they
 * come from a JSON asset; otherwise an HTTP request for the locales URL fetches them. Both paths
 * end in OnLoaded, which replaces the loaded strings and raises Complete or Error. The request
 * handlers unsubscribe themselves before reporting.
 */
using System;
using System.Collections.Generic;
using Elravan.Common;
using Elravan.Locale;
using Elravan.Network.WebRequestBridge;
using Elravan.Server;
using Elravan.Utils;
using Rambo.Utils;
using UnityEngine;

namespace Rambo.Initialization.Tasks {
public class LoadLocaleTask : ITask<ILoadingTask>, ILoadingTask {
    private HttpRequest _request;

    public Action<ILoadingTask> Complete { get; set; }
    public Action<ILoadingTask> Error { get; set; }
    public int Priority { get; private set; }
    public int Weight { get { return 10; } }
    public float Progress { get { return -1; } }
    public string LoadingText { get { return null; } }
    public string ErrorMsg { get; private set; }
    public string ErrorCode { get { return "LLT"; } }


    public void Start() {
        // The Internal path runs synchronously, so Complete can fire before Start returns.
        if (Rambo.Configuration.Config.Instance.ResourceLoaderType == Elravan.Rambo.Resources.ResourceLoaderType.Internal) {
            TextAsset json = Resources.LoadAssetAtPath<TextAsset>(GetUrl());
            OnLoaded(json.text);
        } else {
            // Handlers are attached before the request starts so an immediate result still reaches
            // them.
            _request = new HttpRequest(UrlType.Locales, "locales", "GET",
                                       Rambo.Configuration.Config.Instance.LocaleVersion);

            _request.PrintLoadedData = false;
            _request.Complete += LoaderOnComplete;
            _request.Error += LoaderOnError;
            _request.Start();
        }
    }

    private void LoaderOnError(HttpRequest requestLoader) {
        requestLoader.Complete -= LoaderOnComplete;
        requestLoader.Error -= LoaderOnError;
        // Clearing the request makes a later Stop do nothing.
        _request = null;

        if (Error != null) {
            Error(this);
        }
    }

    private void LoaderOnComplete(HttpRequest requestLoader) {
        requestLoader.Complete -= LoaderOnComplete;
        requestLoader.Error -= LoaderOnError;

        OnLoaded(requestLoader.ResponseBody);

        _request = null;
    }

    public void Stop() {
        if (_request != null) {
            _request.Stop();
        }
    }

    private void OnLoaded(string text) {
        bool error = false;

        try {
            // Old strings are unloaded before parsing, so a parse failure leaves no locale strings
            // loaded.
            Converter.UnloadLocales();
            Dictionary<string, string> stringsDictionary = JsonLocaleParser.ParseStrings(text, new JsonSerializer());
            Locale.AddStrings(stringsDictionary);
        } catch (Exception ex) {
            // For remote loaders the cached response is dropped so a retry fetches it anew. With
            // the Internal loader the exception is not reported and Complete still fires.
            if (Rambo.Configuration.Config.Instance.ResourceLoaderType != Elravan.Rambo.Resources.ResourceLoaderType.Internal) {
                WebRequestFactory.Instance.ClearCachedItem(Rambo.Configuration.Config.Instance.GetUrl(UrlType.Locales));
                Debug.LogError(ex.Message + ex.StackTrace);
                error = true;
            }
        }

        if (error) {
            if (Error != null) {
                Error(this);
            }
        } else {
            if (Complete != null) {
                Complete(this);
            }
        }
    }

    /// <summary>
    /// Start uses only the Internal branch; for example, shortcut "en" gives
    /// Assets/Locales/en.json.
    /// </summary>
    private string GetUrl() {
        switch (Rambo.Configuration.Config.Instance.ResourceLoaderType)
        {
            case Elravan.Rambo.Resources.ResourceLoaderType.Internal:
                return string.Format("Assets/Locales/{0}.json", Locale.Current.Shortcut);
            case Elravan.Rambo.Resources.ResourceLoaderType.AssetBundles :
            case Elravan.Rambo.Resources.ResourceLoaderType.Unity3D:
                return string.Format("{0}{1}", Rambo.Configuration.Config.Instance.CdnUrl,
                                     Rambo.Configuration.Config.Instance.LocaleUrl);
            default:
                return null;
        }
    }
}
}
