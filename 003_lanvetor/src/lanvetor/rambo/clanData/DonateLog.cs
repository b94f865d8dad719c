/*
 * Keeps one log entry made of a user id string, a time value and a string-keyed dictionary. The
 * entry is read from a loosely typed object and then updated by change paths. All three fields are
 * read without presence checks. Dispatch follows the same stack-of-keys rule as ClanWarMember: the
 * top key names the field, a one-key path replaces that field and raises its event, and a longer
 * path is forwarded into resources or rejected for the scalar fields. The two helper classes
 * supply the identity key delegate for the constructor and for Dispatch.
 */
using haxe.lang;
using haxe.root;

namespace lanvetor.rambo.clanData{
    /// <summary>
    /// Outside code sees read-only properties and events. After construction, values change only
    /// through Dispatch or through subclass writes to the protected fields.
    /// </summary>
    public   class DonateLog : global::elravan.clientapi.IDispatcher {
        public DonateLog(object value){
            unchecked {
                // resources is built without a Reflect.hasField check, from whatever getField
                // returns. The key delegate is an identity function, and both delegates come from
                // lazily created static singletons shared by every DonateLog.
                this._resources = new global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>(new global::System.Func<string, string>((global::lanvetor.rambo.clanData.DonateLog_new_692__Fun_0.__hx_current ?? (global::lanvetor.rambo.clanData.DonateLog_new_692__Fun_0.__hx_current = new global::lanvetor.rambo.clanData.DonateLog_new_692__Fun_0())).Delegate), new global::System.Func<object, int>((global::lanvetor.rambo.clanData.DonateLog_new_692__Fun.__hx_current ?? (global::lanvetor.rambo.clanData.DonateLog_new_692__Fun.__hx_current = new global::lanvetor.rambo.clanData.DonateLog_new_692__Fun())).Delegate), global::haxe.lang.Runtime.getField(value, "resources", 967890917, true));
                // time is kept as a double with no rounding, so fractional values survive.
                this._time = ((double) (global::haxe.lang.Runtime.getField_f(value, "time", 1291635725, true)) );
                // userId passes through Runtime.toString, so a non-string field still ends up as
                // text.
                this._userId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "userId", 1106197254, true));
            }
        }
        
        
        public   event global::System.Action<string> userIdChanged;
        
        /// <summary>
        /// timeChanged and userIdChanged fire only from Dispatch, after the field has been
        /// overwritten.
        /// </summary>
        public   event global::System.Action<double> timeChanged;
        
        /// <summary>
        /// Raised only when the whole dictionary is replaced; a nested change forwarded into
        /// resources does not raise it.
        /// </summary>
        public   event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>> resourcesChanged;
        
        public   string userId {
            get {
                return this._get_userId();
            }
        }
        
        
        public   double time {
            get {
                return this._get_time();
            }
        }
        
        
        /// <summary>
        /// Dispatch reads this property when it forwards a nested path.
        /// </summary>
        public   global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> resources {
            get {
                return this._get_resources();
            }
        }
        
        
        protected   global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> _resources;
        
        protected   double _time;
        
        protected   string _userId;
        
        /// <summary>
        /// Keys sit on the stack with the outermost on top. For ["resources", "wood"] with
        /// "resources" on top, Pop takes "resources", one key remains, and the stack now holding
        /// "wood" goes to resources.Dispatch. It returns true once a known key is handled, and
        /// false with the key pushed back otherwise.
        /// </summary>
        public   virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value){
            unchecked {
                string curKey = path.Pop();
                bool _hx_nextKey = path.Count > 0;
                switch (curKey) {
                    case "resources":
                    {
                        if (!_hx_nextKey) {
                            // There is no null branch here: value always goes into a new
                            // dictionary, which replaces the old instance for this log.
                            this._resources = new global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>(new global::System.Func<string, string>((global::lanvetor.rambo.clanData.DonateLog_Dispatch_692__Fun_0.__hx_current ?? (global::lanvetor.rambo.clanData.DonateLog_Dispatch_692__Fun_0.__hx_current = new global::lanvetor.rambo.clanData.DonateLog_Dispatch_692__Fun_0())).Delegate), new global::System.Func<object, int>((global::lanvetor.rambo.clanData.DonateLog_Dispatch_692__Fun.__hx_current ?? (global::lanvetor.rambo.clanData.DonateLog_Dispatch_692__Fun.__hx_current = new global::lanvetor.rambo.clanData.DonateLog_Dispatch_692__Fun())).Delegate), value);
                            if (this.resourcesChanged != null) {
                                this.resourcesChanged(this._resources);
                            }
                            
                        }
                        else {
                            // Only the remaining keys reach the dictionary, and resourcesChanged
                            // is not raised on this path.
                            this.resources.Dispatch(path, value);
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
                            // A scalar has nothing nested, so a deeper path throws instead of
                            // being dropped.
                            throw new global::System.Exception("Invalid change dispatch: time");
                        }
                        
                        break;
                    }
                    
                    
                    case "userId":
                    {
                        if (!_hx_nextKey) {
                            // Converted with Runtime.toString, as in the constructor.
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
                        // Restores the popped key so the caller's stack is left unchanged for
                        // another dispatcher.
                        path.Push(curKey);
                        return false;
                    }
                    
                }
                
                return true;
            }
        }
        
        
        /// <summary>
        /// Protected readers behind the public properties; each returns its field directly.
        /// </summary>
        protected   global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> _get_resources(){
            return this._resources;
        }
        
        
        protected   double _get_time(){
            return this._time;
        }
        
        
        protected   string _get_userId(){
            return this._userId;
        }
        
        
    }
    
    
    /// <summary>
    /// Supplies the identity key delegate for the constructor. __hx_current is filled on first use
    /// and then reused.
    /// </summary>
    public class DonateLog_new_692__Fun_0 : global::haxe.lang.Function {
        public   DonateLog_new_692__Fun_0() : base(1, 0) {
        }
        
        
        public static   global::lanvetor.rambo.clanData.DonateLog_new_692__Fun_0 __hx_current;
        
        /// <summary>
        /// Uses __fn_float1 only when __fn_dyn1 is Runtime.undefined, and converts the chosen
        /// argument to a string for Delegate.
        /// </summary>
        public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
            unchecked {
                return this.Delegate(((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? global::haxe.lang.Runtime.toString(((object) (__fn_float1))) : global::haxe.lang.Runtime.toString(__fn_dyn1)));
            }
        }
        
        
        public   string Delegate(string k){
            return k;
        }
        
    }
    
    
    /// <summary>
    /// Same identity delegate, kept as a separate cached instance for Dispatch.
    /// </summary>
    public class DonateLog_Dispatch_692__Fun_0 : global::haxe.lang.Function {
        public   DonateLog_Dispatch_692__Fun_0() : base(1, 0) {
        }
        
        
        public static   global::lanvetor.rambo.clanData.DonateLog_Dispatch_692__Fun_0 __hx_current;
        
        /// <summary>
        /// Same argument choice as the constructor's helper.
        /// </summary>
        public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
            unchecked {
                return this.Delegate(((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? global::haxe.lang.Runtime.toString(((object) (__fn_float1))) : global::haxe.lang.Runtime.toString(__fn_dyn1)));
            }
        }
        
        
        public   string Delegate(string k){
            return k;
        }
        
    }
    
}
