/*
 * Keeps a SquadModel for every squad in the player's data, keyed by training ground id, and raises
 * SquadChanged with that id and model. Squads is built only when DataInited fires, so lookups and
 * Dispose need the data to be initialized first. Changes inside a squad arrive through
 * OnSquadChanged; added, replaced or removed squads arrive through OnSquadItemChanged.
 */
using System;
using System.Collections.Generic;
using Elravan.SharedLogic;
using Rambo.SharedLogic;
using lanvetor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Models
{
	public class SquadsModel : IDisposable
	{
		private readonly ISharedLogic _logic;
		private readonly DataCenter _dataCenter;
		private event Action<int, SquadModel> _squadChanged;
		public event Action<int, SquadModel> SquadChanged
		{
			add { _squadChanged += value; }
			remove { _squadChanged -= value; }
		}
		public Dictionary<int, SquadModel> Squads { get; private set; }

		public SquadsModel(ISharedLogic logic, DataCenter dataCenter)
		{
			_logic = logic;
			_dataCenter = dataCenter;

			_logic.DataInited += OnDataInited;
		}

		public SquadModel GetSquadByTrainingGround(int groundId)
		{
			SquadModel squad;
			// TryGetValue leaves null for an unknown ground id, so callers get null instead of an
			// exception.
			Squads.TryGetValue(groundId, out squad);
			return squad;
		}

		public void Dispose()
		{
			_logic.Data.self.squads.ItemChanged -= OnSquadItemChanged;
			_logic.DataInited -= OnDataInited;

			_squadChanged = null;
			Squads.Clear();

		}

		private void OnDataInited(GameData gameData)
		{
			gameData.self.squads.ItemChanged += OnSquadItemChanged;
			Squads = new Dictionary<int, SquadModel>();
			foreach (var pair in gameData.self.squads)
			{
				Squads[pair.Key] = new SquadModel(_dataCenter.HeroesModel, pair.Value, pair.Key, OnSquadChanged);
			}
		}

		private void OnSquadChanged(SquadModel model)
		{
			if (_squadChanged != null)
			{
				_squadChanged(model._id, model);
			}
		}

		/// <summary>
		/// A null squad disposes and removes its model, then raises SquadChanged with a null model;
		/// otherwise a new model replaces the entry.
		/// </summary>
		private void OnSquadItemChanged(int groundId, Squad squad)
		{
			SquadModel model = null;
			if (squad == null)
			{
				if (Squads.ContainsKey(groundId))
				{
					Squads[groundId].Dispose();
				}
				Squads.Remove(groundId);
			}
			else
			{
				Squads[groundId] = model = new SquadModel(_dataCenter.HeroesModel, squad, groundId, OnSquadChanged);
			}
			if (_squadChanged != null)
			{
				_squadChanged(groundId, model);
			}
		}

	}
}
