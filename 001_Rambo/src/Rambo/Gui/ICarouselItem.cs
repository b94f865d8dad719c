/*
 * A carousel element holding TData and a RectTransform, with Init, Clear and Destroy.
 */
using UnityEngine;

namespace Rambo.Gui
{
	public interface ICarouselItem<TData>
	{
		TData Data
		{
			get;
		}

		RectTransform Rect
		{
			get;
		}

		void Init(TData data);

		void Clear();

		void Destroy();
	}
}
