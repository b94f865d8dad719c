using Elravan.Common;
using Rambo.Gui;
using lanvetor.rambo.defData;
using UnityEngine;

namespace Rambo.GlobalMap
{
	/// <summary>
	/// Puts on a world map cell object the view its cell calls for and initialises it: a cell
	/// nobody holds gets the plain view of its definition, the clan base its own view, the
	/// player's base and mines the home view, and other cells an enemy view (a player's, or the
	/// NPC's for equipment cells and cells an NPC holds).
	/// </summary>
	public class GlobalViewFactory
	{
		private readonly DataCenter _dataCenter;
		private readonly GuiManager _guiManager;
		private readonly ITickScheduler _tickScheduler;

		public GlobalViewFactory(DataCenter dataCenter, GuiManager guiManager, ITickScheduler tickScheduler)
		{
			_dataCenter = dataCenter;
			_guiManager = guiManager;
			_tickScheduler = tickScheduler;
		}

		public GlobalMapItemView Create(GameObject gameObject, GlobalMapCellDef cellDef, GlobalMapItem item)
		{
			if (item == null)
			{
				var plainView = gameObject.AddComponent<GlobalMapItemView>();
				plainView.Init(cellDef, _dataCenter);
				return plainView;
			}

			GlobalMapItemView view;
			if (item is ClanBaseMapItem)
			{
				view = gameObject.AddComponent<ClanBaseView>();
			}
			else if (item.IsOwn)
			{
				view = gameObject.AddComponent<HomeView>();
			}
			else if (cellDef is GlobalMapCellEquipDef || item.PlayerMapId == null)
			{
				view = gameObject.AddComponent<EquipView>();
			}
			else
			{
				view = gameObject.AddComponent<EnemyPlayerView>();
			}
			view.Init(item, _dataCenter, _guiManager, _tickScheduler);
			return view;
		}
	}
}
