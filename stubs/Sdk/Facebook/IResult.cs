// Stands in for the Facebook SDK for Unity's IResult: the answer of an FB call.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public interface IResult
    {
        /// <summary>
        /// Null when the call succeeded.
        /// </summary>
        string Error { get; }

        string RawResult { get; }

        /// <summary>
        /// RawResult read as JSON, empty when there is none.
        /// </summary>
        IDictionary<string, object> ResultDictionary { get; }
    }
}
