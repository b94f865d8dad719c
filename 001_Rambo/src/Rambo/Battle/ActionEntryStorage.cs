/*
 * Collects battle action entries in insertion order and converts them on request into objects made
 * by rambo.Context.createActionEntry.
 */
using System.Collections.Generic;
using Rambo.Battle.Initialization;

namespace Rambo.Battle
{
    public class ActionEntryStorage
    {
        private readonly List<ActionEntry> _actions = new List<ActionEntry>();

        public ActionEntryStorage()
        {         
        }

        public void Add(ActionEntry action)
        {
            _actions.Add(action);
        }

        /// <summary>
        /// List.Remove drops only the first equal entry, so an entry added twice needs two calls.
        /// </summary>
        public void Remove(ActionEntry action)
        {
            _actions.Remove(action);
        }

        /// <summary>
        /// Builds a new array on each call, one element per stored entry in the order added, with
        /// positions widened to double. An empty storage gives an empty array.
        /// </summary>
        public object[] GetActions()
        {
            List<object> result = new List<object>();

            foreach (var action in _actions)
            {
                result.Add(rambo.Context.createActionEntry(action.name, (double)action.posX, (double)action.posY, action.arg, action.time));
            }

            return result.ToArray();
        }
    }
}
