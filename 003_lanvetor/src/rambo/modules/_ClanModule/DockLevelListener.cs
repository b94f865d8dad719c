/*
 * Keeps self.levels.dock in the player storage in step with the dock on the map. Each callback
 * first looks up "MapItemDef." plus the item's defId in CastTools.defTypeRegistry and ignores
 * every item whose entry is not "DockDef". The stored value is -1 while the dock is still being
 * built and the item's level otherwise, and it is deleted when the dock is removed.
 * ClanModule.createClan refuses to create a clan when that value is missing or -1.
 */
using System;

using haxe.root;

namespace rambo.modules._ClanModule {
	public class DockLevelListener : haxe.lang.HxObject, haxe.lang.IHxObject, IMapChangeListener {
		
		public DockLevelListener(haxe.lang.EmptyObject empty) {
		}
		
		
		public DockLevelListener(elravan.core.DataStorage storage) {
			rambo.modules._ClanModule.DockLevelListener.__hx_ctor_rambo_modules__ClanModule_DockLevelListener(this, storage);
		}
		
		
		public static void __hx_ctor_rambo_modules__ClanModule_DockLevelListener(rambo.modules._ClanModule.DockLevelListener __hx_this, elravan.core.DataStorage storage) {
			__hx_this.storage = storage;
		}
		
		
		/// <summary>
		/// This is the player storage written by every callback, set by the constructor.
		/// </summary>
		public elravan.core.DataStorage storage;
		
		/// <summary>
		/// A dock placed while in the "building" state records -1; in any other state it records
		/// its level, so a finished level 3 dock records 3.
		/// </summary>
		public virtual void itemAdded(object item) {
			if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.@field(global::rambo.CastTools.defTypeRegistry, haxe.lang.Runtime.concat("MapItemDef.", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", 1461859584, true))))), "DockDef")) {
				this.storage._set(new global::haxe.root.Array(new object[]{"self", "levels", "dock"}), ((object) (( string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(item, "state", 67859985, true), "stateId", 912399436, true)), "building") ? (-1) : (((int) (global::haxe.lang.Runtime.getField_f(item, "level", 1919096196, true)) )) )) ));
			}
			
		}
		
		
		/// <summary>
		/// Deleting the entry makes createClan read it as missing, which it rejects the same way as
		/// -1.
		/// </summary>
		public virtual void itemRemoved(object item) {
			if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.@field(global::rambo.CastTools.defTypeRegistry, haxe.lang.Runtime.concat("MapItemDef.", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", 1461859584, true))))), "DockDef")) {
				this.storage._delete(new global::haxe.root.Array(new object[]{"self", "levels", "dock"}));
			}
			
		}
		
		
		/// <summary>
		/// Writes the new level whatever the item's state, so a level change during construction
		/// replaces -1 with that level.
		/// </summary>
		public virtual void itemLevelChanged(object item, int oldLevel) {
			if (string.Equals(global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.@field(global::rambo.CastTools.defTypeRegistry, haxe.lang.Runtime.concat("MapItemDef.", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", 1461859584, true))))), "DockDef")) {
				this.storage._set(new global::haxe.root.Array(new object[]{"self", "levels", "dock"}), ((object) (global::haxe.lang.Runtime.getField_f(item, "level", 1919096196, true)) ));
			}
			
		}
		
		
		/// <summary>
		/// Only a change away from "building" matters: when the old state was building, the current
		/// level is written over the -1 set at placement. Other state changes leave the value as it
		/// is.
		/// </summary>
		public virtual void itemStateChanged(object item, object oldState) {
			if (( string.Equals(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(oldState, "stateId", 912399436, true)), "building") && string.Equals(global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.@field(global::rambo.CastTools.defTypeRegistry, haxe.lang.Runtime.concat("MapItemDef.", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", 1461859584, true))))), "DockDef") )) {
				this.storage._set(new global::haxe.root.Array(new object[]{"self", "levels", "dock"}), ((object) (global::haxe.lang.Runtime.getField_f(item, "level", 1919096196, true)) ));
			}
			
		}
		
		
		/// <summary>
		/// For dynamic writes, the hash for storage sets the field and other hashes go to the base
		/// class.
		/// </summary>
		public override   object __hx_setField(string @field, int hash, object value, bool handleProperties) {
			if ((hash == 1151917883)) {
				this.storage = ((elravan.core.DataStorage) (value) );
				return value;
			}
			else {
				return base.__hx_setField(@field, hash, value, handleProperties);
			}
			
		}
		
		
		/// <summary>
		/// For dynamic reads, callbacks come back as closures bound to this instance and storage
		/// comes back as its value.
		/// </summary>
		public override   object __hx_getField(string @field, int hash, bool throwErrors, bool isCheck, bool handleProperties) {
			if ((hash == 144021654)) {
				return new haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("itemStateChanged"), 144021654);
			}
			else {
				if ((hash == 698948995)) {
					return new haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("itemLevelChanged"), 698948995);
				}
				else {
					if ((hash == 1359125197)) {
						return new haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("itemRemoved"), 1359125197);
					}
					else {
						if ((hash == 472857261)) {
							return new haxe.lang.Closure(this, global::haxe.lang.Runtime.toString("itemAdded"), 472857261);
						}
						else {
							if ((hash == 1151917883)) {
								return this.storage;
							}
							else {
								return base.__hx_getField(@field, hash, throwErrors, isCheck, handleProperties);
							}
							
						}
						
					}
					
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Dynamic calls are routed to the four callbacks by hash, with oldLevel converted to an
		/// int; every routed call returns null.
		/// </summary>
		public override   object __hx_invokeField(string @field, int hash, global::haxe.root.Array dynargs) {
			if ((hash == 144021654)) {
				this.itemStateChanged(dynargs.__get(0), dynargs.__get(1));
			}
			else {
				if ((hash == 698948995)) {
					this.itemLevelChanged(dynargs.__get(0), global::haxe.lang.Runtime.toInt(dynargs.__get(1)));
				}
				else {
					if ((hash == 1359125197)) {
						this.itemRemoved(dynargs.__get(0));
					}
					else {
						if ((hash == 472857261)) {
							this.itemAdded(dynargs.__get(0));
						}
						else {
							return base.__hx_invokeField(@field, hash, dynargs);
						}
						
					}
					
				}
				
			}
			
			return default(object);
		}
		
		
		public override   void __hx_getFields(global::haxe.root.Array baseArr) {
			baseArr.push("storage");
			{
				base.__hx_getFields(baseArr);
			}
			
		}
		
		
	}
}
