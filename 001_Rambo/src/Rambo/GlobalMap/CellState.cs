/*
 * States a global map cell can be in; Open is zero.
 */
namespace Rambo.GlobalMap
{
	public enum CellState
	{

		Open,

		Available,

		Unavailable,

		Locked,

		Selected
	}
}
