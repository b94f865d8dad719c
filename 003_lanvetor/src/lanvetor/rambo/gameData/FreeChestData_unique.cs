/*
 * Keeps the claimed list of a unique chest as an int array, converted element by element from a
 * dynamic array both at construction and when a change replaces it.
 */
using System;
using System.Collections.Generic;
using haxe.lang;
using haxe.root;
using elravan.clientapi;

namespace lanvetor.rambo.gameData{
	public class FreeChestData_unique : global::elravan.clientapi.IDispatcher{
		public FreeChestData_unique(object value){
			global::haxe.root.Array rawClaimed = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(value, "claimed", 1659936475, true)) );
			int i = rawClaimed.length;
			int[] claimedValues = new int[i];
			// The post-decrement loop fills from the last index down: for length 3 it writes 2, 1,
			// then 0. An empty array yields an empty int array.
			while (( i-- > 0 )){
				claimedValues[i] = global::haxe.lang.Runtime.toInt(rawClaimed.__get(i));
			}
			
			this._claimed = claimedValues;
		}
		
		public event global::System.Action<int[]> claimedChanged;
		
		protected int[] _claimed;
		
		public int[] claimed{
			get{
				return this._get_claimed();
			}
		}
		
		
		protected int[] _get_claimed(){
			return this._claimed;
		}
		
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value){
			string key = path.Pop();
			bool isLast = path.Count == 0;
			// Only claimed is known here, so a single comparison takes the place of a switch. The
			// array is a leaf and is only ever replaced whole.
			if (string.Equals(key, "claimed")){
				if (isLast){
					global::haxe.root.Array rawClaimed = ((global::haxe.root.Array) (value) );
					int i = rawClaimed.length;
					int[] claimedValues = new int[i];
					while (( i-- > 0 )){
						claimedValues[i] = global::haxe.lang.Runtime.toInt(rawClaimed.__get(i));
					}
					
					this._claimed = claimedValues;
					if (( this.claimedChanged != null )){
						this.claimedChanged(this._claimed);
					}
					
				}
				else{
					throw new global::System.Exception("Invalid change dispatch: claimed");
				}
				
			}
			else{
				path.Push(key);
				return false;
			}
			
			return true;
		}
		
	}
}
