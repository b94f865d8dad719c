/*
 * Finds, by reflection over the instance's runtime type, which methods carry handler attributes,
 * and later dispatches tutorial actions to them with the action's value and extra parameters. Each
 * start action type maps to a list of methods and all of them run; each skip and deferred type
 * maps to one method. Unsupported action types are ignored without error. Overriding classes
 * report the end of a skip action by calling FireSkipAction, which raises SkipActionDone.
 */
using System;
using System.Reflection;
using System.Collections.Generic;

namespace Rambo.Tutorial.Helpers
{
    public class BaseHelper
    {
        protected const string LastCapturedCell = "lastCapturedSell";
        protected const string LastOpenedCell = "lastOpenedCell";

        protected readonly DataCenter _dataCenter;

        /// <summary>
        /// Start action type to every method tagged with ActionHandlerAttribute for it; one type
        /// can have several handlers.
        /// </summary>
        protected Dictionary<TutorStartActionType, List<MethodInfo>> _supportedTypes = new Dictionary<TutorStartActionType, List<MethodInfo>>();
        /// <summary>
        /// Skip action type to one handler; a later tag for a type already present is ignored.
        /// </summary>
        protected Dictionary<TutorSkipActionType, MethodInfo> _supportedSkipTypes = new Dictionary<TutorSkipActionType, MethodInfo>();
        protected Dictionary<TutorSkipActionType, MethodInfo> _supportedDefferedTypes = new Dictionary<TutorSkipActionType, MethodInfo>();

        protected BaseHelper(DataCenter dataCenter)
        {
            _dataCenter = dataCenter;

            // GetType returns the runtime type even inside this base constructor, so the
            // overriding class's tagged methods, non-public ones included, are found; private
            // methods declared only on an intermediate base class are not returned.
            Type helperType = GetType();
            MethodInfo[] methods = helperType.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

            foreach (MethodInfo method in methods)
            {
                Attribute[] attributes = Attribute.GetCustomAttributes(method);

                // A method with several attributes is registered under each, so it can serve a
                // start action and a skip action at once.
                foreach (Attribute attribute in attributes)
                {
                    if (attribute is ActionHandlerAttribute)
                    {
                        ActionHandlerAttribute actionHandlerAttribute = attribute as ActionHandlerAttribute;
                        if (!_supportedTypes.ContainsKey(actionHandlerAttribute.ActionType))
                        {
                            _supportedTypes.Add(actionHandlerAttribute.ActionType, new List<MethodInfo>());
                        }

                        _supportedTypes[actionHandlerAttribute.ActionType].Add(method);
                    }

                    if (attribute is SkipHandlerAttribute)
                    {
                        SkipHandlerAttribute skipHandlerAttribute = attribute as SkipHandlerAttribute;
                        // The first method seen wins and a second method tagged for the same type
                        // is never called; which one comes first depends on the order GetMethods
                        // returns.
                        if (!_supportedSkipTypes.ContainsKey(skipHandlerAttribute.ActionType))
                        {
                            _supportedSkipTypes.Add(skipHandlerAttribute.ActionType, method);
                        }
                    }

                    if (attribute is DefferedHandlerAttribute)
                    {
                        DefferedHandlerAttribute skipHandlerAttribute = attribute as DefferedHandlerAttribute;
                        if (!_supportedDefferedTypes.ContainsKey(skipHandlerAttribute.ActionType))
                        {
                            _supportedDefferedTypes.Add(skipHandlerAttribute.ActionType, method);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Raised by FireSkipAction to tell subscribers that a skip handler has finished.
        /// </summary>
        public event Action SkipActionDone;

        /// <summary>
        /// With no subscribers this does nothing.
        /// </summary>
        protected void FireSkipAction()
        {
            if (SkipActionDone != null)
            {
                SkipActionDone();
            }
        }

        #region Process actions

        public bool IsStartActionSupported(TutorStartActionType startActionType)
        {
            return _supportedTypes.ContainsKey(startActionType);
        }

        public bool IsDefferedActionSupported(TutorSkipActionType startActionType)
        {
            return _supportedDefferedTypes.ContainsKey(startActionType);
        }

        public bool IsSkipActionSupported(TutorSkipActionType startActionType)
        {
            return _supportedSkipTypes.ContainsKey(startActionType);
        }

        /// <summary>
        /// Invokes each method with exactly two arguments, so tagged methods must take a string and
        /// a Dictionary&lt;string, string&gt;; any other signature makes Invoke throw, a handler's
        /// own exception arrives wrapped in TargetInvocationException, and either stops the
        /// remaining handlers.
        /// </summary>
        public void ProcessAction(TutorStartActionType startActionType, string value, Dictionary<string, string> additionalParams)
        {
            if (!IsStartActionSupported(startActionType))
            {
                return;
            }

            foreach (MethodInfo method in _supportedTypes[startActionType])
            {
                method.Invoke(this, new object[] { value, additionalParams });
            }
        }

        /// <summary>
        /// Same calling convention as ProcessAction, but only the single deferred handler runs.
        /// </summary>
        public void ProcessDefferedAction(TutorSkipActionType skipActionType, string value, Dictionary<string, string> additionalParams)
        {
            if (!IsDefferedActionSupported(skipActionType))
            {
                return;
            }

            _supportedDefferedTypes[skipActionType].Invoke(this, new object[] { value, additionalParams });
        }

        public void ProcessSkipAction(TutorSkipActionType skipActionType, string value, Dictionary<string, string> additionalParams)
        {
            if (!IsSkipActionSupported(skipActionType))
            {
                return;
            }

            _supportedSkipTypes[skipActionType].Invoke(this, new object[] { value, additionalParams });
        }

        #endregion

        /// <summary>
        /// Empty here; overriding classes supply whatever clearing they need.
        /// </summary>
        public virtual void ClearSkipEvents()
        {

        }

        public virtual void ClearDefferedEvents()
        {

        }
    }
}
