/*
 * Eight directions clockwise from Top, with None last; values are implicit from 0.
 */
namespace Rambo.Tutorial
{
	public enum ArrowTarget
	{
		Top,
		TopRight,
		Right,
		BottomRight,
		Bottom,
		BottomLeft,
		Left,
		TopLeft,
		None,
	}
}
