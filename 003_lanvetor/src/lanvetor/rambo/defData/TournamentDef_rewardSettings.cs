/*
 * Holds the tournament reward block: a backup chest id string and a list of percentages, each
 * converted to a double.
 */
namespace lanvetor.rambo.defData {
    using System;
    using Array = haxe.root.Array;

    public class TournamentDef_rewardSettings {
        public TournamentDef_rewardSettings(object value) {
            this._backupChestId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "backupChestId", 735253722, true));
            Array rawPercents = ((Array) (global::haxe.lang.Runtime.getField(value, "maxPositionPercents", 853139099, true)) );
            double[] percents = new double[rawPercents.length];
            this._maxPositionPercents = percents;
            int index = 0;
            {
                int count = rawPercents.length;
                
                while (index < count) {
                    int i = index++;
                    this._maxPositionPercents[i] = global::haxe.lang.Runtime.toDouble(rawPercents.__get(i));
                }
            }
        }

        protected double[] _maxPositionPercents;

        /// <summary>
        /// Returns the stored array itself, so a caller that writes into it changes these settings
        /// for every other reader.
        /// </summary>
        public double[] maxPositionPercents => _get_maxPositionPercents();

        protected double[] _get_maxPositionPercents() {
            return this._maxPositionPercents;
        }

        protected string _backupChestId;

        public string backupChestId => _get_backupChestId();

        protected string _get_backupChestId() {
            return this._backupChestId;
        }
    }
}
