/*
 * Starts ticking from elapsed toward totalTime, both longs in one unit.
 */
namespace Rambo.Gui.Controllers.Elements
{
	public interface ITimeProgressBar
	{
		void StartTick(long totalTime, long elapsed);
	}
}
