/*
 * Holds one record of four scalar fields: two string ids, an integer grade index and a double end
 * time. The record is read from a loosely typed object and then updated by change paths. The
 * constructor reads every field without presence checks. Dispatch pops the top key, and since no
 * field has nested content, only a path of exactly one known key succeeds. A longer path for a
 * known key throws, and an unknown key is pushed back and reported with false.
 */
using haxe.lang;
using haxe.root;

namespace lanvetor.rambo.clanData{
    /// <summary>
    /// All values are exposed read-only; Dispatch, or a subclass writing the protected fields, is
    /// the only route for later changes.
    /// </summary>
    public   class PerkGradeResearch : global::elravan.clientapi.IDispatcher {
        public PerkGradeResearch(object value){
            unchecked {
                // endTime stays a double with no rounding. gradeIndex on the next line is cast to
                // int, so an incoming 2.7 would be stored as 2.
                this._endTime = ((double) (global::haxe.lang.Runtime.getField_f(value, "endTime", 790726024, true)) );
                this._gradeIndex = ((int) (global::haxe.lang.Runtime.getField_f(value, "gradeIndex", 1799625403, true)) );
                // Both ids go through Runtime.toString, so numeric ids arrive as text.
                this._packId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "packId", 1670922004, true));
                this._treeId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "treeId", 1210281177, true));
            }
        }
        
        
        /// <summary>
        /// Each event fires from Dispatch after its field is overwritten, carrying the new value;
        /// construction raises none.
        /// </summary>
        public   event global::System.Action<string> treeIdChanged;
        
        public   event global::System.Action<string> packIdChanged;
        
        public   event global::System.Action<int> gradeIndexChanged;
        
        public   event global::System.Action<double> endTimeChanged;
        
        /// <summary>
        /// Properties have no setters and read through the protected _get_ methods.
        /// </summary>
        public   string treeId {
            get {
                return this._get_treeId();
            }
        }
        
        
        public   string packId {
            get {
                return this._get_packId();
            }
        }
        
        
        public   int gradeIndex {
            get {
                return this._get_gradeIndex();
            }
        }
        
        
        public   double endTime {
            get {
                return this._get_endTime();
            }
        }
        
        
        protected   double _endTime;
        
        protected   int _gradeIndex;
        
        protected   string _packId;
        
        protected   string _treeId;
        
        /// <summary>
        /// With a stack holding only "gradeIndex" and value 3, Pop leaves Count at 0, so
        /// _gradeIndex becomes 3, gradeIndexChanged(3) fires, and the method returns true. With
        /// "gradeIndex" on top of a further key, the same case throws. With "foo" on top, the key
        /// is pushed back and false is returned.
        /// </summary>
        public   virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value){
            unchecked {
                string curKey = path.Pop();
                bool _hx_nextKey = path.Count > 0;
                switch (curKey) {
                    case "endTime":
                    {
                        if (!_hx_nextKey) {
                            // Stored unrounded, as in the constructor.
                            this._endTime = ((double) (global::haxe.lang.Runtime.toDouble(value)) );
                            if (this.endTimeChanged != null) {
                                this.endTimeChanged(this._endTime);
                            }
                            
                        }
                        else {
                            throw new global::System.Exception("Invalid change dispatch: endTime");
                        }
                        
                        break;
                    }
                    
                    
                    case "gradeIndex":
                    {
                        if (!_hx_nextKey) {
                            // Runtime.toInt converts the dynamic value; there is no null branch
                            // because the field is a plain int.
                            this._gradeIndex = global::haxe.lang.Runtime.toInt(value);
                            if (this.gradeIndexChanged != null) {
                                this.gradeIndexChanged(this._gradeIndex);
                            }
                            
                        }
                        else {
                            throw new global::System.Exception("Invalid change dispatch: gradeIndex");
                        }
                        
                        break;
                    }
                    
                    
                    case "packId":
                    {
                        if (!_hx_nextKey) {
                            // Strings are converted with Runtime.toString, matching the
                            // constructor.
                            this._packId = global::haxe.lang.Runtime.toString(value);
                            if (this.packIdChanged != null) {
                                this.packIdChanged(this._packId);
                            }
                            
                        }
                        else {
                            throw new global::System.Exception("Invalid change dispatch: packId");
                        }
                        
                        break;
                    }
                    
                    
                    case "treeId":
                    {
                        if (!_hx_nextKey) {
                            this._treeId = global::haxe.lang.Runtime.toString(value);
                            if (this.treeIdChanged != null) {
                                this.treeIdChanged(this._treeId);
                            }
                            
                        }
                        else {
                            throw new global::System.Exception("Invalid change dispatch: treeId");
                        }
                        
                        break;
                    }
                    
                    
                    default:
                    {
                        // Puts the key back so the stack is exactly as the caller passed it.
                        path.Push(curKey);
                        return false;
                    }
                    
                }
                
                // Reached only after one of the four known keys was applied.
                return true;
            }
        }
        
        
        /// <summary>
        /// Protected readers behind the public properties, each returning its field.
        /// </summary>
        protected   double _get_endTime(){
            return this._endTime;
        }
        
        
        protected   int _get_gradeIndex(){
            return this._gradeIndex;
        }
        
        
        protected   string _get_packId(){
            return this._packId;
        }
        
        
        protected   string _get_treeId(){
            return this._treeId;
        }
        
    }
    
}
