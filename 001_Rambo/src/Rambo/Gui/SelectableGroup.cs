using System;
using System.Collections.Generic;

namespace Rambo.Gui
{
	/// <summary>
	/// At most one of its items is selected. An item that raises Select becomes the selected one;
	/// Changed then passes it (or null when the selection is cleared).
	/// </summary>
	public class SelectableGroup : IDisposable
	{
		private readonly List<ISelectable> _items = new List<ISelectable>();

		public event Action<ISelectable> Changed;

		public ISelectable Selected { get; private set; }

		public void Add(params ISelectable[] items)
		{
			foreach (var item in items)
			{
				_items.Add(item);
				item.Select += Select;
			}
		}

		public void Select(int index)
		{
			Select(_items[index]);
		}

		/// <summary>
		/// Selects item and deselects the others; null clears the selection. Selecting the
		/// selected item again changes nothing.
		/// </summary>
		public void Select(ISelectable item)
		{
			if (item == Selected)
			{
				return;
			}

			Selected = item;
			foreach (var other in _items)
			{
				other.Selected = other == item;
			}

			if (Changed != null)
			{
				Changed(item);
			}
		}

		public void Dispose()
		{
			foreach (var item in _items)
			{
				item.Select -= Select;
			}
			_items.Clear();
			Selected = null;
			Changed = null;
		}
	}
}
