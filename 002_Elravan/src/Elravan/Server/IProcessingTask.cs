/*
 * Extends ITask with the parsed reply, its RequestResult, and Clear, which implementations use to
 * unhook request handlers.
 */
using System.Collections.Generic;
using Elravan.Common;
using Elravan.Server.Result;

namespace Elravan.Server
{
    public interface IProcessingTask : ITask<IProcessingTask>
    {
        Dictionary<string, object> Response { get; }
        RequestResult Result { get; }

        void Clear();
    }
}
