using Elravan.Common;
using Rambo.SharedLogic;
using lanvetor.rambo.gameData;

namespace Rambo.GlobalMap
{
	/// <summary>
	/// The map item of a mine cell; a battle for it ends with the mine level update rather than
	/// the enemy base one.
	/// </summary>
	public class MineMapItem : GlobalMapItem
	{
		public MineMapItem(MineMapCell cell, ISharedLogic logic, DataCenter dataCenter, ITickScheduler tickScheduler)
			: base(cell, logic, dataCenter, tickScheduler)
		{
		}
	}
}
