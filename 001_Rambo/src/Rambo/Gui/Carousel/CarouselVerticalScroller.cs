namespace Rambo.Gui.Carousel
{
	/// <summary>
	/// A carousel scroller that moves up and down only; it starts at the top.
	/// </summary>
	public class CarouselVerticalScroller : CarouselScroller
	{
		protected override void Awake()
		{
			base.Awake();
			horizontal = false;
			vertical = true;
		}
	}
}
