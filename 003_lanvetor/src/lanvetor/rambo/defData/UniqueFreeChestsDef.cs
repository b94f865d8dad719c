/*
 * Describes a free chest entry: a required chest id and dailySession number, plus an optional
 * description and an optional hidesChest id.
 */
namespace lanvetor.rambo.defData {
    using Reflect = haxe.root.Reflect;

    public class UniqueFreeChestsDef {
        public UniqueFreeChestsDef(object value) {
            // chest and dailySession are read without a presence check, unlike the two fields
            // below.
            this._chest = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "chest", 1169598145, true));
            this._dailySession = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "dailySession", 1228020861, true));
            
            // desc and hidesChest are read only when present and otherwise stay null, so callers
            // should handle null for both.
            if (Reflect.hasField(value, "desc")) {
                this._desc = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "desc", 1114005073, true));
            }
            
            if (Reflect.hasField(value, "hidesChest")) {
                this._hidesChest = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "hidesChest", 920635280, true));
            }
        }

        /// <summary>
        /// Holds the string exactly as read; this class does not check it against any other chest
        /// id.
        /// </summary>
        protected string _hidesChest;

        public string hidesChest => _get_hidesChest();

        protected string _get_hidesChest() {
            return this._hidesChest;
        }

        protected string _desc;

        public string desc => _get_desc();

        protected string _get_desc() {
            return this._desc;
        }

        protected int _dailySession;

        public int dailySession => _get_dailySession();

        protected int _get_dailySession() {
            return this._dailySession;
        }

        protected string _chest;

        public string chest => _get_chest();

        protected string _get_chest() {
            return this._chest;
        }
    }
}
