/*
 * A defense with an integer min and max range and a DPS figure; the optional skill modifier stats
 * default to null.
 */
namespace Rambo.Models
{
	public interface IDefenseModel
	{
		int MinRange { get; }
		int MaxRange { get; }
		float CalculateDPS(rambo.battle.MapObjectStats skillModifiers = null);
	}

}
