namespace Elravan.Common
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Lets objects that are not components run code on every frame. It lives on its own
    /// GameObject, created on first use and kept across level loads.
    /// </summary>
    public class UpdateProvider : MonoBehaviour
    {
        private static UpdateProvider _instance;

        private readonly List<Action> _updates = new List<Action>();

        public static UpdateProvider Instance
        {
            get
            {
                if (_instance == null)
                {
                    var go = new GameObject("UpdateProvider");
                    DontDestroyOnLoad(go);
                    _instance = go.AddComponent<UpdateProvider>();
                }

                return _instance;
            }
        }

        public void SubscribeUpdate(Action update)
        {
            _updates.Add(update);
        }

        public void UnSubscribeUpdate(Action update)
        {
            _updates.Remove(update);
        }

        private void Update()
        {
            // A handler may subscribe or unsubscribe while the frame runs, so a copy is walked.
            foreach (var update in _updates.ToArray())
            {
                update();
            }
        }
    }
}
