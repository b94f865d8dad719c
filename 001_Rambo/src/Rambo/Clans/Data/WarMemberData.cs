/*
 * Captures one clan member's war figures for a given stage alongside their player data; Place is
 * set by whoever ranks the rows.
 */
using Rambo.Social;
using lanvetor.rambo.clanData;

namespace Rambo.Clans.Data {
    public class WarMemberData {

        public WarMemberData(PlayerGameData playerData, ClanWarMember warMember, string stage) {
            PlayerData = playerData;
            Damage = warMember.warDamage;
            // The stage must be a key of attacksLeft. Null defence counts become 0, and
            // FailedDefenses is taken from winsCount.
            AttacksAvailable = warMember.attacksLeft[stage];
            SuccessDefenses = warMember.successfullDefenceCount ?? 0;
            FailedDefenses = warMember.winsCount ?? 0;
        }

        public PlayerGameData PlayerData { get; private set; }

        public int Place { get; set; }

        public int Damage { get; private set; }

        public int AttacksAvailable { get; private set; }

        public int SuccessDefenses { get; private set; }

        public int FailedDefenses { get; private set; }

        public override string ToString() {
            return string.Format("\t{0}\n\t{1}\n\tExp:{2}\n\tDamage: {3}\n\tAttacksAvailable: {4}\n\tSuccessDefenses: {5}\n\tFailedDefenses: {6}",
                PlayerData.Name, PlayerData.PictureUrl, PlayerData.Experience, 
                Damage, AttacksAvailable, SuccessDefenses, FailedDefenses);
        }
    }
}
