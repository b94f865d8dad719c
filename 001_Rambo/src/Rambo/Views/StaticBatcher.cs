using System;
using UnityEngine;

namespace Rambo.Views
{
	/// <summary>
	/// Combines the static meshes under a parent (the obstacles of a location) into batches, then
	/// reports back; the callback also runs when there is nothing to batch.
	/// </summary>
	public static class StaticBatcher
	{
		public static void Batch(Transform root, Action onComplete)
		{
			if (root != null && root.childCount > 0)
			{
				StaticBatchingUtility.Combine(root.gameObject);
			}
			if (onComplete != null)
			{
				onComplete();
			}
		}
	}
}
