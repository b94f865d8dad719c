/*
 * Clan base cell item that reports when the player's clan gains a map, which is its carrier. The
 * constructor watches for a clan, and then for that clan's map; when mapChanged fires,
 * ClanBaseCreated is raised. HasCarrier, ClanLogo and ClanLevel read the current clan and return
 * false or null when there is none.
 */
using System;
using UnityEngine;

using Rambo.SharedLogic;
using Rambo.Utils;

using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using lanvetor.rambo.clanData;

namespace Rambo.GlobalMap
{
	public class ClanBaseMapItem : GlobalMapItem
	{
		public event Action ClanBaseCreated;
		public ClanBaseMapItem(CarrierMapCell cell, ISharedLogic logic, DataCenter dataCenter, Elravan.Common.ITickScheduler tickScheduler) 
			: base(cell, logic, dataCenter, tickScheduler)
		{
			// With no clan yet, the item waits for ClanChanged. Otherwise it checks the existing
			// clan immediately.
			if (_logic.Clan == null)
			{
				_logic.ClanChanged += OnClanChanged;
			}
			else
			{
				OnClanChanged(_logic.Clan);
			}
		}

		public bool HasCarrier()
		{
			return _logic.Clan != null && _logic.Clan.map != null;
		}
		
		public int? ClanLogo
		{
			get
			{
				return _logic.Clan?.logo;
			}
		}

		public int? ClanLevel
		{
			get
			{
				return _logic.Clan != null ? _dataCenter.ClanManager.GetCurrentLevel() : (int?) null;
			}
		}

		public void GoToCarrier()
		{
			if (_logic.Clan != null)
			{

				GameStateManager.GoToOurCarrier();
			}
			else
			{
				Debug.LogError("No map - no carrier :(");
			}
		}

		private void OnClanChanged(ClanData clanData)
		{
			// The item subscribes to mapChanged only while the clan has no map. A clan that
			// already has one needs no later notice.
			if (clanData != null && clanData.map == null)
			{
				clanData.mapChanged += OnClanMapChanged;
			}
		}

		private void OnClanMapChanged(MapData map)
		{
			if (ClanBaseCreated != null)
			{
				ClanBaseCreated();
			}
		}
		
	}
}
