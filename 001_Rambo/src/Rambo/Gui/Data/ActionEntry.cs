/*
 * Binds a serialized object and a method name into a parameterless Action. Callers must run Awake
 * before reading Action, which stays null until then.
 */
using System;
using System.Reflection;
using UnityEngine;

namespace Rambo.Gui.Data
{
    [Serializable]
    public class ActionEntry
    {
        [SerializeField]
        UnityEngine.Object _target;

        [SerializeField]
        string _method;

        [SerializeField, HideInInspector]
        string[] _candidates;

        [HideInInspector, SerializeField]
        UnityEngine.Object _component;

        Action _action;

        const BindingFlags kMethodFlags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic;

        public Action Action
        {
            get
            {
                return _action;
            }
        }

        public void Awake()
        {
            // When _component is set it takes precedence over _target. The method is found by name
            // among public and non-public instance methods.
            _action = Delegate.CreateDelegate(typeof(Action), _component ?? _target,
                (_component ?? _target).GetType().GetMethod(_method, kMethodFlags)) as Action;
        }
    }
}
