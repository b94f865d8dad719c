using System;
using System.Reflection;

namespace Rambo.Tests.Gui
{
    /// <summary>Steps shared by the screen jobs' tests: reading what a screen's parts hold.</summary>
    internal static class GuiSteps
    {
        /// <summary>A non-public field of a screen or of one of its parts, as its prefab wires it.</summary>
        public static T Get<T>(object target, string field)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var info = type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (info != null)
                {
                    return (T)info.GetValue(target);
                }
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }
    }
}
