/*
 * Extends MapItem with a required integer fuse. Dispatch lets MapItem try each change first and
 * then handles fuse alone, using a single string comparison instead of a switch.
 */
using System;
namespace lanvetor.rambo.gameData {
	public class HeroTomb : MapItem, elravan.clientapi.IDispatcher {
		
		
		public HeroTomb(object value) : base(value){
			unchecked {
				{
					// fuse is read without a presence check, and the double from getField_f is
					// truncated by the cast, e.g. 3.0 becomes 3.
					this._fuse = ((int) (global::haxe.lang.Runtime.getField_f(value, "fuse", 1136979873, true)) );
				}
				
			}
		}
		
		
		protected int _fuse;
		
		public event System.Action<int> fuseChanged;
		
		public int fuse {
			get {
				return this._get_fuse();
			}
		}
		
		
		protected int _get_fuse() {
			return this._fuse;
		}
		
		
		public override bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			unchecked {
				// MapItem handles its own keys first; only when it returns false does this class
				// look at the top key.
				if (base.Dispatch(path, value)) {
					return true;
				}
				
				string key = path.Pop();
				bool final = path.Count == 0;
				// fuse is the only key this class adds; anything else is pushed back and reported
				// as unhandled.
				if (string.Equals(key, "fuse")) {
					if (final) {
						this._fuse = global::haxe.lang.Runtime.toInt(value);
						if (this.fuseChanged != null) {
							this.fuseChanged(this._fuse);
						}
						
					}
					else {
						throw new global::System.Exception("Invalid change dispatch: fuse");
					}
					
				}
				else {
					path.Push(key);
					return false;
				}
				
				return true;
			}
		}
		
	}
}
