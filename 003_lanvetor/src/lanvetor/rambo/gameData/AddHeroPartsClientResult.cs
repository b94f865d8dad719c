/*
 * Holds the result of adding hero parts. amount, result and wholeHero are required, while defId
 * and heroId are optional and stay null when missing. Dispatch applies changes addressed by a path
 * stack: scalar fields accept only a final key and raise their Changed event. result is either
 * rebuilt from a new object or, when more keys remain, passes the rest of the path to its own
 * Dispatch. A failed nested dispatch pushes "result" back, so the caller sees its path as it was
 * on entry, provided the nested dispatcher also restored what it popped.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using haxe.lang;
namespace lanvetor.rambo.gameData{
	public class AddHeroPartsClientResult : global::elravan.clientapi.IDispatcher {
		
		public AddHeroPartsClientResult(object value) {
			// The cast from getField_f truncates toward zero, so an amount of 4.9 is stored as 4.
			this._amount = ((int) (global::haxe.lang.Runtime.getField_f(value, "amount", 1426264536, true)) );
			if (global::haxe.root.Reflect.hasField(value, "defId")) {
				// defId is an optional string and stays a null reference when the key is absent.
				this._defId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "defId", 1461859584, true));
			}
			
			if (global::haxe.root.Reflect.hasField(value, "heroId")) {
				// heroId is optional and stays an empty Nullable when the key is absent, so 0 is
				// never taken to mean "missing".
				this._heroId = global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "heroId", 138734197, true));
			}
			
			// result is required and wrapped in its own type. A whole-object update replaces it,
			// while a deeper path is forwarded to it.
			this._result = new global::lanvetor.rambo.gameData.AddHeroPartsClientResult_result(global::haxe.lang.Runtime.getField(value, "result", 142895325, true));
			// wholeHero is required and converted with Runtime.toBool.
			this._wholeHero = global::haxe.lang.Runtime.toBool(global::haxe.lang.Runtime.getField(value, "wholeHero", 1483513041, true));
		}
		
		
		public event global::System.Action<bool> wholeHeroChanged;
		
		
		/// <summary>
		/// resultChanged is raised only when result is replaced as a whole. A change forwarded into
		/// the nested object does not raise it, so field-level updates are visible only through
		/// that nested object.
		/// </summary>
		public event global::System.Action<global::lanvetor.rambo.gameData.AddHeroPartsClientResult_result> resultChanged;
		
		
		public event global::System.Action<global::System.Nullable<int>> heroIdChanged;
		
		
		public event global::System.Action<string> defIdChanged;
		
		
		public event global::System.Action<int> amountChanged;
		
		
		public bool wholeHero {
			get {
				return this._get_wholeHero();
			}
			
		}
		
		
		public global::lanvetor.rambo.gameData.AddHeroPartsClientResult_result result {
			get {
				return this._get_result();
			}
			
		}
		
		
		public global::System.Nullable<int> heroId {
			get {
				return this._get_heroId();
			}
			
		}
		
		
		public string defId {
			get {
				return this._get_defId();
			}
			
		}
		
		
		public int amount {
			get {
				return this._get_amount();
			}
			
		}
		
		
		protected int _get_amount() {
			return this._amount;
		}
		
		
		protected string _get_defId() {
			return this._defId;
		}
		
		
		protected global::System.Nullable<int> _get_heroId() {
			return this._heroId;
		}
		
		
		protected global::lanvetor.rambo.gameData.AddHeroPartsClientResult_result _get_result() {
			return this._result;
		}
		
		
		protected bool _get_wholeHero() {
			return this._wholeHero;
		}
		
		
		/// <summary>
		/// Routes one change by popping a single key. Scalar keys must be the last on the stack or
		/// the case throws, while "result" is the only key that may carry a deeper path. Returns
		/// true when the change was applied here or by the nested object.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			string key = path.Pop();
			bool hasNestedPath = ( path.Count > 0 );
			switch (key) {
				case "amount":
				{
					if (hasNestedPath) {
						throw new global::System.Exception("Invalid change dispatch: amount");
					}
					
					this._amount = global::haxe.lang.Runtime.toInt(value);
					global::System.Action<int> handler = this.amountChanged;
					if (( handler != null )) {
						handler(this._amount);
					}
					
					break;
				}
				
				case "defId":
				{
					if (hasNestedPath) {
						throw new global::System.Exception("Invalid change dispatch: defId");
					}
					
					// A null value leaves defId as a null reference instead of converting it to
					// text.
					this._defId = ( (( value == null )) ? (default(string)) : (global::haxe.lang.Runtime.toString(value)) );
					global::System.Action<string> handler = this.defIdChanged;
					if (( handler != null )) {
						handler(this._defId);
					}
					
					break;
				}
				
				case "heroId":
				{
					if (hasNestedPath) {
						throw new global::System.Exception("Invalid change dispatch: heroId");
					}
					
					// A null value clears heroId to an empty Nullable, and handlers receive that
					// null.
					this._heroId = ( (( value == null )) ? (default(global::System.Nullable<int>)) : (global::haxe.lang.Runtime.toInt(value)) );
					global::System.Action<global::System.Nullable<int>> handler = this.heroIdChanged;
					if (( handler != null )) {
						handler(this._heroId);
					}
					
					break;
				}
				
				// Changes to fields inside result are forwarded to the nested dispatcher. A change
				// with no deeper path replaces the whole result object.
				case "result":
				{
					if (hasNestedPath) {
						// Example: a stack with "result" on top of one more key pops "result",
						// sees Count 1 and hands the remaining key to the nested object. If that
						// call returns false, "result" is pushed back and false is passed up.
						if (!((global::elravan.clientapi.IDispatcher) this._result).Dispatch(path, value)) {
							path.Push(key);
							return false;
						}
						
						// After a successful nested dispatch the case breaks without raising
						// resultChanged.
						break;
					}
					
					// A final "result" key builds a fresh wrapper from value, so references held
					// to the old result object no longer follow this instance.
					this._result = new global::lanvetor.rambo.gameData.AddHeroPartsClientResult_result(value);
					global::System.Action<global::lanvetor.rambo.gameData.AddHeroPartsClientResult_result> handler = this.resultChanged;
					if (( handler != null )) {
						handler(this._result);
					}
					
					break;
				}
				
				case "wholeHero":
				{
					if (hasNestedPath) {
						throw new global::System.Exception("Invalid change dispatch: wholeHero");
					}
					
					// wholeHero is converted with toBool and is a scalar, so a deeper path throws
					// above.
					this._wholeHero = global::haxe.lang.Runtime.toBool(value);
					global::System.Action<bool> handler = this.wholeHeroChanged;
					if (( handler != null )) {
						handler(this._wholeHero);
					}
					
					break;
				}
				
				default:
				{
					// Pushing the unknown key back keeps the stack intact for whichever dispatcher
					// handles it next.
					path.Push(key);
					return false;
				}
				
			}
			
			return true;
		}
		
		
		 protected int _amount;
		
		 protected string _defId;
		
		 protected global::System.Nullable<int> _heroId;
		
		 protected global::lanvetor.rambo.gameData.AddHeroPartsClientResult_result _result;
		
		 protected bool _wholeHero;
		
		 private static global::System.Collections.Generic.Dictionary<string, int> fieldIndex;
		
	}
}
