/*
 * Keeps the client copy of one offer: a start and end time, a starting session number and a list
 * of pack ids. The constructor reads all four from a raw object, and Dispatch later replaces
 * single fields by name, raising the matching change event. No field here holds nested data, so
 * any path deeper than one segment is rejected with an exception, and an unknown name is handed
 * back to the caller by returning false.
 */
namespace lanvetor.rambo.gameData {
	public class OfferData : global::elravan.clientapi.IDispatcher {
		public OfferData(object @value) {
			unchecked {
				// endTime and startTime are kept as raw doubles with no unit conversion.
				this._endTime = global::haxe.lang.Runtime.getField_f(@value, "endTime", 790726024, true);
				// The cast throws if packs is not an Array.
				global::haxe.root.Array _g = ((global::haxe.root.Array) (global::haxe.lang.Runtime.getField(@value, "packs", 1028269946, true)) );
				int _g1 = _g.length;
				string[] _g2 = new string[_g1];
				// Copies from the end toward the start; with 3 packs the loop writes indices 2, 1
				// and 0, so order is preserved and an empty array yields an empty string[].
				while (((_g1--) > 0)) {
					_g2[_g1] = global::haxe.lang.Runtime.toString(_g.__get(_g1));
				}
				
				this._packs = _g2;
				// The double is cast to int, which truncates toward zero (3.9 becomes 3), whereas
				// Dispatch converts with Runtime.toInt.
				this._startSession = ((int) (global::haxe.lang.Runtime.getField_f(@value, "startSession", 88341268, true)) );
				this._startTime = global::haxe.lang.Runtime.getField_f(@value, "startTime", 99632527, true);
			}
		}
		
		
		protected double _endTime;
		
		protected string[] _packs;
		
		protected int _startSession;
		
		protected double _startTime;
		
		public event global::System.Action<double> startTimeChanged;
		
		public double startTime {
			get {
				return this._get_startTime();
			}
		}
		
		
		public event global::System.Action<int> startSessionChanged;
		
		public int startSession {
			get {
				return this._get_startSession();
			}
		}
		
		
		public event global::System.Action<string[]> packsChanged;
		
		/// <summary>
		/// Returns the stored array itself, so changes a caller makes to it also change this
		/// object's state.
		/// </summary>
		public string[] packs {
			get {
				return this._get_packs();
			}
		}
		
		
		public event global::System.Action<double> endTimeChanged;
		
		public double endTime {
			get {
				return this._get_endTime();
			}
		}
		
		
		private static global::System.Collections.Generic.Dictionary<string, int> fieldIds;
		
		protected double _get_endTime() {
			unchecked {
				return this._endTime;
			}
		}
		
		
		protected string[] _get_packs() {
			unchecked {
				return this._packs;
			}
		}
		
		
		protected int _get_startSession() {
			unchecked {
				return this._startSession;
			}
		}
		
		
		protected double _get_startTime() {
			unchecked {
				return this._startTime;
			}
		}
		
		
		/// <summary>
		/// Same protocol as the other dispatchers: pop the field name, reject deeper paths, assign
		/// the new value, then raise that field's event with it.
		/// </summary>
		public virtual bool Dispatch(global::System.Collections.Generic.Stack<string> @path, object @value) {
			unchecked {
				string _g;
				_g = @path.Pop();
				bool _g1 = (@path.Count > 0);
				switch (_g) {
					case "endTime": 
					{
						if (!_g1) {
							this._endTime = global::haxe.lang.Runtime.toDouble(@value);
							{
								global::System.Action<double> _g3 = this.endTimeChanged;
								if ((_g3 is null)) {
									
								} else {
									global::System.Action<double> _hx_local_0 = this.endTimeChanged;
									_hx_local_0(this._endTime);
								}
								
							}
							
						} else {
							throw new global::System.Exception("Invalid change dispatch: endTime");
						}
						
						break;
					}
					
					
					case "packs": 
					{
						if (!_g1) {
							// Each packs update builds a fresh string[] from the value instead of
							// editing the old array.
							global::haxe.root.Array _g31 = ((global::haxe.root.Array) (@value) );
							int _g6 = _g31.length;
							string[] _g7 = new string[_g6];
							while (((_g6--) > 0)) {
								_g7[_g6] = global::haxe.lang.Runtime.toString(_g31.__get(_g6));
							}
							
							this._packs = _g7;
							{
								global::System.Action<string[]> _g32 = this.packsChanged;
								if ((_g32 is null)) {
									
								} else {
									global::System.Action<string[]> _hx_local_1 = this.packsChanged;
									_hx_local_1(this._packs);
								}
								
							}
							
						} else {
							throw new global::System.Exception("Invalid change dispatch: packs");
						}
						
						break;
					}
					
					
					case "startSession": 
					{
						if (!_g1) {
							// Unlike the constructor, this path uses Runtime.toInt for the session
							// number.
							this._startSession = global::haxe.lang.Runtime.toInt(@value);
							{
								global::System.Action<int> _g33 = this.startSessionChanged;
								if ((_g33 is null)) {
									
								} else {
									global::System.Action<int> _hx_local_2 = this.startSessionChanged;
									_hx_local_2(this._startSession);
								}
								
							}
							
						} else {
							throw new global::System.Exception("Invalid change dispatch: startSession");
						}
						
						break;
					}
					
					
					case "startTime": 
					{
						if (!_g1) {
							this._startTime = global::haxe.lang.Runtime.toDouble(@value);
							{
								global::System.Action<double> _g34 = this.startTimeChanged;
								if ((_g34 is null)) {
									
								} else {
									global::System.Action<double> _hx_local_3 = this.startTimeChanged;
									_hx_local_3(this._startTime);
								}
								
							}
							
						} else {
							throw new global::System.Exception("Invalid change dispatch: startTime");
						}
						
						break;
					}
					
					
					default: 
					{
						// The unrecognised name is pushed back so the stack is left unchanged for
						// the caller.
						@path.Push(_g);
						return false;
					}
					
				}
				
				return true;
			}
		}
		
	}
}
