namespace UnityEngine
{
    using System;

    /// <summary>
    /// The client's helpers on engine types, kept in the engine's namespace so that every file that
    /// uses the engine has them.
    /// </summary>
    public static class UnityExtensions
    {
        /// <summary>
        /// Clones prefab as a child of parent.
        /// </summary>
        public static GameObject InstantiateInParent(this GameObject prefab, Transform parent, bool worldPositionStays = true)
        {
            var go = (GameObject)Object.Instantiate(prefab);
            go.transform.SetParent(parent, worldPositionStays);
            return go;
        }

        /// <summary>
        /// Clones prefab as a child of parent and returns the clone's component T.
        /// </summary>
        public static T InstantiateInParent<T>(this GameObject prefab, Transform parent, bool worldPositionStays = true) where T : Component
        {
            return prefab.InstantiateInParent(parent, worldPositionStays).GetComponent<T>();
        }

        public static GameObject InstantiateInParent(this Component prefab, Transform parent, bool worldPositionStays = true)
        {
            return prefab.gameObject.InstantiateInParent(parent, worldPositionStays);
        }

        public static T InstantiateInParent<T>(this Component prefab, Transform parent, bool worldPositionStays = true) where T : Component
        {
            return prefab.gameObject.InstantiateInParent<T>(parent, worldPositionStays);
        }

        /// <summary>
        /// Destroys the children for which remove is true, all of them when remove is null.
        /// </summary>
        public static void RemoveAllChildren(this Component parent, Func<GameObject, bool> remove = null)
        {
            parent.gameObject.RemoveAllChildren(remove);
        }

        public static void RemoveAllChildren(this GameObject parent, Func<GameObject, bool> remove = null)
        {
            var transform = parent.transform;
            for (int i = transform.childCount - 1; i >= 0; i--)
            {
                var child = transform.GetChild(i).gameObject;
                if (remove == null || remove(child))
                {
                    child.transform.SetParent(null, false);
                    Object.Destroy(child);
                }
            }
        }
    }
}
