/*
 * Reads a cell restriction's optional fields from a dynamic object, and each missing field stays
 * null. The restriction goes through ViewTools.toView, so it becomes a RestrictionsDef only for a
 * non-null value; cellId and id are kept as strings.
 */
using System;

namespace lanvetor.rambo.defData {
	/// <summary>
	/// A restriction on a global map cell.
	/// </summary>
	public class CellRestriction {
		public CellRestriction(object value) {
			if (global::haxe.root.Reflect.hasField(value, "restriction")) {
				// A field that is present but null still yields null here, because toView skips
				// the factory on null input.
				this._restriction = global::lanvetor.ViewTools.toView<global::lanvetor.rambo.defData.RestrictionsDef>(global::haxe.lang.Runtime.getField(value, "restriction", 996864012, true), o => new global::lanvetor.rambo.defData.RestrictionsDef(o));
			}
			if (global::haxe.root.Reflect.hasField(value, "cellId")) {
				this._cellId = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "cellId", 75664925, true));
			}
			if (global::haxe.root.Reflect.hasField(value, "id")) {
				this._id = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(value, "id", 23515, true));
			}
		}
		
		
		protected global::lanvetor.rambo.defData.RestrictionsDef _restriction;
		
		public global::lanvetor.rambo.defData.RestrictionsDef restriction {
			get {
				return this._restriction;
			}
		}
		
		
		protected string _cellId;
		
		public string cellId {
			get {
				return this._cellId;
			}
		}
		
		
		protected string _id;
		
		public string id {
			get {
				return this._id;
			}
		}
		
		
	}
}
