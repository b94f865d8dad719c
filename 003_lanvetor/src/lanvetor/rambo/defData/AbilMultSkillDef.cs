/*
 * Extends MultiplierSkillDef with two string settings read from the same loosely typed object.
 * stat is required, while abil is read only when present and otherwise stays null. Both are fixed
 * after construction and exposed through read-only properties, with no change events defined in
 * this class.
 */
using haxe.lang;
using haxe.root;

namespace lanvetor.rambo.defData{
    public   class AbilMultSkillDef : global::lanvetor.rambo.defData.MultiplierSkillDef {
        /// <summary>
        /// base(value) runs first, so inherited fields are read before abil and stat.
        /// </summary>
        public AbilMultSkillDef(object value) : base(value) {
            unchecked {
                if (global::haxe.root.Reflect.hasField(value, "abil")) {
                    this._abil = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "abil", 1080584964, true));
                }
                
                // Read without a presence check, unlike abil, and converted with Runtime.toString.
                this._stat = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "stat", 1281090516, true));
            }
        }
        
        
        public   string stat {
            get {
                return this._get_stat();
            }
        }
        
        
        public   string abil {
            get {
                return this._get_abil();
            }
        }
        
        
        protected   string _abil;
        
        protected   string _stat;
        
        protected   string _get_stat(){
            return this._stat;
        }
        
        
        protected   string _get_abil(){
            return this._abil;
        }
        
    }
    
}
