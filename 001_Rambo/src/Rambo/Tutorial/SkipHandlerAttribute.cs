/*
 * Attribute that tags a method as the handler for one tutorial skip action type, held in
 * ActionType.
 */
using System;

// ReSharper disable CheckNamespace
namespace Rambo.Tutorial
{
    [AttributeUsage(AttributeTargets.Method)]
    public class SkipHandlerAttribute : Attribute
    {
        public SkipHandlerAttribute(TutorSkipActionType action)
        {
            ActionType = action;
        }

        public TutorSkipActionType ActionType { get; private set; }
    }
}
