/*
 * Describes one league: its name and an ordered array of reward entries, each parsed by
 * TournamentLeagueRewardDef from the matching raw element.
 */
namespace lanvetor.rambo.defData {
    using System;
    using Array = haxe.root.Array;

    public class TournamentLeagueDef {
        public TournamentLeagueDef(object value) {
            this._name = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "name", 1224700491, true));
            // Both name and rewards are required. Rewards keep their raw order, so reward i comes
            // from element i of the source list, and an empty list leaves the league with a
            // zero-length array rather than null.
            Array rawRewards = ((Array) (global::haxe.lang.Runtime.getField(value, "rewards", 733865508, true)) );
            TournamentLeagueRewardDef[] rewards = new TournamentLeagueRewardDef[rawRewards.length];
            this._rewards = rewards;
            int index = 0;
            {
                int count = rawRewards.length;
                
                while (index < count) {
                    int i = index++;
                    this._rewards[i] = new TournamentLeagueRewardDef(rawRewards.__get(i));
                }
            }
        }

        protected TournamentLeagueRewardDef[] _rewards;

        public TournamentLeagueRewardDef[] rewards => _get_rewards();

        protected TournamentLeagueRewardDef[] _get_rewards() {
            return this._rewards;
        }

        protected string _name;

        public string name => _get_name();

        protected string _get_name() {
            return this._name;
        }
    }
}
