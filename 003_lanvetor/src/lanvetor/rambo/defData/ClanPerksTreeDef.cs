/*
 * Turns a dynamic Haxe object into a parsed clan perks tree made of a title, the ids of the root
 * packs, and every pack keyed by its id. All parsing happens in the constructor, and after that
 * the properties only hand back the stored references.
 */
using System;
using System.Collections.Generic;
using haxe.lang;
using haxe.root;

namespace lanvetor.rambo.defData {
	public class ClanPerksTreeDef {
		
		public ClanPerksTreeDef(object value) {
			var packs = Runtime.getField(value, "packs", 1028269946, true);
			this._packs = new Dictionary<string, ClanPerksPackDef>();
			{
				var _g = 0;
				// Each field name of the packs object becomes a dictionary key with its own
				// ClanPerksPackDef, and Dictionary.Add throws if the same key is added twice.
				var _g1 = Reflect.fields(packs);
				while ((_g < _g1.length)) {
					var key = Runtime.toString(_g1.__get(_g));
					++_g;
					this._packs.Add(key, new ClanPerksPackDef(Reflect.field(packs, key)));
				}
			}
			var rootPackIdsData = ((haxe.root.Array)Runtime.getField(value, "rootPackIds", 869143773, true));
			// Root ids are copied in source order into a fixed-length array, so an empty source
			// array gives an empty array.
			var rootPackIds = new string[rootPackIdsData.length];
			for (var i = 0; i < rootPackIds.Length; i++) {
				rootPackIds[i] = Runtime.toString(rootPackIdsData.__get(i));
			}
			this._rootPackIds = rootPackIds;
			this._title = Runtime.toString(Runtime.getField(value, "title", 272307608, true));
		}
		
		public string title {
			get {
				return this._get_title();
			}
		}
		
		public string[] rootPackIds {
			get {
				return this._get_rootPackIds();
			}
		}
		
		public Dictionary<string, ClanPerksPackDef> packs {
			get {
				return this._get_packs();
			}
		}
		
		protected Dictionary<string, ClanPerksPackDef> _get_packs() {
			return this._packs;
		}
		
		protected string[] _get_rootPackIds() {
			return this._rootPackIds;
		}
		
		protected string _get_title() {
			return this._title;
		}
		
		protected Dictionary<string, ClanPerksPackDef> _packs;
		
		protected string[] _rootPackIds;
		
		protected string _title;
		
	}
}
