/*
 * Mirrors one Squad's unit type, counts and hero into read-only properties, and reports each
 * change through the onChange callback. The constructor copies the current values and subscribes
 * to the squad's units and hero events. SetUnits copies a units object and subscribes to its count
 * events. Dispose clears the callback and detaches from the squad.
 */
using Elravan.Locale;
using Rambo.SharedLogic;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using System;

namespace Rambo.Models
{
	public class SquadModel : IDisposable
	{
		/// <summary>
		/// Key of this squad in its owner's collection; SquadsModel passes it along with each
		/// change.
		/// </summary>
		internal readonly int _id;

		public Squad Squad { get; private set; }
		public string defId { get; private set; }
		public int count { get; private set; }
		public Nullable<int> trainingCount { get; private set; }
		public Nullable<int> heroId;

		private Action<SquadModel> _onChange;
		private HeroesModel _heroes;

		public SquadModel(HeroesModel heroes, Squad squad, int id, Action<SquadModel> onChange = null)
		{
			_heroes = heroes;
			_id = id;
			_onChange = onChange;

			Squad = squad;

			SetUnits(squad.units);

			heroId = squad.heroId;

			squad.unitsChanged += OnUnitsChanged;
			squad.heroIdChanged += OnHeroChanged;
		}

		private void OnUnitsChanged(SquadUnits value)
		{
			SetUnits(value);
			if (_onChange != null) _onChange(this);
		}

		private void OnHeroChanged(Nullable<int> _heroId)
		{
			heroId = _heroId;
			if (_onChange != null) _onChange(this);
		}

		private void OnUnitTrainingCountChanged(Nullable<int> value)
		{
			trainingCount = value;
			if (_onChange != null) _onChange(this);
		}
		private void OnUnitCountChanged(int value)
		{
			count = value;
			if (_onChange != null) _onChange(this);
		}

		public void SetUnits(SquadUnits units)
		{
			// A null units object resets the mirror to no type, zero count and no training count.
			if (units != null)
			{
				defId = units.defId;
				count = units.count;
				trainingCount = units.trainingCount;
				
				units.countChanged += OnUnitCountChanged;
				units.trainingCountChanged += OnUnitTrainingCountChanged;
			}
			else
			{
				defId = null;
				count = 0;
				trainingCount = null;
			}
		}



		/// <summary>
		/// A squad is non-empty if it holds a unit type with a count above zero, or has a hero that
		/// is not dead; the heroId must be present in the heroes model.
		/// </summary>
		public bool IsEmpty()
		{
			if (defId != null && count > 0)
			{
				return false;
			}
			if (heroId != null)
			{
				var hero = _heroes.Heroes[heroId.Value];
				if (!hero.Dead)
				{
					return false;
				}
			}
			return true;
		}

		public void Dispose()
		{
			_onChange = null;
			Squad.unitsChanged -= OnUnitsChanged;
			Squad.heroIdChanged -= OnHeroChanged;

		}
	}
}
