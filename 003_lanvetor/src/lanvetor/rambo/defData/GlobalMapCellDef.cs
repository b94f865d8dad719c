/*
 * Base definition of a global map cell, read from a dynamic object in a single constructor pass.
 * Only "coords" and "type" are read unconditionally. Every other field is guarded by
 * Reflect.hasField, and when absent its reference-typed backing field stays null. Nested objects
 * become RestrictionsDef instances or dictionaries, and the "openCells" array becomes a string
 * array. The subclasses here call this constructor through base(value) and then read their own
 * extra fields from the same object.
 */
using System;
using System.Collections.Generic;
using lanvetor.rambo.vector;

namespace lanvetor.rambo.defData {
	public class GlobalMapCellDef {
		public GlobalMapCellDef(object value) {
			if (haxe.root.Reflect.hasField(value, "battleReportIcon")) {
				this._battleReportIcon = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "battleReportIcon", 146553253, true));
			}
			if (haxe.root.Reflect.hasField(value, "buyRestriction")) {
				// Buy and fog restrictions share the RestrictionsDef type, each built from its own
				// nested object. A missing one stays null.
				this._buyRestriction = new RestrictionsDef(haxe.lang.Runtime.getField(value, "buyRestriction", 443260518, true));
			}
			if (haxe.root.Reflect.hasField(value, "captureTutorialStage")) {
				this._captureTutorialStage = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "captureTutorialStage", 903221722, true));
			}
			// Unlike its neighbours, coords is read without a presence check and wrapped in a
			// Vector.
			this._coords = new lanvetor.rambo.vector.Vector(haxe.lang.Runtime.getField(value, "coords", 1216652318, true));
			if (haxe.root.Reflect.hasField(value, "cost")) {
				object _g = haxe.lang.Runtime.getField(value, "cost", 1103412813, true);
				System.Collections.Generic.Dictionary<string, int> _g1 = new System.Collections.Generic.Dictionary<string, int>();
				int _g2 = 0;
				haxe.root.Array x = haxe.root.Reflect.fields(_g);
				// Each cost field maps a key to its integer value. A present but empty cost object
				// gives an empty dictionary, which callers can tell apart from a missing cost,
				// which is null.
				while (_g2 < x.length) {
					string n = haxe.lang.Runtime.toString(x.__get(_g2));
					 ++_g2;
					_g1.Add(n, haxe.lang.Runtime.toInt(haxe.root.Reflect.field(_g, n)));
				}
				this._cost = _g1;
			}
			if (haxe.root.Reflect.hasField(value, "fogRestriction")) {
				this._fogRestriction = new RestrictionsDef(haxe.lang.Runtime.getField(value, "fogRestriction", 1663583662, true));
			}
			// When present, location is copied field by field into a new dictionary, with each
			// value passed through Runtime.toString. When absent, the dictionary stays null.
			if (haxe.root.Reflect.hasField(value, "location")) {
				object _g3 = haxe.lang.Runtime.getField(value, "location", 1699114549, true);
				System.Collections.Generic.Dictionary<string, string> _g4 = new System.Collections.Generic.Dictionary<string, string>();
				int _g5 = 0;
				haxe.root.Array x1 = haxe.root.Reflect.fields(_g3);
				while (_g5 < x1.length) {
					string n1 = haxe.lang.Runtime.toString(x1.__get(_g5));
					 ++_g5;
					_g4.Add(n1, haxe.lang.Runtime.toString(haxe.root.Reflect.field(_g3, n1)));
				}
				this._location = _g4;
			}
			if (haxe.root.Reflect.hasField(value, "npcDefaultMapId")) {
				this._npcDefaultMapId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "npcDefaultMapId", 703682711, true));
			}
			if (haxe.root.Reflect.hasField(value, "npcPack")) {
				this._npcPack = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "npcPack", 1544020314, true));
			}
			if (haxe.root.Reflect.hasField(value, "openCells")) {
				haxe.root.Array _g6 = ((haxe.root.Array) (haxe.lang.Runtime.getField(value, "openCells", 921025639, true)) );
				int _g7 = _g6.length;
				string[] _g8 = new string[_g7];
				// The loop counts down from length-1 to 0. For three cells it writes indices 2, 1
				// and 0, so the array keeps the source order. An empty array skips the body and
				// gives a zero-length array.
				while (_g7-- > 0){
					_g8[_g7] = haxe.lang.Runtime.toString(_g6.__get(_g7));
				}
				this._openCells = _g8;
			}
			if (haxe.root.Reflect.hasField(value, "owner")) {
				this._owner = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "owner", 947296307, true));
			}
			if (haxe.root.Reflect.hasField(value, "prefabId")) {
				this._prefabId = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "prefabId", 1744026495, true));
			}
			// Type is read without a presence check, like coords. Each optional field above it
			// defaults to null when missing.
			this._type = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "type", 1292432058, true));
		}
		
		/// <summary>
		/// Backing fields are protected, so subclasses can read them directly instead of going
		/// through the getters.
		/// </summary>
		protected string _battleReportIcon;
		
		protected RestrictionsDef _buyRestriction;
		
		protected string _captureTutorialStage;
		
		protected lanvetor.rambo.vector.Vector _coords;
		
		protected System.Collections.Generic.Dictionary<string, int> _cost;
		
		protected RestrictionsDef _fogRestriction;
		
		protected System.Collections.Generic.Dictionary<string, string> _location;
		
		protected string _npcDefaultMapId;
		
		protected string _npcPack;
		
		protected string[] _openCells;
		
		protected string _owner;
		
		protected string _prefabId;
		
		protected string _type;
		
		public string type {
			get { return this._get_type(); }
		}
		
		public string prefabId {
			get { return this._get_prefabId(); }
		}
		
		public string owner {
			get { return this._get_owner(); }
		}
		
		/// <summary>
		/// Hands out the stored array, so writing into it changes this cell definition for every
		/// other reader.
		/// </summary>
		public string[] openCells {
			get { return this._get_openCells(); }
		}
		
		public string npcPack {
			get { return this._get_npcPack(); }
		}
		
		public string npcDefaultMapId {
			get { return this._get_npcDefaultMapId(); }
		}
		
		public System.Collections.Generic.Dictionary<string, string> location {
			get { return this._get_location(); }
		}
		
		public RestrictionsDef fogRestriction {
			get { return this._get_fogRestriction(); }
		}
		
		public System.Collections.Generic.Dictionary<string, int> cost {
			get { return this._get_cost(); }
		}
		
		public lanvetor.rambo.vector.Vector coords {
			get { return this._get_coords(); }
		}
		
		public string captureTutorialStage {
			get { return this._get_captureTutorialStage(); }
		}
		
		public RestrictionsDef buyRestriction {
			get { return this._get_buyRestriction(); }
		}
		
		public string battleReportIcon {
			get { return this._get_battleReportIcon(); }
		}
		
		protected string _get_battleReportIcon() {
			return this._battleReportIcon;
		}
		
		protected RestrictionsDef _get_buyRestriction() {
			return this._buyRestriction;
		}
		
		protected string _get_captureTutorialStage() {
			return this._captureTutorialStage;
		}
		
		protected lanvetor.rambo.vector.Vector _get_coords() {
			return this._coords;
		}
		
		protected System.Collections.Generic.Dictionary<string, int> _get_cost() {
			return this._cost;
		}
		
		protected RestrictionsDef _get_fogRestriction() {
			return this._fogRestriction;
		}
		
		protected System.Collections.Generic.Dictionary<string, string> _get_location() {
			return this._location;
		}
		
		protected string _get_npcDefaultMapId() {
			return this._npcDefaultMapId;
		}
		
		protected string _get_npcPack() {
			return this._npcPack;
		}
		
		protected string[] _get_openCells() {
			return this._openCells;
		}
		
		protected string _get_owner() {
			return this._owner;
		}
		
		protected string _get_prefabId() {
			return this._prefabId;
		}
		
		protected string _get_type() {
			return this._type;
		}
		
	}
}
