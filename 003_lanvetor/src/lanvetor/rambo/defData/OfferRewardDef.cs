/*
 * Parses the contents of an offer into five independently optional parts: builders, chests, hero
 * boost consumables, heroes and a real bonus. Each present key is turned into typed objects at
 * once, and absent ones leave their field null, so an empty source gives an object with every
 * property null. Arrays keep their source order.
 */
using haxe.lang;
using haxe.root;

namespace lanvetor.rambo.defData
{
	public class OfferRewardDef
	{
		public OfferRewardDef(object value)
		{
			if (Reflect.hasField(value, "builders"))
			{
				// builders is created through ChildClassFactory by class-name string instead of
				// with new; the explicit cast throws InvalidCastException if the factory returns
				// another type.
				_builders = (CommonOfferRewardDef) (ChildClassFactory.create<object>("lanvetor.rambo.defData.CommonOfferRewardDef", Runtime.getField(value, "builders", 1405410552, true)));
			}
			if (Reflect.hasField(value, "chests"))
			{
				// Filling back to front still puts source element i in slot i, so chest order
				// matches the record.
				Array chestSource = (Array) (Runtime.getField(value, "chests", 974865042, true));
				int chestIndex = chestSource.length;
				ChestOfferRewardDef[] chestItems = new ChestOfferRewardDef[chestIndex];
				while ((chestIndex--) > 0)
				{
					chestItems[chestIndex] = new ChestOfferRewardDef(chestSource.__get(chestIndex));
				}
				_chests = chestItems;
			}
			if (Reflect.hasField(value, "heroBoostConsumables"))
			{
				Array consumableSource = (Array) (Runtime.getField(value, "heroBoostConsumables", 758636583, true));
				int consumableIndex = consumableSource.length;
				HeroBoostConsumableOfferRewardDef[] consumableItems = new HeroBoostConsumableOfferRewardDef[consumableIndex];
				while ((consumableIndex--) > 0)
				{
					consumableItems[consumableIndex] = new HeroBoostConsumableOfferRewardDef(consumableSource.__get(consumableIndex));
				}
				_heroBoostConsumables = consumableItems;
			}
			if (Reflect.hasField(value, "heroes"))
			{
				Array heroSource = (Array) (Runtime.getField(value, "heroes", 138740456, true));
				int heroIndex = heroSource.length;
				HeroOfferRewardDef[] heroItems = new HeroOfferRewardDef[heroIndex];
				while ((heroIndex--) > 0)
				{
					heroItems[heroIndex] = new HeroOfferRewardDef(heroSource.__get(heroIndex));
				}
				_heroes = heroItems;
			}
			if (Reflect.hasField(value, "realBonus"))
			{
				// realBonus is a nullable int converted with Runtime.toInt, so an absent key stays
				// null rather than 0.
				_realBonus = Runtime.toInt(Runtime.getField(value, "realBonus", 985241185, true));
			}
		}

		public int ? realBonus
		{
			get { return _get_realBonus();}
		}

		public HeroOfferRewardDef[] heroes
		{
			get { return _get_heroes();}
		}

		public HeroBoostConsumableOfferRewardDef[] heroBoostConsumables
		{
			get { return _get_heroBoostConsumables();}
		}

		public ChestOfferRewardDef[] chests
		{
			get { return _get_chests();}
		}

		public CommonOfferRewardDef builders
		{
			get { return _get_builders();}
		}

		protected CommonOfferRewardDef _builders;

		protected ChestOfferRewardDef[] _chests;

		protected HeroBoostConsumableOfferRewardDef[] _heroBoostConsumables;

		protected HeroOfferRewardDef[] _heroes;

		protected int ? _realBonus;

		protected CommonOfferRewardDef _get_builders()
		{
			return _builders;
		}

		protected ChestOfferRewardDef[] _get_chests()
		{
			return _chests;
		}

		protected HeroBoostConsumableOfferRewardDef[] _get_heroBoostConsumables()
		{
			return _heroBoostConsumables;
		}

		protected HeroOfferRewardDef[] _get_heroes()
		{
			return _heroes;
		}

		protected int ? _get_realBonus()
		{
			return _realBonus;
		}
	}
}
