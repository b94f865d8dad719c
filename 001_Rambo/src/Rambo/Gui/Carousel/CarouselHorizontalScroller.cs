namespace Rambo.Gui.Carousel
{
	/// <summary>
	/// A carousel scroller that moves left and right only; it starts at the left.
	/// </summary>
	public class CarouselHorizontalScroller : CarouselScroller
	{
		protected override void Awake()
		{
			base.Awake();
			horizontal = true;
			vertical = false;
		}
	}
}
