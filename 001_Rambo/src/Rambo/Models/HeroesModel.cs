/*
 * Keeps HeroModel wrappers for three hero sets: the player's own heroes, the current map owner's
 * heroes, and clan heroes keyed by parsed owner id. Nothing is built until the shared logic raises
 * DataInited; OnInit then fills Heroes, subscribes to hero and owner changes, and points
 * OwnerHeroes at Heroes. Clan heroes are rebuilt on every ClanChanged, and live per-hero updates
 * are subscribed only for the player's own clan. Hero change events replace models and record ids
 * first seen this session. Dispose unsubscribes and disposes the models it holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using lanvetor;
using Rambo.SharedLogic;
using Rambo.Utils;
using elravan.clientapi;
using lanvetor.rambo.clanData;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using lanvetor.rambo.queries;
using UnityEngine;

namespace Rambo.Models
{
	public class HeroesModel : IDisposable
	{
		public event Action<HeroModel> HeroMapIdChanged;
		public virtual Dictionary<int, HeroModel> Heroes { get; private set; }
		public virtual Dictionary<int, HeroModel> OwnerHeroes { get; private set; }
		public virtual Dictionary<int, HeroModel> ClanHeroes { get; private set; }
		/// <summary>
		/// Carrier state takes precedence; otherwise visiting another player's map selects that
		/// owner's heroes.
		/// </summary>
		public Dictionary<int, HeroModel> CurrentLocationHeroes {
			get {
				if (GameStateManager.GameState.IsCarrier)
					return ClanHeroes;
				if(_logic.Data.map.owner != _logic.Data.self.userId)
					return OwnerHeroes;
				return Heroes;
			}
		}

		public event Action OnHeroesChanged;
		
		/// <summary>
		/// Only the keys matter; every value stored is true.
		/// </summary>
		private readonly Dictionary<int, bool> _currentSessionNewHeroes = new Dictionary<int, bool>();

		private readonly ISharedLogic _logic;
		private readonly DataCenter _dataCenter;
		private lanvetor.rambo.clanData.ClanDataBase _clanData;

		public HeroesModel(ISharedLogic logic, DataCenter dataCenter)
		{
			_logic = logic;
			_dataCenter = dataCenter;

			_logic.DataInited += OnInit;
			_logic.ClanChanged += InitClan;
		}

		public bool IsHeroAcquiredInCurrentSession(int heroId)
		{
			return _currentSessionNewHeroes.ContainsKey(heroId);
		}

		public void Dispose()
		{
			_logic.DataInited -= OnInit;
			_logic.ClanChanged -= InitClan;

			_logic.Data.ownerChanged -= OnOwnerChanged;
			_logic.Data.self.heroes.ItemChanged -= OnHeroChanged;

			// Setting the event to null drops all of its subscribers at once.
			HeroMapIdChanged = null;
			if (Heroes != null)
			{
				foreach(var hero in Heroes.Values)
				{
					hero.Dispose();
				}
				Heroes = null;
			}

			if (OwnerHeroes != null)
			{
				foreach(var hero in OwnerHeroes.Values)
				{
					hero.Dispose();
				}
				OwnerHeroes = null;
			}

			DisposeClanHeroes();
			DisposeClanData();
		}

		private void DisposeClanData()
		{
			if (_clanData != null)
			{
				_clanData.heroesChanged -= OnClanHeroesChanged;
				if (_clanData.heroes != null)
				{
					_clanData.heroes.ItemChanged -= OnClanHeroChanged;
				}
			}
		}

		private void DisposeClanHeroes()
		{
			if (ClanHeroes != null)
			{
				foreach (var hero in ClanHeroes.Values)
				{
					hero.Dispose();
				}
				ClanHeroes = null;
			}
		}

		public HeroModel GetHero(int? heroId)
		{
			// Needs OnInit to have run first, because Heroes is null until then.
			return heroId.HasValue && Heroes.ContainsKey(heroId.Value) ? Heroes[heroId.Value] : null;
		}

		public HeroActionData GetHeroAction(int? heroId)
		{
			// Free is the result for an unknown id or for a hero that is neither placed nor
			// assigned to a squad.
			var heroActionData = new HeroActionData();
			heroActionData.Type = HeroActionType.Free;
			if (heroId.HasValue && Heroes.ContainsKey(heroId.Value))
			{
				var hero = Heroes[heroId.Value];
				if (hero.Data.mapItemId.HasValue)
				{
					if (hero.Data.mapId == _logic.Data.self.primaryMap) // Whether the hero is placed on the main map or not. 
					{
						heroActionData.Type = HeroActionType.Base;
					}
					else
					{
						// A placement off the primary map counts as carrier if any clan hero sits
						// on the same map item, and as mine otherwise.
						if(_logic.Clan != null && _logic.Clan.heroes != null && _logic.Clan.heroes.Any(h => h.Value.mapItemId == hero.Data.mapItemId))
							heroActionData.Type = HeroActionType.Carrier;
						else
							heroActionData.Type = HeroActionType.Mine;
					}
					heroActionData.MapItemId = hero.Data.mapItemId;
					heroActionData.MapId = hero.Data.mapId;
				}
				else 
				{
					// An unplaced hero is looked for in the squads; if several match, the last one
					// in enumeration order wins.
					foreach (var squad in _dataCenter.SquadsModel.Squads)
					{
						if (squad.Value.heroId.HasValue && squad.Value.heroId.Value == heroId &&
						    squad.Value.heroId.HasValue)
						{
							heroActionData.Type = HeroActionType.Squad;
							heroActionData.SquadId = squad.Key;
						}
					}
				}
			}

			return heroActionData;
		}

		public ReturnType_calculateHeroStats CalculateHeroStats(string defId, int level, int fusion)
		{
			return _logic.Queries.CalculateHeroStats(defId, level, fusion);
		}

		protected void OnHeroChanged(int heroId, Hero heroData)
		{
			HeroModel model;
			// The old model is disposed and removed first, but model stays set, so only ids
			// without a previous model are marked new: a first arrival of hero 7 is marked, an
			// update to hero 7 is not.
			if (Heroes.TryGetValue(heroId, out model))
			{
				model.Dispose();
				Heroes.Remove(heroId);
			}

			// Null heroData means the hero was removed, so after the removal above only the change
			// event fires.
			if (heroData != null)
			{
				var newHero = new HeroModel(heroData, _logic, _dataCenter);
				if (model == null)
					_currentSessionNewHeroes[heroId] = true;
				Heroes[heroId] = newHero;

				// The handler captures newHero, so subscribers get the model built for this data
				// instance.
				heroData.mapIdChanged += (id) => {
					if (HeroMapIdChanged != null)
						HeroMapIdChanged(newHero);
				};
			}

			if (OnHeroesChanged != null)
			{
				OnHeroesChanged();
			}
		}

		private void OnInit(GameData gameData)
		{
			gameData.ownerChanged += OnOwnerChanged;
			gameData.self.heroes.ItemChanged += OnHeroChanged;
			Heroes = new Dictionary<int, HeroModel>();
			foreach(var h in gameData.self.heroes)
			{
				var heroId = h.Key;
				var heroData = h.Value;
				var newHero = new HeroModel(heroData, _logic, _dataCenter);
				Heroes[heroId] = newHero;

			    heroData.mapIdChanged += (id) => {
			        if (HeroMapIdChanged != null)
			            HeroMapIdChanged(newHero);
			    };
			}
			
			// Passing null makes OwnerHeroes the same dictionary as Heroes.
			OnOwnerChanged(null);
			// Local data can only be attached after Heroes has been filled.
			LoadLocalHeroesData();
		}

		public void InitClan(ClanDataBase clanData)
		{
			// The previous clan's models and subscriptions are cleared before the new clan data is
			// adopted.
			DisposeClanHeroes();
			DisposeClanData();
			
			if (clanData != null)
			{
				_clanData = clanData;
				if (_clanData.heroes != null)
				{
					// Heroes already loaded are built right away; for the own clan the code waits
					// for heroesChanged, and any other clan without heroes leaves ClanHeroes null.
					OnClanHeroesChanged(clanData.heroes);
				}
				else if(IsOwnClan())
				{ 
					_clanData.heroesChanged += OnClanHeroesChanged;
				}
			}
		}

		private bool IsOwnClan()
		{
			return _logic.Clan != null && _clanData != null && _clanData.id == _logic.Clan.id;
		}

		public bool IsOwnClanHero(int heroPlaceId)
		{
			if (!IsOwnClan())
			{
				return false;
			}
			// userId must parse as an int, and ClanHeroes must already exist, because it is
			// indexed by that id.
			var id = int.Parse(_logic.Data.self.userId);
			return ClanHeroes.ContainsKey(id) &&
			       ClanHeroes[id].Data.mapItemId == heroPlaceId;
		}

		private void OnClanHeroesChanged(Dictionary<string, Hero> heroes)
		{
			if (heroes != null)
			{
				// Each key must parse as an int, and ToDictionary throws if two keys parse to the
				// same number, such as "7" and "07".
				ClanHeroes = heroes.ToDictionary(kvp => int.Parse(kvp.Key),
					kvp => new HeroModel(kvp.Value, _logic, _dataCenter, false));

				// Only the own clan receives item-level updates.
				if (IsOwnClan())
				{
					_clanData.heroes.ItemChanged += OnClanHeroChanged;
				}
			}
		}

		private void OnClanHeroChanged(string ownerId, Hero hero)
		{
			var id = int.Parse(ownerId);
			// A null hero removes the entry; an unknown owner only logs a warning.
			if (hero == null)
			{
				if (ClanHeroes.ContainsKey(id))
				{
					ClanHeroes.Remove(id);
				}
				else
				{
					Debug.LogWarning("Trying delete hero of unexisting owner: " + ownerId);
				}
				return;
			}

			if (ClanHeroes == null)
			{
				ClanHeroes = new Dictionary<int, HeroModel>();
			}

			// The last argument tells whether the player's own heroes include this heroId.
			var model = new HeroModel(hero, _logic,
				_dataCenter, _logic.Data.self.heroes.ContainsKey(hero.heroId));
			// An existing owner's model is overwritten and a new owner is added.
			if (!ClanHeroes.ContainsKey(id))
			{
				ClanHeroes.Add(id, model);
			}
			else
			{
				ClanHeroes[id] = model;
			}
		}

		private void LoadLocalHeroesData()
		{
			// Only heroes present both in Heroes and in the saved data get local data; extra saved
			// entries are ignored.
			var localHeroesData = Preferences.LocalHeroesData;
			if (localHeroesData != null)
			{
				foreach (var hero in Heroes)
				{
					if(localHeroesData.ContainsKey(hero.Key))
						hero.Value.LocalData = localHeroesData[hero.Key];
				}
			}
		}
		
		public void SaveLocalHeroesData()
		{
			// Replaces the whole stored dictionary, so saved entries for heroes no longer in
			// Heroes are dropped.
			Preferences.LocalHeroesData = Heroes.ToDictionary(kvp => kvp.Key, kvp => kvp.Value.LocalData);
		}
		
		private void OnOwnerChanged(PlayerData owner)
		{
			// Models shared with Heroes belong to Heroes, so they are not disposed here.
			if (OwnerHeroes != null && OwnerHeroes != Heroes)
			{
				foreach(var hero in OwnerHeroes.Values)
				{
					hero.Dispose();
				}
			}
			// A null owner means the player is on their own map.
			OwnerHeroes = owner == null
				? Heroes
				: owner.heroes.ToDictionary(kvp => kvp.Key, kvp => new HeroModel(kvp.Value, _logic, _dataCenter, false));
		}

		public void MarkHeroesAsViewed()
		{
			// Saved afterwards so the viewed state persists.
			foreach(var hero in Heroes.Values)
				hero.View(false);
			
			SaveLocalHeroesData();
		}

		public int GetNewCount (bool showChests = true)
		{
			// With 2 new heroes and 3 chests the result is 5, or 2 when showChests is false.
			var newCount = Heroes.Values.Count (hero => hero.IsNew ());
			if(showChests && _logic.Data.self.chests != null)
				newCount += _logic.Data.self.chests.Count;
			
			return newCount;
		}
	}
}
