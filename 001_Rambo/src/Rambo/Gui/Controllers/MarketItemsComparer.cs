/*
 * Sorts market item def ids for display, reading counts and limits from the map model. Item types
 * still below their build limit come first, ordered by higher marketWeight and then by those with
 * none built. Types at or above their limit come after them and are ordered by the headquarters
 * level needed for one more item.
 */
using System.Collections.Generic;
using lanvetor.rambo.defData;

namespace Rambo.Gui.Controllers
{
	internal class MarketItemsComparer : IComparer<string>
	{
		/// <summary>
		/// Returns the headquarters level required to own requiredCount items of defType.
		/// </summary>
		internal delegate int RequiredLevelHandler(string defType, int requiredCount);

		private DataCenter                         _dataCenter;
		private Dictionary<string, MapItemDef>     _mapItems;
		private RequiredLevelHandler				_requiredLevelHandler;

		public MarketItemsComparer(DataCenter dataCenter, Dictionary<string, MapItemDef> mapItems,
			RequiredLevelHandler handler)
		{
			_dataCenter = dataCenter;
			_mapItems = mapItems;
			_requiredLevelHandler = handler;
		}

		public int Compare(string a, string b)
		{
			// Both ids must be keys in _mapItems, otherwise the lookup throws.
			var defA = _mapItems[a];
			var defB = _mapItems[b];

			var countA = _dataCenter.MapModel.GetMapItemsCount(defA.type);
			var limitA = _dataCenter.MapModel.GetMapItemsLimit(defA.type);
			var countB = _dataCenter.MapModel.GetMapItemsCount(defB.type);
			var limitB = _dataCenter.MapModel.GetMapItemsLimit(defB.type);

			// True when more items of the type can still be built; count 2 with limit 3 gives
			// true.
			var isPassedLimitA = countA < limitA;
			var isPassedLimitB = countB < limitB;
			
			if (isPassedLimitA && !isPassedLimitB)
				return -1;
			if (!isPassedLimitA && isPassedLimitB)
				return 1;

			if (isPassedLimitA && isPassedLimitB)
			{
				// A missing weight counts as 0, so a weighted item sorts before an unweighted one.
				var weightA = defA.marketWeight ?? 0;
				var weightB = defB.marketWeight ?? 0;
				if (weightA > weightB)
					return -1;
				if (weightA < weightB)
					return 1;
				// When weights tie, a type with no items built sorts before one that has some.
				if (countA == 0 && countB > 0)
					return -1;
				if (countA > 0 && countB == 0)
					return 1;
				return 0;
			}
			if (!isPassedLimitA && !isPassedLimitB)
			{
				// Asks for the level needed to raise the count one past the current limit.
				var requiredLevelA = _requiredLevelHandler(defA.type, limitA + 1);
				var requiredLevelB = _requiredLevelHandler(defB.type, limitB + 1);

				var isSatisfiedA = _dataCenter.MapModel.HeadquartersLevel == requiredLevelA;
				var isSatisfiedB = _dataCenter.MapModel.HeadquartersLevel == requiredLevelB;

				// A type whose required level equals the current headquarters level sorts after
				// one whose level differs. Ties are then broken by the lower required level and
				// then by a zero count.
				if (!isSatisfiedA && isSatisfiedB)
					return -1;
				if (isSatisfiedA && !isSatisfiedB)
					return 1;
				if (requiredLevelA < requiredLevelB)
					return -1;
				if (requiredLevelA > requiredLevelB)
					return 1;

				if (countA == 0 && countB > 0)
					return -1;
				if (countA > 0 && countB == 0)
					return 1;
				return 0;
			}
			return 0;
		}
	}
}
