using System;
namespace rambo
{
	/// <summary>
	/// The shared logic as the client drives it: the player's state and the definitions as data
	/// storages, the map storage, the modules, and the command, query and service entry points.
	/// </summary>
	public class Context : global::haxe.lang.HxObject
	{
		public Context(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public Context(global::System.Action<string> logger)
		{
			this.logger = logger;
			this.commandEvents = new global::rambo.CommandEvents();
			this.serverCommands = new global::elravan.core.DataStorage(null);
		}
		
		
		public global::System.Action<string> logger;
		
		public global::elravan.core.DataStorage storage;
		
		public global::elravan.core.DataStorage defs;
		
		public global::rambo.StateMapStorage mapStorage;
		
		public global::rambo.Modules modules;
		
		public global::rambo.CommandEvents commandEvents;
		
		public global::elravan.core.DataStorage serverCommands;
		
		/// <summary>
		/// While set, items of a map the player does not own cannot be added or removed.
		/// </summary>
		public bool validateStorageModification = true;
		
		public global::rambo.Services services;
		
		public global::rambo.Commands commands;
		
		private object defsData;
		
		/// <summary>
		/// The build of the logic, the same number its analytics records carry; the client sends it
		/// when a session starts.
		/// </summary>
		public static string getBuildId()
		{
			return "30304";
		}
		
		
		/// <summary>
		/// A copy of the definitions with the patches of each of the player's A/B groups laid over
		/// them (defs._patches.&lt;group&gt; maps a dotted path to its value). The lookup tables
		/// _typeToDef and _defIdToData travel with the definitions.
		/// </summary>
		public virtual object getPatchedDefs(object defs, string[] groups)
		{
			object patched = global::elravan.core.CopyObject.copyObjectDynamic(defs);
			object patches = global::haxe.root.Reflect.field(patched, "_patches");
			if (patches != null && groups != null)
			{
				foreach (string g in groups)
				{
					object groupPatch = global::haxe.root.Reflect.field(patches, g);
					if (groupPatch == null)
					{
						continue;
					}
					
					global::haxe.root.Array<object> paths = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(groupPatch);
					for (int i = 0; i < paths.length; i++)
					{
						string p = global::haxe.lang.Runtime.toString(paths.__get(i));
						string[] parts = p.Split('.');
						object cur = patched;
						for (int j = 0; j < parts.Length - 1; j++)
						{
							object next = global::haxe.root.Reflect.field(cur, parts[j]);
							if (next == null)
							{
								next = new global::haxe.lang.DynamicObject();
								global::haxe.root.Reflect.setField(cur, parts[j], next);
							}
							
							cur = next;
						}
						
						global::haxe.root.Reflect.setField(cur, parts[parts.Length - 1], global::elravan.core.CopyObject.copyObjectDynamic(global::haxe.root.Reflect.field(groupPatch, p)));
					}
					
				}
				
			}
			
			if (global::haxe.root.Reflect.field(patched, "_typeToDef") == null)
			{
				global::haxe.root.Reflect.setField(patched, "_typeToDef", new global::haxe.lang.DynamicObject());
			}
			
			if (global::haxe.root.Reflect.field(patched, "_defIdToData") == null)
			{
				global::haxe.root.Reflect.setField(patched, "_defIdToData", new global::haxe.lang.DynamicObject());
			}
			
			return patched;
		}
		
		
		public virtual void setDefs(object defs)
		{
			this.defsData = defs;
			this.defs = new global::elravan.core.DataStorage(defs);
			global::rambo.CastTools.defTypeRegistry = global::haxe.root.Reflect.field(defs, "_typeToDef");
		}
		
		
		/// <summary>
		/// Builds the modules over the player's state; the services the server sent along wait
		/// until the storeServices command stores them.
		/// </summary>
		public virtual void init(object state, object defs, global::haxe.root.Array services)
		{
			if (this.defs == null || !object.ReferenceEquals(this.defsData, defs))
			{
				this.setDefs(defs);
			}
			
			this.storage = new global::elravan.core.DataStorage(state);
			this.commandEvents = new global::rambo.CommandEvents();
			this.serverCommands = new global::elravan.core.DataStorage(null);
			this.mapStorage = new global::rambo.StateMapStorage(this.storage, this);
			this.modules = new global::rambo.Modules(this);
			this.services = new global::rambo.Services(this);
			this.commands = new global::rambo.Commands(this);
			if (services != null)
			{
				this.services.addServices(services);
			}
			
			this.updateResourceLimits();
			this.storage.changes = new global::haxe.root.Array<object>();
		}
		
		
		/// <summary>
		/// Keeps self.resourceLimits up to date while the player is on the own map (the limits
		/// are summed over the map's items).
		/// </summary>
		private void updateResourceLimits()
		{
			if (this.storage._get(new global::haxe.root.Array<object>(new object[]{"owner"})) == null)
			{
				this.modules.player.updateResourceLimits();
			}
		}
		
		
		public virtual void addServices(global::haxe.root.Array services)
		{
			this.services.addServices(services);
		}
		
		
		/// <summary>
		/// Runs one client command at the given time. Its result, its changes (state writes and the
		/// server commands it asks for), a hash of the resulting state and a description of the
		/// changes come back. A command that throws leaves the state as it was.
		/// </summary>
		public virtual object execute(int id, double time, string name, global::haxe.root.Array args)
		{
			object before = global::elravan.core.CopyObject.copyObjectDynamic(this.storage.data);
			this.storage.changes = new global::haxe.root.Array<object>();
			this.serverCommands.changes = new global::haxe.root.Array<object>();
			this.commandEvents.events = new global::haxe.root.Array<object>();
			this.commands.commandTime = time;
			object result;
			try
			{
				// Set first: its change reaches the client first, so a command the client runs while
				// the others are dispatched takes the next id.
				this.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "options", "lastCommandId"}), id);
				result = this.commands.execute(name, args);
				this.updateResourceLimits();
			}
			catch (Exception)
			{
				this.restore(before);
				throw;
			}
			
			global::haxe.root.Array<object> changes = new global::haxe.root.Array<object>();
			for (int i = 0; i < this.storage.changes.length; i++)
			{
				changes.push(this.storage.changes.__get(i));
			}
			
			for (int i = 0; i < this.serverCommands.changes.length; i++)
			{
				changes.push(this.serverCommands.changes.__get(i));
			}
			
			this.storage.changes = new global::haxe.root.Array<object>();
			this.serverCommands.changes = new global::haxe.root.Array<object>();
			global::haxe.lang.DynamicObject ret = new global::haxe.lang.DynamicObject();
			global::haxe.root.Reflect.setField(ret, "result", result);
			global::haxe.root.Reflect.setField(ret, "changes", changes);
			global::haxe.root.Reflect.setField(ret, "hash", this.getStateHash());
			global::haxe.root.Reflect.setField(ret, "changesDescription", global::rambo.Context.describeChanges(changes));
			return ret;
		}
		
		
		private void restore(object before)
		{
			this.storage.data = before;
			this.storage.changes = new global::haxe.root.Array<object>();
			this.serverCommands.changes = new global::haxe.root.Array<object>();
		}
		
		
		/// <summary>
		/// A 31-bit hash of the state written with its keys in order, the same for equal states.
		/// </summary>
		public virtual int getStateHash()
		{
			global::System.Text.StringBuilder sb = new global::System.Text.StringBuilder();
			global::rambo.Context.writeOrdered(sb, this.storage.data);
			int h = 0;
			unchecked
			{
				foreach (char c in sb.ToString())
				{
					h = h * 31 + c;
				}
				
			}
			
			return h & 0x7fffffff;
		}
		
		
		private static void writeOrdered(global::System.Text.StringBuilder sb, object v)
		{
			global::haxe.root.Array arr = v as global::haxe.root.Array;
			if (arr != null)
			{
				sb.Append('[');
				for (int i = 0; i < arr.length; i++)
				{
					global::rambo.Context.writeOrdered(sb, arr.__get(i));
					sb.Append(',');
				}
				
				sb.Append(']');
			}
			else if (v is global::haxe.lang.DynamicObject)
			{
				sb.Append('{');
				global::haxe.root.Array<object> keys = global::haxe.root._DynamicObject.DynamicObject_Impl_.orderedKeys(v);
				for (int i = 0; i < keys.length; i++)
				{
					string k = global::haxe.lang.Runtime.toString(keys.__get(i));
					sb.Append(k).Append(':');
					global::rambo.Context.writeOrdered(sb, global::haxe.root.Reflect.field(v, k));
					sb.Append(',');
				}
				
				sb.Append('}');
			}
			else
			{
				sb.Append(global::haxe.root.Std.@string(v));
			}
			
		}
		
		
		private static string describeChanges(global::haxe.root.Array changes)
		{
			global::System.Text.StringBuilder sb = new global::System.Text.StringBuilder();
			for (int i = 0; i < changes.length; i++)
			{
				global::elravan.core.Change c = (global::elravan.core.Change) changes.__get(i);
				if (sb.Length > 0)
				{
					sb.Append(';');
				}
				
				sb.Append(c.getTag());
				if (c.index <= 1)
				{
					sb.Append(' ').Append(((global::haxe.root.Array) c.@params.__get(0)).join("."));
				}
				else if (c.index == 3 || c.index == 5)
				{
					sb.Append(' ').Append(global::haxe.lang.Runtime.toString(c.@params.__get(0)));
				}
				
			}
			
			return sb.ToString();
		}
		
		
		/// <summary>
		/// Applies server patches ({path, value}; no value deletes) and returns them as changes.
		/// </summary>
		public virtual global::haxe.root.Array applyChanges(global::haxe.root.Array changes)
		{
			this.storage.changes = new global::haxe.root.Array<object>();
			for (int i = 0; i < changes.length; i++)
			{
				object c = changes.__get(i);
				global::haxe.root.Array path = (global::haxe.root.Array) global::haxe.root.Reflect.field(c, "path");
				object v = global::haxe.root.Reflect.field(c, "value");
				if (v == null)
				{
					this.storage._delete(path);
				}
				else
				{
					this.storage._set(path, v);
				}
				
			}
			
			global::haxe.root.Array<object> ret = this.storage.changes;
			this.storage.changes = new global::haxe.root.Array<object>();
			return ret;
		}
		
		
		/// <summary>
		/// Shows another player's map (a visit or an attack): the map of the given state replaces
		/// the current one, and its owner's data, when sent, is kept as the owner.
		/// </summary>
		public virtual global::haxe.root.Array switchToOther(object state)
		{
			return this.switchMap(state, global::haxe.root.Reflect.field(state, "owner"));
		}
		
		
		/// <summary>
		/// Goes back to the player's own map, taken from the player's state; there is no other
		/// owner then.
		/// </summary>
		public virtual global::haxe.root.Array switchToSelf(object state)
		{
			return this.switchMap(state, null);
		}
		
		
		private global::haxe.root.Array switchMap(object state, object owner)
		{
			this.storage.changes = new global::haxe.root.Array<object>();
			// Another's owner goes in ahead of the map: the map's listeners read its owner's data (the heroes).
			if (owner != null)
			{
				this.storage._set(new global::haxe.root.Array<object>(new object[]{"owner"}), owner);
			}
			this.storage._set(new global::haxe.root.Array<object>(new object[]{"map"}), global::haxe.root.Reflect.field(state, "map"));
			if (owner == null && this.storage._get(new global::haxe.root.Array<object>(new object[]{"owner"})) != null)
			{
				this.storage._delete(new global::haxe.root.Array<object>(new object[]{"owner"}));
			}
			
			global::haxe.root.Array<object> ret = this.storage.changes;
			this.storage.changes = new global::haxe.root.Array<object>();
			return ret;
		}
		
		
		/// <summary>
		/// Starts a session: counts it and records when it started and the player's time zone.
		/// </summary>
		public virtual void initializeSession(double time, int tzOffset)
		{
			object n = this.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "sessionNumber"}));
			this.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "sessionNumber"}), ( ( n == null ) ? 1 : ( global::haxe.lang.Runtime.toInt(n) + 1 ) ));
			this.storage._set(new global::haxe.root.Array<object>(new object[]{"self", "tzOffset"}), tzOffset);
			this.modules.timeZone.updateDailySession(time);
		}
		
		
		/// <summary>
		/// A new analytics record for a resource change of the player, or null for a player
		/// without a user id.
		/// </summary>
		public virtual object createResourceChangeStat(global::rambo.modules.ResourceChangeType type, global::rambo.ResourceChangeReason reason)
		{
			string userId = global::haxe.lang.Runtime.toString(this.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "userId"})));
			if (userId == null)
			{
				return null;
			}
			
			return global::rambo.modules._Stats.ResourceChangeStat_Impl_._new(userId, this, type, reason);
		}
		
		
		public virtual global::rambo.battle.Defs convertDefs()
		{
			object mapItems = this.storage._get(new global::haxe.root.Array<object>(new object[]{"map", "items"}));
			global::haxe.lang.Function getHeroes = new global::rambo.BattleConverter_convertBattleReplay_112__Fun_0(mapItems, this);
			object squads = this.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "squads"}));
			return global::rambo.BattleConverter.doConvertDefs(this, mapItems, getHeroes, global::rambo.BattleConverter.getCurrentLocation(this), squads);
		}
		
		
		public virtual global::rambo.battle.InitState convertState()
		{
			object mapItems = this.storage._get(new global::haxe.root.Array<object>(new object[]{"map", "items"}));
			global::haxe.lang.Function getHeroes = new global::rambo.BattleConverter_convertBattleReplay_112__Fun(mapItems, this);
			object squads = this.storage._get(new global::haxe.root.Array<object>(new object[]{"self", "squads"}));
			return global::rambo.BattleConverter.doConvertState(this, mapItems, getHeroes, global::rambo.BattleConverter.getCurrentLocation(this), squads, true);
		}
		
		
		public virtual global::rambo.battle.skills.SkillDef getBattleHeroSkillDef(string skillId)
		{
			return global::rambo.BattleConverter.convertHeroSkillDef(this.defs._get(new global::haxe.root.Array<object>(new object[]{"heroSkills", skillId})));
		}
		
		
		/// <summary>
		/// One recorded battle action, in the form replays keep them.
		/// </summary>
		public static object createActionEntry(string name, double x, double y, int arg, int time)
		{
			global::haxe.lang.DynamicObject a = new global::haxe.lang.DynamicObject();
			global::haxe.root.Reflect.setField(a, "name", name);
			global::haxe.root.Reflect.setField(a, "posX", x);
			global::haxe.root.Reflect.setField(a, "posY", y);
			global::haxe.root.Reflect.setField(a, "arg", arg);
			global::haxe.root.Reflect.setField(a, "time", time);
			return a;
		}
		
		
	}
}
