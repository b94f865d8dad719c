// Stands in for JsonFx.Json's JsonIgnoreAttribute (JsonFx v1): the member is neither written nor read.
using System;

namespace JsonFx.Json
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class JsonIgnoreAttribute : Attribute
    {
    }
}
