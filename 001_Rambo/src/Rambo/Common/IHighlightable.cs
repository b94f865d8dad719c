/*
 * Anything whose highlight can be switched on or off.
 */
namespace Rambo.Common
{
	public interface IHighlightable
	{
		void Highlight(bool highlight);
	}
}
