// Part of the Facebook SDK for Unity stand-in: the one result type behind every FB callback.
using System.Collections.Generic;
using JsonFx.Json;

namespace Facebook.Unity
{
    internal class FacebookResult : ILoginResult, IAppRequestResult, IAppLinkResult
    {
        public FacebookResult(string rawResult, string error)
        {
            RawResult = rawResult;
            Error = error;
            // Nested arrays come as arrays and small numbers as int here, not the SDK's
            // List<object> and long.
            ResultDictionary = string.IsNullOrEmpty(rawResult)
                ? new Dictionary<string, object>()
                : JsonReader.Deserialize<Dictionary<string, object>>(rawResult);
        }

        public string Error { get; private set; }

        public string RawResult { get; private set; }

        public IDictionary<string, object> ResultDictionary { get; private set; }

        public string Url
        {
            get { return ResultDictionary.ContainsKey("url") ? ResultDictionary["url"] as string : null; }
        }

        public string TargetUrl
        {
            get { return ResultDictionary.ContainsKey("target_url") ? ResultDictionary["target_url"] as string : null; }
        }
    }
}
