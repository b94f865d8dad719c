/*
 * Tracks one regular free chest: a required index and time, plus optional claim and total counts.
 * It is built from a payload and then updated field by field through Dispatch. The optional counts
 * are Nullable<int> and are filled only when the payload has the field, so null means never
 * reported rather than zero. Dispatch pops one key and accepts only single-segment paths for all
 * four fields. It stores the converted value and raises that field's changed event; an unknown key
 * goes back on the stack and false is returned.
 */
using System;
using System.Collections.Generic;
using haxe.lang;
using haxe.lang;
using elravan.clientapi;

namespace lanvetor.rambo.gameData{
	/// <summary>
	/// Regular free chest progress. idx and time are required; claimCount and totalCount are
	/// optional and stay null when missing.
	/// </summary>
	public class FreeChestData_regular : global::elravan.clientapi.IDispatcher{
		public FreeChestData_regular(object value){
			if (global::haxe.root.Reflect.hasField(value, "claimCount")){
				// Nullable keeps "absent" apart from a count of zero.
				this._claimCount = ((global::System.Nullable<int>) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "claimCount", 126264243, true))) );
			}
			
			// idx and time are read with getField_f and cast, with no hasField check, so the
			// payload is expected to carry both.
			this._idx = ((int) (global::haxe.lang.Runtime.getField_f(value, "idx", 5243965, true)) );
			this._time = ((double) (global::haxe.lang.Runtime.getField_f(value, "time", 1291635725, true)) );
			// totalCount, like claimCount, is checked with hasField first; when it is missing, the
			// field keeps its default of null.
			if (global::haxe.root.Reflect.hasField(value, "totalCount")){
				this._totalCount = ((global::System.Nullable<int>) (global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(value, "totalCount", 1359231595, true))) );
			}
			
		}
		
		public event global::System.Action<global::System.Nullable<int>> totalCountChanged;
		
		public event global::System.Action<double> timeChanged;
		
		public event global::System.Action<int> idxChanged;
		
		public event global::System.Action<global::System.Nullable<int>> claimCountChanged;
		
		protected global::System.Nullable<int> _claimCount;
		
		protected int _idx;
		
		protected double _time;
		
		protected global::System.Nullable<int> _totalCount;
		
		public global::System.Nullable<int> totalCount{
			get{
				return this._get_totalCount();
			}
		}
		
		
		public double time{
			get{
				return this._get_time();
			}
		}
		
		
		public int idx{
			get{
				return this._get_idx();
			}
		}
		
		
		public global::System.Nullable<int> claimCount{
			get{
				return this._get_claimCount();
			}
		}
		
		
		protected global::System.Nullable<int> _get_claimCount(){
			return this._claimCount;
		}
		
		
		protected int _get_idx(){
			return this._idx;
		}
		
		
		protected double _get_time(){
			return this._time;
		}
		
		
		protected global::System.Nullable<int> _get_totalCount(){
			return this._totalCount;
		}
		
		
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value){
			// After the pop, Count is zero only when this key was the last segment. For a stack
			// with "idx" on top of one more segment, Count is 1 and the idx branch throws.
			string key = path.Pop();
			bool isLast = path.Count == 0;
			switch (key){
				case "claimCount":
				{
					if (isLast){
						// A null value clears the count to no value instead of zero; any other
						// value is converted with toInt.
						this._claimCount = ((value == null) ? default(global::System.Nullable<int>) : ((global::System.Nullable<int>) (((int) (global::haxe.lang.Runtime.toInt(value)) )) ));
						if (((global::System.Action<global::System.Nullable<int>>) (this.claimCountChanged) != null)){
							((global::System.Action<global::System.Nullable<int>>) (this.claimCountChanged) )( this._claimCount );
						}
						
					}
					else{
						throw new global::System.Exception("Invalid change dispatch: claimCount");
					}
					
					break;
				}
				
				
				case "idx":
				{
					if (isLast){
						// idx is not nullable, so the value is converted with toInt and stored
						// without any null check.
						this._idx = global::haxe.lang.Runtime.toInt(value);
						if (((global::System.Action<int>) (this.idxChanged) != null)){
							((global::System.Action<int>) (this.idxChanged) )( this._idx );
						}
						
					}
					else{
						throw new global::System.Exception("Invalid change dispatch: idx");
					}
					
					break;
				}
				
				
				case "time":
				{
					if (isLast){
						this._time = global::haxe.lang.Runtime.toDouble(value);
						if (((global::System.Action<double>) (this.timeChanged) != null)){
							((global::System.Action<double>) (this.timeChanged) )( this._time );
						}
						
					}
					else{
						throw new global::System.Exception("Invalid change dispatch: time");
					}
					
					break;
				}
				
				
				case "totalCount":
				{
					if (isLast){
						// Same null handling as claimCount: null means unknown, not zero.
						this._totalCount = ((value == null) ? default(global::System.Nullable<int>) : ((global::System.Nullable<int>) (((int) (global::haxe.lang.Runtime.toInt(value)) )) ));
						// totalCountChanged receives the nullable itself, so handlers must check
						// HasValue before reading the count.
						if (((global::System.Action<global::System.Nullable<int>>) (this.totalCountChanged) != null)){
							((global::System.Action<global::System.Nullable<int>>) (this.totalCountChanged) )( this._totalCount );
						}
						
					}
					else{
						throw new global::System.Exception("Invalid change dispatch: totalCount");
					}
					
					break;
				}
				
				
				default:
				{
					path.Push(key);
					// Returning false after the push tells the caller that this object did not
					// handle the key and that the stack is as it was.
					return false;
				}
				
			}
			
			// Reached only for a handled key, since each known branch either throws or breaks to
			// here.
			return true;
		}
		
	}
}
