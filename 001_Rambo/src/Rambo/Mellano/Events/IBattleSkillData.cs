/*
 * Read-write amount and level pairs for each battle skill, carried as event data; the interface
 * has only properties and no behavior.
 */
namespace Rambo.Mellano.Events
{
	public interface IBattleSkillData
	{
        int ArtilleryAmt { get; set; }
		int ArtilleryLevel { get; set; }
		int NapalmAmt { get; set; }
		int NapalmLevel { get; set; }
		int FreezeAmt { get; set; }
		int FreezeLevel { get; set; }
		int MedkitAmt { get; set; }
		int MedkitLevel { get; set; }
		/// <summary>
		/// Flares alone have two amounts, FlareAmtOne and FlareAmtAll, and both share the single
		/// FlareLevel.
		/// </summary>
		int FlareAmtOne { get; set; }
        int FlareAmtAll { get; set; }
		int FlareLevel { get; set; }
		int SmokeAmt { get; set; }
		int SmokeLevel { get; set; }
		int EnrageAmt { get; set; }
		int EnrageLevel { get; set; }
		int ParatroopersAmt { get; set; }
		int ParatrooperLevel { get; set; }
	}
}
