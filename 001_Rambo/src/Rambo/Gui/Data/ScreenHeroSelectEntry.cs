/*
 * Closed set of entry kinds for a hero selection screen. Chests, boost consumables and hero parts
 * carry a definition id and a count, a hero carries its id, and AddHero carries nothing. The
 * abstract base holds no data, so consumers tell entries apart by their runtime type.
 */
namespace Rambo.Gui.Data
{
	public abstract class ScreenHeroSelectEntry
	{
		public class Chest : ScreenHeroSelectEntry
		{
			public string DefId;
			public int Count;

			public Chest(string defId, int count)
			{
				DefId = defId;
				Count = count;
			}
		}

		public class Hero : ScreenHeroSelectEntry
		{
			public int HeroId;

			public Hero(int heroId)
			{
				HeroId = heroId;
			}
		}

		public class HeroBoostConsumable : ScreenHeroSelectEntry
		{
			public string DefId;
			public int Count;

			public HeroBoostConsumable(string defId, int count)
			{
				DefId = defId;
				Count = count;
			}
		}

		public class HeroPart : ScreenHeroSelectEntry
		{
			public string DefId;
			public int Count;

			public HeroPart(string defId, int count)
			{
				DefId = defId;
				Count = count;
			}
		}

		public class AddHero : ScreenHeroSelectEntry
		{
			public AddHero()
			{}
		}
	}
}
