/*
 * Tooltip animation state: none, fading in or fading out.
 */
namespace Rambo.Gui.Controllers.Elements.Tooltips
{
	public enum AnimationState
	{
		None,
		FadeIn,
		FadeOut
	}
}
