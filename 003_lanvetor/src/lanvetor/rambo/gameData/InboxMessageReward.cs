/*
 * Defines small Haxe function objects that InboxReward and InvitesData use as key converters when
 * building their dispatching dictionaries. Each class keeps one shared instance in a static
 * __hx_current field that the calling code creates on first use and reuses afterwards. Every one
 * of them turns its single argument into a string and returns it unchanged.
 */
using System;
using haxe.lang;

#pragma warning disable 109


namespace lanvetor.rambo.gameData {
	/// <summary>
	/// Key converter used by InboxReward.Dispatch when it rebuilds the chests dictionary. The base
	/// call declares a one-argument function.
	/// </summary>
	public class InboxReward_Dispatch_692__Fun_2 : global::haxe.lang.Function {
		public InboxReward_Dispatch_692__Fun_2() : base(1, 0) {
		}
		
		
		/// <summary>
		/// Shared instance, null until the first caller creates and stores it. The callers do the
		/// lazy set-up, and nothing here prevents two threads from each creating one.
		/// </summary>
		public static global::lanvetor.rambo.gameData.InboxReward_Dispatch_692__Fun_2 __hx_current;
		
		
		/// <summary>
		/// When the dynamic argument is the Runtime.undefined sentinel, the argument arrived in the
		/// float slot, so that number is stringified instead.
		/// </summary>
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			string k = ((__fn_dyn1 == ((object) (global::haxe.lang.Runtime.undefined) )) ? global::haxe.lang.Runtime.toString(((object) (__fn_float1) )) : global::haxe.lang.Runtime.toString(__fn_dyn1));
			return this.Delegate(k);
		}
		
		
		/// <summary>
		/// Identity on strings; this is the method wrapped as Func&lt;string, string&gt; by the
		/// callers.
		/// </summary>
		public string Delegate(string k) {
			return k;
		}
		
	}
	
	
	/// <summary>
	/// Same key conversion as the class above, used by InboxReward.Dispatch for resources.
	/// </summary>
	public class InboxReward_Dispatch_692__Fun_0 : global::haxe.lang.Function {
		public InboxReward_Dispatch_692__Fun_0() : base(1, 0) {
		}
		
		
		public static global::lanvetor.rambo.gameData.InboxReward_Dispatch_692__Fun_0 __hx_current;
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			string k1 = ((__fn_dyn1 == ((object) (global::haxe.lang.Runtime.undefined) )) ? global::haxe.lang.Runtime.toString(((object) (__fn_float1) )) : global::haxe.lang.Runtime.toString(__fn_dyn1));
			return this.Delegate(k1);
		}
		
		
		public string Delegate(string k1) {
			return k1;
		}
		
	}
	
	
	/// <summary>
	/// Key converters used by the InboxReward constructor for chests (this class) and resources
	/// (the next).
	/// </summary>
	public class InboxReward_new_692__Fun_2 : global::haxe.lang.Function {
		public InboxReward_new_692__Fun_2() : base(1, 0) {
		}
		
		
		public static global::lanvetor.rambo.gameData.InboxReward_new_692__Fun_2 __hx_current;
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			string k = ((__fn_dyn1 == ((object) (global::haxe.lang.Runtime.undefined) )) ? global::haxe.lang.Runtime.toString(((object) (__fn_float1) )) : global::haxe.lang.Runtime.toString(__fn_dyn1));
			return this.Delegate(k);
		}
		
		
		public string Delegate(string k) {
			return k;
		}
		
	}
	
	
	public class InboxReward_new_692__Fun_0 : global::haxe.lang.Function {
		public InboxReward_new_692__Fun_0() : base(1, 0) {
		}
		
		
		public static global::lanvetor.rambo.gameData.InboxReward_new_692__Fun_0 __hx_current;
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			string k1 = ((__fn_dyn1 == ((object) (global::haxe.lang.Runtime.undefined) )) ? global::haxe.lang.Runtime.toString(((object) (__fn_float1) )) : global::haxe.lang.Runtime.toString(__fn_dyn1));
			return this.Delegate(k1);
		}
		
		
		public string Delegate(string k1) {
			return k1;
		}
		
	}
	
	
	/// <summary>
	/// Key converter used by InvitesData.Dispatch when it rebuilds the users dictionary.
	/// </summary>
	public class InvitesData_Dispatch_692__Fun_0 : global::haxe.lang.Function {
		public InvitesData_Dispatch_692__Fun_0() : base(1, 0) {
		}
		
		
		public static global::lanvetor.rambo.gameData.InvitesData_Dispatch_692__Fun_0 __hx_current;
		
		
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			string k = ((__fn_dyn1 == ((object) (global::haxe.lang.Runtime.undefined) )) ? global::haxe.lang.Runtime.toString(((object) (__fn_float1) )) : global::haxe.lang.Runtime.toString(__fn_dyn1));
			return this.Delegate(k);
		}
		
		
		public string Delegate(string k) {
			return k;
		}
		
	}
}
