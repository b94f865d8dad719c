/*
 * Parses the top-level tournament settings from a raw record: a promotion threshold, the ordered
 * list of leagues, a minimum player level and a nested reward-settings block. Each league is built
 * by TournamentLeagueDef, which in turn builds its rewards. The reward block is handed whole to
 * TournamentDef_rewardSettings, so one constructor call parses the whole tree. Every field here is
 * required, and none is checked with hasField first.
 */
namespace lanvetor.rambo.defData {
    using System;
    using Array = haxe.root.Array;

    public class TournamentDef {
        public TournamentDef(object value) {
            this._leaguePromoteMaxPositionPercent = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "leaguePromoteMaxPositionPercent", 1589326665, true));
            // Leagues keep the source order, so index i here is the i-th league in the raw list.
            // An empty list gives a zero-length array.
            Array rawLeagues = ((Array) (global::haxe.lang.Runtime.getField(value, "leagues", 191228388, true)) );
            TournamentLeagueDef[] leagues = new TournamentLeagueDef[rawLeagues.length];
            this._leagues = leagues;
            int index = 0;
            {
                int count = rawLeagues.length;
                
                while (index < count) {
                    int i = index++;
                    this._leagues[i] = new TournamentLeagueDef(rawLeagues.__get(i));
                }
            }
            
            this._minPlayerLevel = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "minPlayerLevel", 494233073, true));
            // The nested object is passed as is; its own constructor reads backupChestId and
            // maxPositionPercents from it.
            this._rewardSettings = new TournamentDef_rewardSettings(((object) (global::haxe.lang.Runtime.getField(value, "rewardSettings", 113826674, true)) ));
        }

        protected double _leaguePromoteMaxPositionPercent;

        public double leaguePromoteMaxPositionPercent => _get_leaguePromoteMaxPositionPercent();

        protected double _get_leaguePromoteMaxPositionPercent() {
            return this._leaguePromoteMaxPositionPercent;
        }

        protected TournamentLeagueDef[] _leagues;

        public TournamentLeagueDef[] leagues => _get_leagues();

        protected TournamentLeagueDef[] _get_leagues() {
            return this._leagues;
        }

        protected int _minPlayerLevel;

        public int minPlayerLevel => _get_minPlayerLevel();

        protected int _get_minPlayerLevel() {
            return this._minPlayerLevel;
        }

        protected TournamentDef_rewardSettings _rewardSettings;

        public TournamentDef_rewardSettings rewardSettings => _get_rewardSettings();

        protected TournamentDef_rewardSettings _get_rewardSettings() {
            return this._rewardSettings;
        }
    }
}
