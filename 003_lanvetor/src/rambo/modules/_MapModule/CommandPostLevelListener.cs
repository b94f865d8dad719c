/*
 * Reacts to map item level changes by granting an ability. When a command post's level changes,
 * the ability named in that level's definition is written under self/actions in context storage if
 * no entry exists yet, and that ability's tutorial is started. The other listener callbacks do
 * nothing. The remaining members expose the context field and the methods to the Haxe runtime by
 * name hash.
 */
using System;


namespace rambo.modules._MapModule
{
	public class CommandPostLevelListener : haxe.lang.HxObject, haxe.lang.IHxObject, global::rambo.modules.IMapChangeListener
	{
		public CommandPostLevelListener(haxe.lang.EmptyObject empty)
		{
		}
		
		
		/// <summary>
		/// defs, storage and modules.tutorial are read from this context on each level change.
		/// </summary>
		public CommandPostLevelListener(global::rambo.Context ctx)
		{
			global::rambo.modules._MapModule.CommandPostLevelListener.__hx_ctor_rambo_modules__MapModule_CommandPostLevelListener(this, ctx);
		}
		
		
		public static   void __hx_ctor_rambo_modules__MapModule_CommandPostLevelListener(global::rambo.modules._MapModule.CommandPostLevelListener __hx_this, global::rambo.Context ctx)
		{
			__hx_this.context = ctx;
		}
		
		
		public global::rambo.Context context;
		
		
		/// <summary>
		/// Additions, removals and state changes are ignored; only level changes have an effect.
		/// </summary>
		public virtual   void itemAdded(object item)
		{
		}
		
		
		public virtual   void itemRemoved(object item)
		{
		}
		
		
		public virtual   void itemStateChanged(object item, object oldState)
		{
		}
		
		
		/// <summary>
		/// Filters items by the type name the registry holds for "MapItemDef." plus the item's
		/// defId, and any name other than CommandPostDef returns early. The definition is then read
		/// from defs under mapItems/defId, and a missing one throws. oldLevel is not used: the
		/// item's current level indexes the levels array, so level 2 reads levels[2].
		/// </summary>
		public virtual   void itemLevelChanged(object item, int oldLevel)
		{
			if (!(string.Equals(global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.field(global::rambo.CastTools.defTypeRegistry, global::haxe.lang.Runtime.concat("MapItemDef.", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", 1461859584, true))))), "CommandPostDef")))
			{
				return ;
			}
			
			object @object = this.context.defs._get(new global::haxe.root.Array<object>(new object[]{"mapItems", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(item, "defId", 1461859584, true))}));
			if (@object == default(object))
			{
				throw global::haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/modules/MapModule.hx:669: characters 18-63)");
			}
			
			this.trySetAbilityFromDef(((global::haxe.root.Array<object>) (global::haxe.lang.Runtime.getField(global::rambo.CastTools.as_CommandPostDef(@object), "levels", 609205871, true)) )[((int) (global::haxe.lang.Runtime.getField_f(item, "level", 1919096196, true)) )]);
		}
		
		
		/// <summary>
		/// Does nothing if the level definition has no ability field, or if storage already holds
		/// an entry under self/actions for that ability. Repeated level changes therefore never
		/// reset the entry or restart its tutorial. A new entry holds the text "idle" and a numeric
		/// 0.
		/// </summary>
		public virtual   void trySetAbilityFromDef(object levelDef)
		{
			global::rambo.modules._MapModule.CommandPostLevelListener _gthis = this;
			if (global::haxe.root.Reflect.hasField(levelDef, "ability"))
			{
				string abilityName = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(levelDef, "ability", 761356714, true));
				if (_gthis.context.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "actions", abilityName})) == default(object))
				{
					_gthis.context.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "actions", abilityName}), new global::haxe.lang.DynamicObject(new int[]{912399436}, new object[]{"idle"}, new int[]{1919096196}, new double[]{((double) (0) )}));
					// The tutorial starts only together with the first write of the entry.
					_gthis.context.modules.tutorial.tryStartAbilityTutor(abilityName);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Runtime setter keyed by name hash; only context is handled here, and other hashes go to
		/// the base class.
		/// </summary>
		public override   object __hx_setField(string field, int hash, object @value, bool handleProperties)
		{
			switch (hash)
			{
				case 427267567:
				{
					this.context = ((global::rambo.Context) (@value) );
					return @value;
				}
				
				
				default:
				{
					return base.__hx_setField(field, hash, @value, handleProperties);
				}
				
			}
			
		}
		
		
		public override   object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 2094368120:
				{
					return new global::haxe.lang.Closure(this, "trySetAbilityFromDef", 2094368120);
				}
				
				
				case 698948995:
				{
					return new global::haxe.lang.Closure(this, "itemLevelChanged", 698948995);
				}
				
				
				case 144021654:
				{
					return new global::haxe.lang.Closure(this, "itemStateChanged", 144021654);
				}
				
				
				case 1359125197:
				{
					return new global::haxe.lang.Closure(this, "itemRemoved", 1359125197);
				}
				
				
				case 472857261:
				{
					return new global::haxe.lang.Closure(this, "itemAdded", 472857261);
				}
				
				
				case 427267567:
				{
					return this.context;
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		/// <summary>
		/// Dispatch by name hash: itemLevelChanged gets dynargs[1] converted through Runtime.toInt,
		/// and every callback returns null.
		/// </summary>
		public override   object __hx_invokeField(string field, int hash, global::haxe.root.Array<object> dynargs)
		{
			switch (hash)
			{
				case 2094368120:
				{
					this.trySetAbilityFromDef(dynargs[0]);
					break;
				}
				
				
				case 698948995:
				{
					this.itemLevelChanged(dynargs[0], ((int) (global::haxe.lang.Runtime.toInt(dynargs[1])) ));
					break;
				}
				
				
				case 144021654:
				{
					this.itemStateChanged(dynargs[0], dynargs[1]);
					break;
				}
				
				
				case 1359125197:
				{
					this.itemRemoved(dynargs[0]);
					break;
				}
				
				
				case 472857261:
				{
					this.itemAdded(dynargs[0]);
					break;
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			return default(object);
		}
		
		
		public override   void __hx_getFields(global::haxe.root.Array<object> baseArr)
		{
			baseArr.push("context");
			base.__hx_getFields(baseArr);
		}
		
	}
}
