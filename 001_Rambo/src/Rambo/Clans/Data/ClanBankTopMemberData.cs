/*
 * Provides player rows for the clan bank top lists. The abstract base stores a player's donate
 * experience and turns it into a donate level through a static converter. Two subclasses add a
 * weekly figure, donated experience or speedup amount, write it into two UI labels with an icon
 * key, and sort by it. SetupClanDonateLevelConverter must be called before rows are created or
 * initialized, otherwise _donateLevel is not updated.
 */
using Rambo.Server;
using Rambo.Social;
using lanvetor.rambo.gameData;
using UnityEngine.UI;

namespace Rambo.Clans.Data {
    public abstract class ClanBankTopMemberData: PlayerGameData {
        private static System.Func<int, int> _clanDonateExpToLevelConverter;
        private int _donateExp;
        protected int _donateLevel;

        public abstract void SetValues(Text donateText, Text valueText, out string valueIconKey);

        protected ClanBankTopMemberData(string userId, PlayerInfoResult res) : base(userId, res) {
            SetClanDonateExp(res.ClanDonateExp);
        }

        public int Place { get; set; }

        private void SetClanDonateExp(int value) {
            _donateExp = value;
            if (_clanDonateExpToLevelConverter != null)
                _donateLevel = _clanDonateExpToLevelConverter(_donateExp);
        }
        
        public static void SetupClanDonateLevelConverter(System.Func<int, int> converter) {
            _clanDonateExpToLevelConverter = converter;
        }

        /// <summary>
        /// Re-reads donate experience from the player data, using 0 when it is null, and recomputes
        /// the level.
        /// </summary>
        public override void Init(PlayerData playerData) {
            base.Init(playerData);
            SetClanDonateExp(playerData.player.clanDonateExp.GetValueOrDefault());
        }
    }
    
    public class ClanDonateMemberData: ClanBankTopMemberData {

        public ClanDonateMemberData(string userId, int donateExp, PlayerInfoResult res) : base(userId, res) {
            WeekDonateExp = donateExp;
        }

        public int WeekDonateExp { get; private set; }

        public override void SetValues(Text donateText, Text valueText, out string valueIconKey) {
            // The label shows level plus one, so level 0 displays "1".
            donateText.text = (_donateLevel + 1).ToString();
            valueText.text = Utils.Formatter.SplitNumber(WeekDonateExp);
            valueIconKey = "save";
        }

        /// <summary>
        /// Sorts ascending by weekly amount. Ties use the negated ordinal, case-insensitive name
        /// comparison, so between equal amounts "Bob" sorts before "Ann". A row of any other type
        /// compares as equal.
        /// </summary>
        public override int CompareTo(PlayerGameData o) {
            var data = o as ClanDonateMemberData;
            if (data == null)
                return 0;
            var result = WeekDonateExp.CompareTo(data.WeekDonateExp);
            return result != 0 ? result : -string.Compare(Name, data.Name, System.StringComparison.OrdinalIgnoreCase);
        }
    }
    
    public class ClanSpeedupMemberData: ClanBankTopMemberData {

        public ClanSpeedupMemberData(string userId, long speedupAmount, PlayerInfoResult res) : base(userId, res) {
            WeekSpeedupAmount = speedupAmount;
        }
        
        public long WeekSpeedupAmount { get; private set; }

        public override void SetValues(Text donateText, Text valueText, out string valueIconKey) {
            donateText.text = (_donateLevel + 1).ToString();
            valueText.text = Rambo.Utils.Converter.MsToFormatedString(WeekSpeedupAmount);
            valueIconKey = "speedup";
        }

        /// <summary>
        /// Same ordering as the donate rows, but by weekly speedup amount.
        /// </summary>
        public override int CompareTo(PlayerGameData o) {
            var data = o as ClanSpeedupMemberData;
            if (data == null)
                return 0;
            var result = WeekSpeedupAmount.CompareTo(data.WeekSpeedupAmount);
            return result != 0 ? result : -string.Compare(Name, data.Name, System.StringComparison.OrdinalIgnoreCase);
        }

    }

}
