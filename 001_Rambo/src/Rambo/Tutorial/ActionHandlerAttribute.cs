using System;

namespace Rambo.Tutorial {
    /// <summary>
    /// Attribute for tutorial actions marking methods handling perticular actions
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class ActionHandlerAttribute : Attribute {
        /// <summary>
        /// Marks a method as the handler for one tutorial start action type.
        /// </summary>
        public ActionHandlerAttribute(TutorStartActionType action) { ActionType = action; }

        public TutorStartActionType ActionType { get; private set; }
    }
}
