/*
 * Returns string name-value parameters built from the given arguments.
 */
using System.Collections.Generic;
using Elravan.Network;

namespace Elravan.Server
{
    public interface IAdditionalParamsProvider
    {
        Dictionary<string, string> GetParams(params object[] args);
    }
}
