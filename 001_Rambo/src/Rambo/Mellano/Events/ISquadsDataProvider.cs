/*
 * A flat read-write record of up to four hero slots, with base, attempt, defender and mana values.
 * Each slot is spread over separate id, level, army, amount, army upgrade and fusion properties,
 * so a slot is read or written across all six of its fields.
 */
namespace Rambo.Mellano.Events
{
    public interface ISquadsDataProvider
    {
        bool IsNpc { get; set; }
		int BaseLevel { get; set; }
		int BaseDefenseValue { get; set; }
		int AttemptNum { get; set; }
		/// <summary>
		/// Hero ids are nullable, so an empty slot can have a null id while its level, amount,
		/// upgrade and fusion ints still hold values.
		/// </summary>
		int? Hero1 { get; set; }
		int Hero1Level { get; set; }
		string Hero1Army { get; set; }
		int Hero1Amt { get; set; }
		int? Hero2 { get; set; }
		int Hero2Level { get; set; }
		string Hero2Army { get; set; }
		int Hero2Amt { get; set; }
		int? Hero3 { get; set; }
		int Hero3Level { get; set; }
		string Hero3Army { get; set; }
		int Hero3Amt { get; set; }
		int? Hero4 { get; set; }
		int Hero4Level { get; set; }
		string Hero4Army { get; set; }
		int Hero4Amt { get; set; }
		string ObjectType { get; set; }
        string DefenceUserId { get; set; }

		int Hero1ArmyUpgrade { get; set; }
		int Hero2ArmyUpgrade { get; set; }
		int Hero3ArmyUpgrade { get; set; }
		int Hero4ArmyUpgrade { get; set; }

		int Hero1Fusion { get; set; }
		int Hero2Fusion { get; set; }
		int Hero3Fusion { get; set; }
		int Hero4Fusion { get; set; }

        int ManaAmt { get; set; } 
    }
}
