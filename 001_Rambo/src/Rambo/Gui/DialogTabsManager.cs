using System;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Data;
using UnityEngine;

namespace Rambo.Gui
{
	/// <summary>
	/// Keeps one tab of a dialog selected. Each tab has a callback, an [EventHandler] method of the
	/// dialog named in the inspector, which runs when the tab is selected; SelectedTab is already
	/// the new index when it runs.
	/// </summary>
	public class DialogTabsManager : MonoBehaviour
	{
		[SerializeField]
		private DialogTab[] _tabs = new DialogTab[0];

		[SerializeField]
		private ActionEntry[] _callbacks = new ActionEntry[0];

		private int _selectedTab = -1;
		private bool _bound;

		public DialogTab[] Tabs { get { return _tabs; } }

		public int SelectedTab { get { return _selectedTab; } }

		private void Awake()
		{
			Bind();
		}

		/// <summary>
		/// Selects the tab at index and runs its callback, even if it is the selected one already:
		/// dialogs call Init again to rebuild the current tab.
		/// </summary>
		public void Init(int index)
		{
			Bind();
			Select(index);
		}

		/// <summary>
		/// The tab buttons call this with their tab's object. A disabled tab is not selected.
		/// </summary>
		public void OnTabSelected(GameObject tabObject)
		{
			int index = Array.FindIndex(_tabs, tab => tab != null && tab.gameObject == tabObject);
			if (index < 0 || !_tabs[index].Enabled)
			{
				return;
			}

			Select(index);
		}

		private void Select(int index)
		{
			_selectedTab = index;
			for (int i = 0; i < _tabs.Length; i++)
			{
				if (_tabs[i].Enabled)
				{
					_tabs[i].Selected = i == index;
				}
			}

			if (index < _callbacks.Length && _callbacks[index] != null && _callbacks[index].Action != null)
			{
				_callbacks[index].Action();
			}
		}

		private void Bind()
		{
			if (_bound)
			{
				return;
			}
			_bound = true;

			foreach (var callback in _callbacks)
			{
				callback.Awake();
			}

			foreach (var tab in _tabs)
			{
				var tabObject = tab.gameObject;
				if (tab.Button != null)
				{
					tab.Button.onClick.AddListener(() => OnTabSelected(tabObject));
				}
			}
		}
	}
}
