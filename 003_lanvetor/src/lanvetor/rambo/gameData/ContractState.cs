/*
 * Holds one contract's state id and its start and end times, filled once from a payload object and
 * then kept in step by Dispatch. The constructor reads all three fields straight from the payload
 * with no presence checks. Dispatch pops one key and, when it is the final segment, converts the
 * value, stores it and raises that field's changed event with the stored value. ContractSlotData
 * forwards the rest of its path here, so the stack holds only the segments below this object.
 */
using System;
using System.Collections.Generic;
using haxe.lang;
using haxe.lang;
using elravan.clientapi;

namespace lanvetor.rambo.gameData{
	/// <summary>
	/// Contract state id with start and end times held as doubles; all three fields are required in
	/// the payload.
	/// </summary>
	public class ContractState : global::elravan.clientapi.IDispatcher{
		/// <summary>
		/// The times are read with getField_f, the numeric accessor, and stored as doubles
		/// directly; only stateId goes through toString.
		/// </summary>
		public ContractState(object value){
			this._endTime = global::haxe.lang.Runtime.getField_f(value, "endTime", 790726024, true);
			this._startTime = global::haxe.lang.Runtime.getField_f(value, "startTime", 99632527, true);
			this._stateId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "stateId", 912399436, true));
		}
		
		public event global::System.Action<string> stateIdChanged;
		
		public event global::System.Action<double> startTimeChanged;
		
		public event global::System.Action<double> endTimeChanged;
		
		protected double _endTime;
		
		protected double _startTime;
		
		protected string _stateId;
		
		public string stateId{
			get{
				return this._get_stateId();
			}
		}
		
		
		public double startTime{
			get{
				return this._get_startTime();
			}
		}
		
		
		public double endTime{
			get{
				return this._get_endTime();
			}
		}
		
		
		protected double _get_endTime(){
			return this._endTime;
		}
		
		
		protected double _get_startTime(){
			return this._startTime;
		}
		
		
		protected string _get_stateId(){
			return this._stateId;
		}
		
		
		/// <summary>
		/// Every field is a leaf, so only single-segment paths are accepted; a deeper path throws
		/// and an unknown key is pushed back and reported with false.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value){
			// isLast is computed after the pop. For a stack holding just "endTime", Count drops
			// from 1 to 0 and the branch sets the field. With "endTime" on top of one more
			// segment, Count is 1 and the branch throws.
			string key = path.Pop();
			bool isLast = path.Count == 0;
			switch (key){
				case "endTime":
				{
					if (isLast){
						// The field is stored before endTimeChanged fires, so a handler that reads
						// endTime sees the new value.
						this._endTime = global::haxe.lang.Runtime.toDouble(value);
						if (((global::System.Action<double>) (this.endTimeChanged) != null)){
							((global::System.Action<double>) (this.endTimeChanged) )( this._endTime );
						}
						
					}
					else{
						throw new global::System.Exception("Invalid change dispatch: endTime");
					}
					
					break;
				}
				
				
				case "startTime":
				{
					if (isLast){
						this._startTime = global::haxe.lang.Runtime.toDouble(value);
						if (((global::System.Action<double>) (this.startTimeChanged) != null)){
							((global::System.Action<double>) (this.startTimeChanged) )( this._startTime );
						}
						
					}
					else{
						throw new global::System.Exception("Invalid change dispatch: startTime");
					}
					
					break;
				}
				
				
				case "stateId":
				{
					if (isLast){
						this._stateId = global::haxe.lang.Runtime.toString(value);
						if (((global::System.Action<string>) (this.stateIdChanged) != null)){
							((global::System.Action<string>) (this.stateIdChanged) )( this._stateId );
						}
						
					}
					else{
						throw new global::System.Exception("Invalid change dispatch: stateId");
					}
					
					break;
				}
				
				
				default:
				{
					path.Push(key);
					return false;
				}
				
			}
			
			// True means this object applied the key, whether or not any handler was attached.
			return true;
		}
		
	}
}
