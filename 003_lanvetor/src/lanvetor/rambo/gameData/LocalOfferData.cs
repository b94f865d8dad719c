/*
 * Extends OfferData with an optional algorithms list of strings, read in the constructor after the
 * base fields. Dispatch claims only paths whose top key is algorithms and passes every other path
 * untouched to OfferData.Dispatch, so the base class sees its own key still on the stack.
 */
using System;

namespace lanvetor.rambo.gameData {
	/// <summary>
	/// The player's own offer: an offer whose packs were each chosen by an algorithm, named at the
	/// same index in algorithms.
	/// </summary>
	public class LocalOfferData : global::lanvetor.rambo.gameData.OfferData {
		public LocalOfferData(object value) : base(value) {
			if (global::haxe.root.Reflect.hasField(value, "algorithms")) {
				// Each element is converted with toString. The field stays null when the key is
				// absent.
				this._algorithms = global::lanvetor.ViewTools.toArray<string>(global::haxe.lang.Runtime.getField(value, "algorithms", 1005073700, true), x => global::haxe.lang.Runtime.toString(x));
			}
		}
		
		
		protected string[] _algorithms;
		
		public event global::System.Action<string[]> algorithmsChanged;
		
		public string[] algorithms {
			get {
				return this._algorithms;
			}
		}
		
		
		public override bool Dispatch(global::System.Collections.Generic.Stack<string> path, object value) {
			// Peek, rather than Pop, leaves the key in place for the base class when it is not
			// algorithms.
			if (path.Peek() != "algorithms") {
				return base.Dispatch(path, value);
			}
			path.Pop();
			if (path.Count > 0) {
				// algorithms is a leaf, so a deeper path such as algorithms then an index throws
				// here.
				throw new global::System.Exception("Invalid change dispatch: algorithms");
			}
			// The whole array is rebuilt from value, and algorithmsChanged fires with the new
			// array.
			this._algorithms = global::lanvetor.ViewTools.toArray<string>(value, x => global::haxe.lang.Runtime.toString(x));
			if (this.algorithmsChanged != null) {
				this.algorithmsChanged(this._algorithms);
			}
			return true;
		}
		
	}
}
