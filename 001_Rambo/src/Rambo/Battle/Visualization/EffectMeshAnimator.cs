/*
 * Base for effects started with BeginAnimation and wound down with EndAnimation. A subclass calls
 * Done when finished, which raises OnDone, and destruction drops every subscriber.
 */
using System;
using UnityEngine;

namespace Rambo.Battle.Visualization
{
    public abstract class EffectMeshAnimator : MonoBehaviour
    {
        private event Action _onDone;
        public event Action OnDone
        {
            add { _onDone += value; }
            remove { _onDone -= value; }
        }

        public abstract void BeginAnimation();

        public abstract void EndAnimation();

        protected void Done()
        {
            if (_onDone != null)
                _onDone();
        }

        public void OnDestroy()
        {
            _onDone = null;
        }
    }
}
