/*
 * Reuses instances of one named prefab. Get hands out a pooled object, a new instance, or queues
 * the callback while the prefab loads. Release deactivates objects and returns them to the stack
 * under a static root that persists across scene loads. Clear drops everything and releases the
 * load handle, so the next Get loads the prefab again.
 */
using System;
using System.Collections.Generic;
using Elravan.Common.Resources;
using Elravan.Resources;
using UnityEngine;

namespace Rambo
{
    public class GameObjectPool
    {
        /// <summary>
        /// Shared by all pools and created by the first pool constructed.
        /// </summary>
        private static Transform _root;

        private readonly string _name;
        private IResource<GameObject> _resource;
        private GameObject _prefab;
        private readonly List<Action<GameObject>> _callbacks = new List<Action<GameObject>>();

        private readonly List<GameObject> _used = new List<GameObject>();
        private readonly Stack<GameObject> _free = new Stack<GameObject>();

        public GameObjectPool(string name, bool preload)
        {
            if (_root == null)
            {
                var go = new GameObject("GameObjectPool");
                GameObject.DontDestroyOnLoad(go);
                _root = go.transform;
            }

            _name = name;
            if (preload)
            {
                // Preloading calls Get with no callback, which only starts loading; no instance is
                // created when it completes.
                Get(null);
            }
        }

        /// <summary>
        /// Checks are ordered: reuse a free object, then instantiate from a loaded prefab, then
        /// queue while a load is pending, and otherwise start a load.
        /// </summary>
        public void Get(Action<GameObject> cb)
        {
            if (_free.Count > 0)
            {
                var go = _free.Pop();
                go.SetActive(true);
                _used.Add(go);
                if (cb != null)
                {
                    cb(go);
                }
            }
            else if (_prefab != null)
            {
                var go = UnityEngine.Object.Instantiate(_prefab) as GameObject;
                if (go == null)
                {
                    throw new Exception("EffectObjectPool failed to instantiate effect " + _name);
                }
                go.SetActive(true);
                _used.Add(go);
                if (cb != null)
                {
                    cb(go);
                }
            }
            else if (_resource != null)
            {
                if (cb != null)
                {
                    _callbacks.Add(cb);
                }
            }
            else
            {
                if (cb != null)
                {
                    _callbacks.Add(cb);
                }
                _resource = ResourceStorage.Instance.Get<GameObject>(_name);
                _resource.GetAsset(OnResourceLoaded);
            }
        }

        public void Release(GameObject go)
        {
            // Only objects handed out by this pool are accepted. An object already destroyed by
            // Unity is removed from tracking but not pooled.
            if (!_used.Contains(go))
            {
                Debug.LogWarning("EffectObjectPool failed to release effect " + go.name);
                return;
            }
            _used.Remove(go);

            if (go == null)
            {
                return;
            }

            go.transform.SetParent(_root);
            go.SetActive(false);
            _free.Push(go);
        }

        private void OnResourceLoaded(GameObject prefab)
        {
            _prefab = prefab;
            for (var i = 0; i < _callbacks.Count; i++)
            {
                // The prefab is now set, so each queued request takes the instantiate path, or the
                // free path if objects were released meanwhile.
                Get(_callbacks[i]);
            }
            _callbacks.Clear();
        }

        public void Clear()
        {
            _callbacks.Clear();
            // Objects still in use are forgotten, not destroyed; only idle pooled objects are
            // destroyed.
            _used.Clear();

            foreach (var go in _free)
            {
                if (go != null)
                {
                    UnityEngine.Object.Destroy(go);
                }
            }
            _free.Clear();
            _prefab = null;
            if (_resource != null)
            {
                _resource.Dispose();
            }
            _resource = null;
        }
    }
}
