using System;
using UnityEngine;

namespace Rambo.Views
{
    /// <summary>
    /// Draws the unmoving objects under a root (the location's obstacles) in static batches.
    /// </summary>
    public static class StaticBatcher
    {
        /// <summary>
        /// Combines the meshes under root, then calls onDone. A missing root has nothing to batch.
        /// </summary>
        public static void Batch(Transform root, Action onDone)
        {
            if (root != null)
            {
                StaticBatchingUtility.Combine(root.gameObject);
            }

            onDone();
        }
    }
}
