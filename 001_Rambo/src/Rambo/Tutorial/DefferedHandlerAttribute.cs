/*
 * Tags a method as the deferred handler for one TutorSkipActionType; BaseHelper finds it by
 * reflection and calls it.
 */
using System;

namespace Rambo.Tutorial
{
    [AttributeUsage(AttributeTargets.Method)]
    public class DefferedHandlerAttribute : Attribute
    {
        public DefferedHandlerAttribute(TutorSkipActionType action)
        {
            ActionType = action;
        }

        public TutorSkipActionType ActionType { get; private set; }
    }
}
