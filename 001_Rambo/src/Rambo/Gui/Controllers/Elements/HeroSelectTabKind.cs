/*
 * Tabs for hero selection: heroes, consumables and hero parts.
 */
namespace Rambo.Gui.Controllers.Elements
{
	public enum HeroSelectTabKind
	{
		Hero,
		Consumable,
		HeroPart
	}
}
