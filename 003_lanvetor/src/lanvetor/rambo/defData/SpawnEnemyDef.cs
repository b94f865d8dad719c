/*
 * Turns one loosely typed record into enemy spawn settings: two integer-keyed limit tables, an
 * ordered list of matchmaking offsets, an ordered list of per-level spawn ratios, and four scalar
 * numbers. All parsing happens once, in the constructor, which reads each field by name from the
 * raw object and converts it. Nothing is recomputed afterwards. Each public property forwards to a
 * protected getter that returns the stored field, so the dictionaries and arrays it hands out are
 * the same instances this object holds.
 */
namespace lanvetor.rambo.defData {
    using System;
    using System.Collections.Generic;
    using Reflect = haxe.root.Reflect;
    using Array = haxe.root.Array;
    using Std = haxe.root.Std;

    public class SpawnEnemyDef {
        public SpawnEnemyDef(object value) {
            {
                // The raw table is an object whose field names are numeric strings, and each name
                // becomes an int key. Example: fields "1" → 5 and "3" → 8 give the dictionary {1:
                // 5, 3: 8}.
                object rawLimits = global::haxe.lang.Runtime.getField(value, "enemiesLimit", 1596263605, true);
                Dictionary<int, int> limits = new Dictionary<int, int>();
                
                {
                    int i = 0;
                    Array keys = Reflect.fields(rawLimits);
                    
                    // Dictionary.Add throws on a repeated key, so two field names that parse to
                    // the same number abort the constructor. An object with no fields yields an
                    // empty dictionary.
                    while (i < keys.length) {
                        string key = global::haxe.lang.Runtime.toString(keys.__get(i));
                        ++i;
                        limits.Add(global::haxe.lang.Runtime.toInt(Std.parseInt(key)), global::haxe.lang.Runtime.toInt(Reflect.field(rawLimits, key)));
                    }
                }
                
                this._enemiesLimit = limits;
            }
            
            {
                // Same conversion as the table above, applied to the separate per-session limits.
                // The two tables are built independently and need not share keys.
                object rawSessionLimits = global::haxe.lang.Runtime.getField(value, "enemiesLimitInSession", 569208444, true);
                Dictionary<int, int> sessionLimits = new Dictionary<int, int>();
                
                {
                    int i = 0;
                    Array keys = Reflect.fields(rawSessionLimits);
                    
                    while (i < keys.length) {
                        string key = global::haxe.lang.Runtime.toString(keys.__get(i));
                        ++i;
                        sessionLimits.Add(global::haxe.lang.Runtime.toInt(Std.parseInt(key)), global::haxe.lang.Runtime.toInt(Reflect.field(rawSessionLimits, key)));
                    }
                }
                
                this._enemiesLimitInSession = sessionLimits;
            }
            
            this._levelToRealSpawn = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "levelToRealSpawn", 493906398, true));
            // The array is sized from the raw list and filled index for index, so entry order
            // matches the source. An empty list gives a zero-length array rather than null.
            Array rawSettings = ((Array) (global::haxe.lang.Runtime.getField(value, "matchmakingSettings", 248245939, true)) );
            LevelSpawnOffset[] settings = new LevelSpawnOffset[rawSettings.length];
            this._matchmakingSettings = settings;
            int settingIndex = 0;
            {
                int settingCount = rawSettings.length;
                
                while (settingIndex < settingCount) {
                    int current = settingIndex++;
                    this._matchmakingSettings[current] = new LevelSpawnOffset(rawSettings.__get(current));
                }
            }
            
            this._maximumNpcRating = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "maximumNpcRating", 880071902, true));
            this._secondsToSpawn = global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "secondsToSpawn", 427276801, true));
            // Built the same way as the matchmaking list: one LevelSpawnRatio per raw entry, in
            // source order.
            Array rawRatios = ((Array) (global::haxe.lang.Runtime.getField(value, "spawnPerLevel", 1439890626, true)) );
            LevelSpawnRatio[] ratios = new LevelSpawnRatio[rawRatios.length];
            this._spawnPerLevel = ratios;
            int ratioIndex = 0;
            {
                int ratioCount = rawRatios.length;
                
                while (ratioIndex < ratioCount) {
                    int current = ratioIndex++;
                    this._spawnPerLevel[current] = new LevelSpawnRatio(rawRatios.__get(current));
                }
            }
            
            this._spawnRnd = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "spawnRnd", 2035175853, true));
        }

        /// <summary>
        /// Keyed by the parsed integer names of the enemiesLimit field. Reading a key that was not
        /// in the source through the indexer throws KeyNotFoundException, so TryGetValue suits
        /// sparse tables.
        /// </summary>
        protected Dictionary<int, int> _enemiesLimit;

        public Dictionary<int, int> enemiesLimit => _get_enemiesLimit();

        protected Dictionary<int, int> _get_enemiesLimit() {
            return this._enemiesLimit;
        }

        protected Dictionary<int, int> _enemiesLimitInSession;

        public Dictionary<int, int> enemiesLimitInSession => _get_enemiesLimitInSession();

        protected Dictionary<int, int> _get_enemiesLimitInSession() {
            return this._enemiesLimitInSession;
        }

        protected int _levelToRealSpawn;

        public int levelToRealSpawn => _get_levelToRealSpawn();

        protected int _get_levelToRealSpawn() {
            return this._levelToRealSpawn;
        }

        protected LevelSpawnOffset[] _matchmakingSettings;

        public LevelSpawnOffset[] matchmakingSettings => _get_matchmakingSettings();

        protected LevelSpawnOffset[] _get_matchmakingSettings() {
            return this._matchmakingSettings;
        }

        protected int _maximumNpcRating;

        public int maximumNpcRating => _get_maximumNpcRating();

        protected int _get_maximumNpcRating() {
            return this._maximumNpcRating;
        }

        protected double _secondsToSpawn;

        public double secondsToSpawn => _get_secondsToSpawn();

        protected double _get_secondsToSpawn() {
            return this._secondsToSpawn;
        }

        protected LevelSpawnRatio[] _spawnPerLevel;

        public LevelSpawnRatio[] spawnPerLevel => _get_spawnPerLevel();

        protected LevelSpawnRatio[] _get_spawnPerLevel() {
            return this._spawnPerLevel;
        }

        protected int _spawnRnd;

        public int spawnRnd => _get_spawnRnd();

        protected int _get_spawnRnd() {
            return this._spawnRnd;
        }
    }
}
