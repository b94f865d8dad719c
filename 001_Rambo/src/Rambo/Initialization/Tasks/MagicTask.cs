/*
 * Frees memory between loading stages by forcing several garbage collections and asking Unity to
 * unload unused assets, then completes at once.
 */
using System;
using Elravan.Common;
using UnityEngine;

namespace Rambo.Initialization.Tasks
{
	public class MagicTask : ITask<ILoadingTask>, ILoadingTask
	{
		public MagicTask()
		{}
		
		public Action<ILoadingTask> Complete { get; set; }
		public Action<ILoadingTask> Error { get; set; }
		public int Priority { get; private set; }
		public int Weight { get { return 0; } }
		public float Progress { get { return -1; } }
		public string LoadingText { get { return null; } }
		public string ErrorMsg { get; private set; }
		public string ErrorCode { get { return "AHALAIMAHALAI";} }

		public void Start()
		{
           GC.Collect();
           GC.Collect();
           GC.Collect();
           GC.Collect();
           GC.Collect();
           GC.Collect();
           GC.Collect();
           GC.Collect();
           // UnloadUnusedAssets returns an asynchronous operation that is not waited for, so
           // Complete fires before the unload finishes.
           Resources.UnloadUnusedAssets();

            if (Complete != null)
            {
                Complete(this);
            }
        }

		/// <summary>
		/// Nothing to cancel, since Start finishes synchronously.
		/// </summary>
		public void Stop()
		{
		}
	}
}
