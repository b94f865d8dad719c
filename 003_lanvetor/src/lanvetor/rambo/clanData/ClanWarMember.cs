/*
 * Holds one clan war member's record. The record is read once from a loosely typed object and then
 * kept current by change messages. The constructor copies each field, reading the optional ones
 * only when they are present. After that, Dispatch takes a stack of keys: it overwrites the field
 * named by the top key and raises that field's change event, or, for the two dictionary fields,
 * passes the rest of the path into the nested dictionary. The public properties only read the
 * protected fields through the _get_ methods. The helper classes at the end supply the identity
 * string delegates used whenever those dictionaries are built.
 */
using haxe.lang;
using haxe.root;

namespace lanvetor.rambo.clanData{
    /// <summary>
    /// Implements IDispatcher through Dispatch. Outside code gets read-only properties plus change
    /// events, so after construction every visible change arrives through Dispatch, apart from
    /// direct writes by subclasses to the protected fields.
    /// </summary>
    public   class ClanWarMember : global::elravan.clientapi.IDispatcher {
        /// <summary>
        /// value is read through the Haxe runtime's dynamic field access, so any object carrying
        /// these field names works. orderId, points, userId and warDamage are read unconditionally.
        /// The other five fields are guarded by Reflect.hasField and stay null when absent, which
        /// lets a reader tell an optional field that was never sent from one sent as zero.
        /// </summary>
        public ClanWarMember(object value){
            unchecked {
                if (global::haxe.root.Reflect.hasField(value, "attackTime")) {
                    this._attackTime = ((global::System.Nullable<double>) (global::haxe.lang.Runtime.toDouble(global::haxe.lang.Runtime.getField(value, "attackTime", 119764981, true))) );
                }
                
                if (global::haxe.root.Reflect.hasField(value, "attacksLeft")) {
                    // The dictionary is built from the raw attacksLeft value with two delegates: a
                    // string-to-string one that returns its key unchanged, and an object-to-int
                    // one. Each delegate instance is taken from a static __hx_current singleton.
                    // The ?? assignment creates it on first use and reuses it for every later
                    // ClanWarMember.
                    this._attacksLeft = new global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>(new global::System.Func<string, string>((global::lanvetor.rambo.clanData.ClanWarMember_new_692__Fun_2.__hx_current ?? (global::lanvetor.rambo.clanData.ClanWarMember_new_692__Fun_2.__hx_current = new global::lanvetor.rambo.clanData.ClanWarMember_new_692__Fun_2())).Delegate), new global::System.Func<object, int>((global::lanvetor.rambo.clanData.ClanWarMember_new_692__Fun_1.__hx_current ?? (global::lanvetor.rambo.clanData.ClanWarMember_new_692__Fun_1.__hx_current = new global::lanvetor.rambo.clanData.ClanWarMember_new_692__Fun_1())).Delegate), global::haxe.lang.Runtime.getField(value, "attacksLeft", 2116041042, true));
                }
                
                // getField_f yields a double and the (int) cast drops any fraction, so an incoming
                // 3.9 would be stored as 3. The same applies to points and warDamage.
                this._orderId = ((int) (global::haxe.lang.Runtime.getField_f(value, "orderId", 1940451337, true)) );
                this._points = ((int) (global::haxe.lang.Runtime.getField_f(value, "points", 1999508003, true)) );
                if (global::haxe.root.Reflect.hasField(value, "resourceReward")) {
                    // Built the same way as attacksLeft, but with its own pair of cached
                    // delegates; when the field is absent, resourceReward stays null.
                    this._resourceReward = new global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>(new global::System.Func<string, string>((global::lanvetor.rambo.clanData.ClanWarMember_new_692__Fun_0.__hx_current ?? (global::lanvetor.rambo.clanData.ClanWarMember_new_692__Fun_0.__hx_current = new global::lanvetor.rambo.clanData.ClanWarMember_new_692__Fun_0())).Delegate), new global::System.Func<object, int>((global::lanvetor.rambo.clanData.ClanWarMember_new_692__Fun.__hx_current ?? (global::lanvetor.rambo.clanData.ClanWarMember_new_692__Fun.__hx_current = new global::lanvetor.rambo.clanData.ClanWarMember_new_692__Fun())).Delegate), global::haxe.lang.Runtime.getField(value, "resourceReward", 927038173, true));
                }
                
                if (global::haxe.root.Reflect.hasField(value, "successfullDefenceCount")) {
                    // Only a present field is converted; when it is absent, the null default
                    // remains, unlike the plain int fields, which cannot be null.
                    this._successfullDefenceCount = ((global::System.Nullable<int>) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "successfullDefenceCount", 1098865425, true))) );
                }
                
                // Runtime.toString turns whatever type the userId field holds into a string, so a
                // numeric id arrives here as text.
                this._userId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "userId", 1106197254, true));
                this._warDamage = ((int) (global::haxe.lang.Runtime.getField_f(value, "warDamage", 291304375, true)) );
                if (global::haxe.root.Reflect.hasField(value, "winsCount")) {
                    // Same presence rule as successfullDefenceCount: absent means null, not zero.
                    this._winsCount = ((global::System.Nullable<int>) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "winsCount", 985454712, true))) );
                }
                
            }
        }
        
        
        /// <summary>
        /// Each change event is raised from Dispatch after its field has already been overwritten,
        /// and it carries the new value. The constructor raises none of them, so subscribers see
        /// only later changes.
        /// </summary>
        public   event global::System.Action<global::System.Nullable<int>> winsCountChanged;
        
        public   event global::System.Action<int> warDamageChanged;
        
        public   event global::System.Action<string> userIdChanged;
        
        public   event global::System.Action<global::System.Nullable<int>> successfullDefenceCountChanged;
        
        /// <summary>
        /// resourceRewardChanged and attacksLeftChanged fire only when the whole dictionary is
        /// replaced. A change forwarded into the dictionary by a longer path does not raise them
        /// here.
        /// </summary>
        public   event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>> resourceRewardChanged;
        
        public   event global::System.Action<int> pointsChanged;
        
        public   event global::System.Action<int> orderIdChanged;
        
        public   event global::System.Action<global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>> attacksLeftChanged;
        
        public   event global::System.Action<global::System.Nullable<double>> attackTimeChanged;
        
        /// <summary>
        /// None of the properties has a setter. Each returns its protected field through the
        /// matching _get_ method, so callers outside the class hierarchy can change values only
        /// through Dispatch.
        /// </summary>
        public   global::System.Nullable<int> winsCount {
            get {
                return this._get_winsCount();
            }
        }
        
        
        public   int warDamage {
            get {
                return this._get_warDamage();
            }
        }
        
        
        public   string userId {
            get {
                return this._get_userId();
            }
        }
        
        
        public   global::System.Nullable<int> successfullDefenceCount {
            get {
                return this._get_successfullDefenceCount();
            }
        }
        
        
        public   global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> resourceReward {
            get {
                return this._get_resourceReward();
            }
        }
        
        
        public   int points {
            get {
                return this._get_points();
            }
        }
        
        
        public   int orderId {
            get {
                return this._get_orderId();
            }
        }
        
        
        /// <summary>
        /// Dispatch reads this property, not the field, when it forwards a nested path into the
        /// dictionary.
        /// </summary>
        public   global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> attacksLeft {
            get {
                return this._get_attacksLeft();
            }
        }
        
        
        public   global::System.Nullable<double> attackTime {
            get {
                return this._get_attackTime();
            }
        }
        
        
        /// <summary>
        /// Backing fields are protected, so subclasses may read or write them directly. Such writes
        /// skip the change events.
        /// </summary>
        protected   global::System.Nullable<double> _attackTime;
        
        protected   global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> _attacksLeft;
        
        protected   global::System.Nullable<int> _winsCount;
        
        protected   int _warDamage;
        
        protected   int _orderId;
        
        protected   string _userId;
        
        protected   global::System.Nullable<int> _successfullDefenceCount;
        
        protected   global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> _resourceReward;
        
        protected   int _points;
        
        /// <summary>
        /// path holds the keys with the outermost one on top. To update entry "gold" of
        /// resourceReward, a caller pushes "gold" and then "resourceReward". Pop returns
        /// "resourceReward", one key remains, and that remainder goes to the dictionary. The method
        /// returns true once a known key is handled, and false with the stack restored when the key
        /// is unknown. Per Stack&lt;T&gt;, Pop on an empty stack throws InvalidOperationException.
        /// </summary>
        public   virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value){
            unchecked {
                string curKey = path.Pop();
                // True when more keys lie below the current one, meaning the change targets
                // something inside this field rather than the field itself. For a stack holding
                // only "winsCount", Count is 0 after the Pop, so the field is replaced.
                bool _hx_nextKey = path.Count > 0;
                switch (curKey) {
                    case "attackTime":
                    {
                        if (!_hx_nextKey) {
                            // A null value sets attackTime back to null instead of being
                            // converted, so an optional field can be cleared by a change.
                            this._attackTime = ((value == null) ? (default(global::System.Nullable<double>)) : ((global::System.Nullable<double>) (global::haxe.lang.Runtime.toDouble(value)) ));
                            if (this.attackTimeChanged != null) {
                                this.attackTimeChanged(this._attackTime);
                            }
                            
                        }
                        else {
                            // Scalar fields have nothing nested, so a longer path throws rather
                            // than being silently ignored.
                            throw new global::System.Exception("Invalid change dispatch: attackTime");
                        }
                        
                        break;
                    }
                    
                    
                    case "attacksLeft":
                    {
                        if (!_hx_nextKey) {
                            // A new dictionary replaces the old one. It is built as in the
                            // constructor, but with the Dispatch helper delegates, and a null
                            // value leaves the field null. Anyone still holding the previous
                            // dictionary keeps that instance, which no longer belongs to this
                            // member.
                            this._attacksLeft = ((value == null) ? (default(global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>)) : (new global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>(new global::System.Func<string, string>((global::lanvetor.rambo.clanData.ClanWarMember_Dispatch_692__Fun_2.__hx_current ?? (global::lanvetor.rambo.clanData.ClanWarMember_Dispatch_692__Fun_2.__hx_current = new global::lanvetor.rambo.clanData.ClanWarMember_Dispatch_692__Fun_2())).Delegate), new global::System.Func<object, int>((global::lanvetor.rambo.clanData.ClanWarMember_Dispatch_692__Fun_1.__hx_current ?? (global::lanvetor.rambo.clanData.ClanWarMember_Dispatch_692__Fun_1.__hx_current = new global::lanvetor.rambo.clanData.ClanWarMember_Dispatch_692__Fun_1())).Delegate), value)));
                            if (this.attacksLeftChanged != null) {
                                this.attacksLeftChanged(this._attacksLeft);
                            }
                            
                        }
                        else {
                            // The popped key stays removed, so the dictionary receives only the
                            // remaining keys. In the "gold" example, the stack now holds just
                            // "gold". attacksLeftChanged is not raised on this path.
                            this.attacksLeft.Dispatch(path, value);
                        }
                        
                        break;
                    }
                    
                    
                    case "orderId":
                    {
                        if (!_hx_nextKey) {
                            // orderId is a plain int, so there is no null branch here. The value
                            // goes straight through Runtime.toInt, as for points and warDamage.
                            this._orderId = global::haxe.lang.Runtime.toInt(value);
                            if (this.orderIdChanged != null) {
                                this.orderIdChanged(this._orderId);
                            }
                            
                        }
                        else {
                            throw new global::System.Exception("Invalid change dispatch: orderId");
                        }
                        
                        break;
                    }
                    
                    
                    case "points":
                    {
                        if (!_hx_nextKey) {
                            this._points = global::haxe.lang.Runtime.toInt(value);
                            if (this.pointsChanged != null) {
                                this.pointsChanged(this._points);
                            }
                            
                        }
                        else {
                            throw new global::System.Exception("Invalid change dispatch: points");
                        }
                        
                        break;
                    }
                    
                    
                    case "resourceReward":
                    {
                        if (!_hx_nextKey) {
                            // Same replace-or-clear rule as attacksLeft, using the other pair of
                            // cached Dispatch delegates.
                            this._resourceReward = ((value == null) ? (default(global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>)) : (new global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>>(new global::System.Func<string, string>((global::lanvetor.rambo.clanData.ClanWarMember_Dispatch_692__Fun_0.__hx_current ?? (global::lanvetor.rambo.clanData.ClanWarMember_Dispatch_692__Fun_0.__hx_current = new global::lanvetor.rambo.clanData.ClanWarMember_Dispatch_692__Fun_0())).Delegate), new global::System.Func<object, int>((global::lanvetor.rambo.clanData.ClanWarMember_Dispatch_692__Fun.__hx_current ?? (global::lanvetor.rambo.clanData.ClanWarMember_Dispatch_692__Fun.__hx_current = new global::lanvetor.rambo.clanData.ClanWarMember_Dispatch_692__Fun())).Delegate), value)));
                            if (this.resourceRewardChanged != null) {
                                this.resourceRewardChanged(this._resourceReward);
                            }
                            
                        }
                        else {
                            // Forwards the remaining keys, as for attacksLeft; only the
                            // dictionary's own handling reacts to the nested change.
                            this.resourceReward.Dispatch(path, value);
                        }
                        
                        break;
                    }
                    
                    
                    case "successfullDefenceCount":
                    {
                        if (!_hx_nextKey) {
                            // null clears the count, as with winsCount below.
                            this._successfullDefenceCount = ((value == null) ? (default(global::System.Nullable<int>)) : ((global::System.Nullable<int>) (global::haxe.lang.Runtime.toInt(value)) ));
                            if (this.successfullDefenceCountChanged != null) {
                                this.successfullDefenceCountChanged(this._successfullDefenceCount);
                            }
                            
                        }
                        else {
                            throw new global::System.Exception("Invalid change dispatch: successfullDefenceCount");
                        }
                        
                        break;
                    }
                    
                    
                    case "userId":
                    {
                        if (!_hx_nextKey) {
                            // Runtime.toString converts the value whatever its runtime type, so
                            // userIdChanged always receives a string or null.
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
                    
                    
                    case "warDamage":
                    {
                        if (!_hx_nextKey) {
                            this._warDamage = global::haxe.lang.Runtime.toInt(value);
                            if (this.warDamageChanged != null) {
                                this.warDamageChanged(this._warDamage);
                            }
                            
                        }
                        else {
                            throw new global::System.Exception("Invalid change dispatch: warDamage");
                        }
                        
                        break;
                    }
                    
                    
                    case "winsCount":
                    {
                        if (!_hx_nextKey) {
                            // Same null-clearing rule as the other nullable fields.
                            this._winsCount = ((value == null) ? (default(global::System.Nullable<int>)) : ((global::System.Nullable<int>) (global::haxe.lang.Runtime.toInt(value)) ));
                            if (this.winsCountChanged != null) {
                                this.winsCountChanged(this._winsCount);
                            }
                            
                        }
                        else {
                            throw new global::System.Exception("Invalid change dispatch: winsCount");
                        }
                        
                        break;
                    }
                    
                    
                    default:
                    {
                        // Pushing the key back returns the stack to its state before the call, so
                        // the caller can offer the same path elsewhere. Without this step, the
                        // outermost key would be lost.
                        path.Push(curKey);
                        return false;
                    }
                    
                }
                
                // Reached only after a known key was handled, including when the change was
                // forwarded into a dictionary.
                return true;
            }
        }
        
        
        /// <summary>
        /// The protected readers behind the public properties each return their field as it stands.
        /// </summary>
        protected   global::System.Nullable<double> _get_attackTime(){
            return this._attackTime;
        }
        
        
        protected   global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> _get_attacksLeft(){
            return this._attacksLeft;
        }
        
        
        protected   global::System.Nullable<int> _get_winsCount(){
            return this._winsCount;
        }
        
        
        protected   int _get_warDamage(){
            return this._warDamage;
        }
        
        
        protected   int _get_orderId(){
            return this._orderId;
        }
        
        
        protected   string _get_userId(){
            return this._userId;
        }
        
        
        protected   global::System.Nullable<int> _get_successfullDefenceCount(){
            return this._successfullDefenceCount;
        }
        
        
        protected   global::elravan.clientapi.DispatchingDictionary<string, int, global::System.Nullable<int>> _get_resourceReward(){
            return this._resourceReward;
        }
        
        
        protected   int _get_points(){
            return this._points;
        }
        
    }
    
    
    /// <summary>
    /// Supplies the string delegate used for resourceReward in the constructor. __hx_current holds
    /// one shared instance, filled lazily by the constructor's ?? assignment.
    /// </summary>
    public class ClanWarMember_new_692__Fun_0 : global::haxe.lang.Function {
        public   ClanWarMember_new_692__Fun_0() : base(1, 0) {
        }
        
        
        public static   global::lanvetor.rambo.clanData.ClanWarMember_new_692__Fun_0 __hx_current;
        
        /// <summary>
        /// Untyped entry point. When __fn_dyn1 is Runtime.undefined, the argument arrives as the
        /// number in __fn_float1; otherwise __fn_dyn1 is the argument. Either way, it is converted
        /// to a string before Delegate runs, so 5 arrives as its string form.
        /// </summary>
        public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
            unchecked {
                return this.Delegate(((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? global::haxe.lang.Runtime.toString(((object) (__fn_float1))) : global::haxe.lang.Runtime.toString(__fn_dyn1)));
            }
        }
        
        
        /// <summary>
        /// Identity: the key comes back unchanged, so the dictionary keeps the incoming key text as
        /// is.
        /// </summary>
        public   string Delegate(string k1){
            return k1;
        }
        
    }
    
    
    /// <summary>
    /// Same shape as the class above, used for attacksLeft in the constructor.
    /// </summary>
    public class ClanWarMember_new_692__Fun_2 : global::haxe.lang.Function {
        public   ClanWarMember_new_692__Fun_2() : base(1, 0) {
        }
        
        
        public static   global::lanvetor.rambo.clanData.ClanWarMember_new_692__Fun_2 __hx_current;
        
        /// <summary>
        /// Same undefined check as above: the numeric slot is used only when the dynamic slot is
        /// Runtime.undefined.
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
    /// Counterpart used when Dispatch rebuilds resourceReward; it keeps its own cached instance,
    /// separate from the constructor's.
    /// </summary>
    public class ClanWarMember_Dispatch_692__Fun_0 : global::haxe.lang.Function {
        public   ClanWarMember_Dispatch_692__Fun_0() : base(1, 0) {
        }
        
        
        public static   global::lanvetor.rambo.clanData.ClanWarMember_Dispatch_692__Fun_0 __hx_current;
        
        public override   object __hx_invoke1_o(double __fn_float1, object __fn_dyn1){
            unchecked {
                return this.Delegate(((__fn_dyn1 == global::haxe.lang.Runtime.undefined) ? global::haxe.lang.Runtime.toString(((object) (__fn_float1))) : global::haxe.lang.Runtime.toString(__fn_dyn1)));
            }
        }
        
        
        /// <summary>
        /// Returns the key unchanged, as the constructor's delegate does, so rebuilt and original
        /// dictionaries see the same keys.
        /// </summary>
        public   string Delegate(string k1){
            return k1;
        }
        
    }
    
    
    /// <summary>
    /// Counterpart used when Dispatch rebuilds attacksLeft.
    /// </summary>
    public class ClanWarMember_Dispatch_692__Fun_2 : global::haxe.lang.Function {
        public   ClanWarMember_Dispatch_692__Fun_2() : base(1, 0) {
        }
        
        
        public static   global::lanvetor.rambo.clanData.ClanWarMember_Dispatch_692__Fun_2 __hx_current;
        
        /// <summary>
        /// Converts either argument slot to a string, as in the helpers above.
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
