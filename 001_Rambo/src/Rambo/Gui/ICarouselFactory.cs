/*
 * Makes new carousel items bound to data of type TData.
 */
namespace Rambo.Gui
{
	public interface ICarouselFactory<TData>
	{
		ICarouselItem<TData> Create();
	}
}
