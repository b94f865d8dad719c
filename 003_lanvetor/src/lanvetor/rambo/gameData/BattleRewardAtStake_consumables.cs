/*
 * Keeps a count, an id and a random value for one entry. They are filled from a dynamic object at
 * construction and then changed only through Dispatch. Dispatch takes a stack of field names plus
 * a new value. When the top name matches a field and is the last name on the stack, that field is
 * overwritten and its Changed event is raised with the stored value.
 */
using System;
using System.Collections.Generic;

namespace lanvetor.rambo.gameData
{
	public class BattleRewardAtStake_consumables : global::elravan.clientapi.IDispatcher {
		
		/// <summary>
		/// Each field is read by name from value; count and random pass through toInt, and id
		/// passes through toString.
		/// </summary>
		public BattleRewardAtStake_consumables(object value) {
			unchecked {
				this._count = ((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField_f(value, "count", 1248019663, true))) );
				this._id = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "id", 23515, true));
				this._random = ((int) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField_f(value, "random", 932127235, true))) );
			}
		}
		
		
		public event global::System.Action<int> randomChanged;
		
		public event global::System.Action<string> idChanged;
		
		public event global::System.Action<int> countChanged;
		
		public int random {
			get {
				return this._get_random();
			}
		}
		
		
		public string id {
			get {
				return this._get_id();
			}
		}
		
		
		public int count {
			get {
				return this._get_count();
			}
		}
		
		
		protected int _count;
		
		protected string _id;
		
		protected int _random;
		
		protected int _get_count() {
			return this._count;
		}
		
		
		protected string _get_id() {
			return this._id;
		}
		
		
		protected int _get_random() {
			return this._random;
		}
		
		
		/// <summary>
		/// The stack must hold at least one name, because Stack.Pop throws on an empty stack.
		/// Example: a stack holding only "random" with value 7 sets _random to 7, calls
		/// randomChanged(7) and returns true.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			unchecked {
				string key = path.Pop();
				bool hasSubPath = ((int) (path.Count) ) > 0;
				switch (((string) (key) )) {
					case "count":{
						if ((!hasSubPath)) {
							this._count = global::haxe.lang.Runtime.toInt(value);
							if ((this.countChanged != null)) {
								this.countChanged(this._count);
							}
						}
						 else {
							// All three fields are leaves, so any deeper path throws instead of
							// being ignored.
							throw new global::System.Exception("Invalid change dispatch: count");
						}
						break;
					}
					
					
					case "id":{
						if ((!hasSubPath)) {
							this._id = global::haxe.lang.Runtime.toString(value);
							if ((this.idChanged != null)) {
								this.idChanged(this._id);
							}
						}
						 else {
							throw new global::System.Exception("Invalid change dispatch: id");
						}
						break;
					}
					
					
					case "random":{
						if ((!hasSubPath)) {
							this._random = global::haxe.lang.Runtime.toInt(value);
							if ((this.randomChanged != null)) {
								this.randomChanged(this._random);
							}
						}
						 else {
							throw new global::System.Exception("Invalid change dispatch: random");
						}
						break;
					}
					
					
					default:{
						// Pushing the key back leaves the stack as it was passed in, and false
						// tells the caller that nothing here took the change.
						path.Push(key);
						return false;
					}
					
				}
				
				return true;
			}
		}
		
	}
}
