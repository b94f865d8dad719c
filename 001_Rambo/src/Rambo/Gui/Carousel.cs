using System;
using System.Collections.Generic;
using Rambo.Gui.Carousel;

namespace Rambo.Gui
{
	/// <summary>
	/// Fills a scroller with one item per data entry; the factory creates the items inside the
	/// scroller's content, and onCreate (if any) runs on each new item before its Init.
	/// </summary>
	public class Carousel<T>
	{
		private readonly CarouselScroller _scroller;
		private readonly ICarouselFactory<T> _factory;
		private readonly Action<ICarouselItem<T>> _onCreate;
		private readonly List<ICarouselItem<T>> _items = new List<ICarouselItem<T>>();

		public Carousel(CarouselScroller scroller, ICarouselFactory<T> factory, Action<ICarouselItem<T>> onCreate = null)
		{
			_scroller = scroller;
			_factory = factory;
			_onCreate = onCreate;
		}

		public IList<ICarouselItem<T>> Items { get { return _items; } }

		/// <summary>
		/// Replaces the items shown by one item per entry, in order, and scrolls back to the start.
		/// </summary>
		public void Init(IEnumerable<T> data)
		{
			Clear();
			foreach (var entry in data)
			{
				var item = _factory.Create();
				if (_onCreate != null)
				{
					_onCreate(item);
				}
				item.Init(entry);
				_items.Add(item);
			}
			ResetScroller();
		}

		public void Clear()
		{
			foreach (var item in _items)
			{
				item.Clear();
				item.Destroy();
			}
			_items.Clear();
		}

		public void ResetScroller()
		{
			if (_scroller != null)
			{
				_scroller.ResetPosition();
			}
		}
	}
}
