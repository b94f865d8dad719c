/*
 * Holds one log record of five scalar fields, two doubles and three strings. The record is built
 * from a loosely typed object and kept current through change paths. The constructor reads every
 * field without presence checks. Dispatch works like PerkGradeResearch's: only a path of exactly
 * one known key is accepted, the field is overwritten through the runtime converters, and its
 * event is raised with the new value. Deeper paths throw, and unknown keys go back onto the stack
 * with a false result.
 */
using haxe.lang;
using haxe.root;

namespace lanvetor.rambo.clanData{
    /// <summary>
    /// Exposes values read-only; changes after construction arrive through Dispatch or subclass
    /// writes to the protected fields.
    /// </summary>
    public   class SpeedupLog : global::elravan.clientapi.IDispatcher {
        public SpeedupLog(object value){
            unchecked {
                // amount and time are kept as doubles, so fractional amounts are stored unrounded.
                this._amount = ((double) (global::haxe.lang.Runtime.getField_f(value, "amount", 1426264536, true)) );
                // target, type and userId pass through Runtime.toString, so non-string fields
                // still become text.
                this._target = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "target", 116192081, true));
                this._time = ((double) (global::haxe.lang.Runtime.getField_f(value, "time", 1291635725, true)) );
                this._type = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "type", 1292432058, true));
                this._userId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "userId", 1106197254, true));
            }
        }
        
        
        /// <summary>
        /// Each event fires from Dispatch only, after the field is overwritten, and receives the
        /// new value.
        /// </summary>
        public   event global::System.Action<string> userIdChanged;
        
        public   event global::System.Action<string> typeChanged;
        
        public   event global::System.Action<double> timeChanged;
        
        public   event global::System.Action<string> targetChanged;
        
        public   event global::System.Action<double> amountChanged;
        
        /// <summary>
        /// Properties have no setters; each reads its field through the matching protected _get_
        /// method.
        /// </summary>
        public   string userId {
            get {
                return this._get_userId();
            }
        }
        
        
        public   string type {
            get {
                return this._get_type();
            }
        }
        
        
        public   double time {
            get {
                return this._get_time();
            }
        }
        
        
        public   string target {
            get {
                return this._get_target();
            }
        }
        
        
        public   double amount {
            get {
                return this._get_amount();
            }
        }
        
        
        protected   double _amount;
        
        protected   string _target;
        
        protected   double _time;
        
        protected   string _type;
        
        protected   string _userId;
        
        /// <summary>
        /// For a stack holding just "amount" and value 2.5, Pop leaves nothing below, so _amount
        /// becomes 2.5, amountChanged(2.5) fires, and true is returned. Any extra key under a known
        /// key throws. An unknown top key is restored and false is returned, so the caller can try
        /// another dispatcher.
        /// </summary>
        public   virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value){
            unchecked {
                string curKey = path.Pop();
                // True when keys remain after the pop; every field here is scalar, so that case
                // always ends in an exception for a known key.
                bool _hx_nextKey = path.Count > 0;
                switch (curKey) {
                    case "amount":
                    {
                        if (!_hx_nextKey) {
                            this._amount = ((double) (global::haxe.lang.Runtime.toDouble(value)) );
                            if (this.amountChanged != null) {
                                this.amountChanged(this._amount);
                            }
                            
                        }
                        else {
                            // A scalar has no nested content, so a deeper path is rejected rather
                            // than ignored.
                            throw new global::System.Exception("Invalid change dispatch: amount");
                        }
                        
                        break;
                    }
                    
                    
                    case "target":
                    {
                        if (!_hx_nextKey) {
                            // Converted to a string, matching the constructor's handling.
                            this._target = global::haxe.lang.Runtime.toString(value);
                            if (this.targetChanged != null) {
                                this.targetChanged(this._target);
                            }
                            
                        }
                        else {
                            throw new global::System.Exception("Invalid change dispatch: target");
                        }
                        
                        break;
                    }
                    
                    
                    case "time":
                    {
                        if (!_hx_nextKey) {
                            this._time = ((double) (global::haxe.lang.Runtime.toDouble(value)) );
                            if (this.timeChanged != null) {
                                this.timeChanged(this._time);
                            }
                            
                        }
                        else {
                            throw new global::System.Exception("Invalid change dispatch: time");
                        }
                        
                        break;
                    }
                    
                    
                    case "type":
                    {
                        if (!_hx_nextKey) {
                            this._type = global::haxe.lang.Runtime.toString(value);
                            if (this.typeChanged != null) {
                                this.typeChanged(this._type);
                            }
                            
                        }
                        else {
                            throw new global::System.Exception("Invalid change dispatch: type");
                        }
                        
                        break;
                    }
                    
                    
                    case "userId":
                    {
                        if (!_hx_nextKey) {
                            this._userId = global::haxe.lang.Runtime.toString(value);
                            if (this.userIdChanged != null) {
                                this.userIdChanged(this._userId);
                            }
                            
                        }
                        else {
                            throw new global::System.Exception("Invalid change dispatch: userId");
                        }
                        
                        break;
                    }
                    
                    
                    default:
                    {
                        // Restores the popped key so the caller's stack is unchanged on a false
                        // result.
                        path.Push(curKey);
                        return false;
                    }
                    
                }
                
                // Reached only after one of the five known keys was applied.
                return true;
            }
        }
        
        
        /// <summary>
        /// Protected readers behind the public properties; each returns its field directly.
        /// </summary>
        protected   double _get_amount(){
            return this._amount;
        }
        
        
        protected   string _get_target(){
            return this._target;
        }
        
        
        protected   double _get_time(){
            return this._time;
        }
        
        
        protected   string _get_type(){
            return this._type;
        }
        
        
        protected   string _get_userId(){
            return this._userId;
        }
        
    }
    
}
