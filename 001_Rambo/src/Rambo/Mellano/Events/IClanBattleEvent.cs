/*
 * Adds clan war fields to the squad data contract: war id and day, war points, naval id and HQ,
 * and a float destroy progress.
 */
namespace Rambo.Mellano.Events
{
    public interface IClanBattleEvent : ISquadsDataProvider
    {
		string UniqueClanWarId { get; set; }
        string WarDay { get; set; }

		int WarPoints { get; set; }

        string NavalId { get; set; }

        int NavalHq { get; set; }

        float DestroyProgress { get; set; }
    }
}
