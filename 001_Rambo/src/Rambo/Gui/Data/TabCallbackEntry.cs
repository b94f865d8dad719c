/*
 * Serializable pairing of a dialog tab with an Inspector-set action. Awake forwards to that action
 * entry, and the owner has to call it, since this plain class gets no Unity messages.
 */
using System;
using Rambo.Gui.Controllers.Elements;
using UnityEngine;


namespace Rambo.Gui.Data
{
	[Serializable]
	public class TabCallbackEntry
	{
		public DialogTab Tab;
		[SerializeField]
		private ActionEntry _callback;

		public Action Callback { get { return _callback.Action; } }

		public void Awake()
		{
			_callback.Awake();
		}
	}
}
