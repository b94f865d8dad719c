namespace UnityEngine
{
    using System;

    /// <summary>
    /// The client's helpers on engine types, kept in the engine's namespace so that every file that
    /// uses the engine has them.
    /// </summary>
    public static class GameObjectExtensions
    {
        /// <summary>
        /// Clones prefab as a child of parent.
        /// </summary>
        public static GameObject InstantiateInParent(this GameObject prefab, Transform parent = null, bool worldPositionStays = true)
        {
            var go = (GameObject)Object.Instantiate(prefab);
            go.transform.SetParent(parent, worldPositionStays);
            return go;
        }

        /// <summary>
        /// Clones prefab as a child of parent and returns the clone's component T.
        /// </summary>
        public static T InstantiateInParent<T>(this GameObject prefab, Transform parent = null, bool worldPositionStays = true) where T : Component
        {
            return prefab.InstantiateInParent(parent, worldPositionStays).GetComponent<T>();
        }

        public static GameObject InstantiateInParent(this Component prefab, Transform parent = null, bool worldPositionStays = true)
        {
            return prefab.gameObject.InstantiateInParent(parent, worldPositionStays);
        }

        public static T InstantiateInParent<T>(this Component prefab, Transform parent = null, bool worldPositionStays = true) where T : Component
        {
            return prefab.gameObject.InstantiateInParent<T>(parent, worldPositionStays);
        }

        public static GameObject InstantiateInParent(this GameObject prefab, GameObject parent, bool worldPositionStays = true)
        {
            return prefab.InstantiateInParent(parent.transform, worldPositionStays);
        }

        public static T InstantiateInParent<T>(this GameObject prefab, GameObject parent, bool worldPositionStays = true) where T : Component
        {
            return prefab.InstantiateInParent<T>(parent.transform, worldPositionStays);
        }

        public static GameObject InstantiateInParent(this Component prefab, GameObject parent, bool worldPositionStays = true)
        {
            return prefab.gameObject.InstantiateInParent(parent.transform, worldPositionStays);
        }

        public static T InstantiateInParent<T>(this Component prefab, GameObject parent, bool worldPositionStays = true) where T : Component
        {
            return prefab.gameObject.InstantiateInParent<T>(parent.transform, worldPositionStays);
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

        /// <summary>
        /// The object's component T, added when it has none.
        /// </summary>
        public static T EnsureComponent<T>(this GameObject go) where T : Component
        {
            var component = go.GetComponent<T>();
            return component != null ? component : go.AddComponent<T>();
        }

        public static RectTransform RectTransform(this GameObject go)
        {
            return go.GetComponent<RectTransform>();
        }

        public static RectTransform RectTransform(this Component component)
        {
            return component.GetComponent<RectTransform>();
        }

        public static RectTransform AsRectTransform(this Transform transform)
        {
            return (RectTransform)transform;
        }

        public static RectTransform AsRect(this Transform transform)
        {
            return transform.AsRectTransform();
        }

        public static RectTransform AsRT(this Transform transform)
        {
            return transform.AsRectTransform();
        }

        /// <summary>
        /// Moves transform under parent with a zero local position and rotation and a unit scale.
        /// </summary>
        public static void InitializeParent(this Transform transform, Transform parent)
        {
            transform.SetParent(parent, false);
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;
            transform.localScale = Vector3.one;
        }
    }
}
