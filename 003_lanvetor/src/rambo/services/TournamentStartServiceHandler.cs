/*
 * Handles the tournament-start service result. storeResult saves the result under ["self",
 * "services", id] with its data wrapped as {tournamentStart: data}. useResult later loads that
 * entry by id, requires that the first key of its data is "tournamentStart" and passes the inner
 * object to applyResult. applyResult sets the module's current tournament from that object's
 * tournamentId and endTime. storeResult must therefore run for an id before useResult asks for it.
 * The __hx_ overrides route dynamic field access and calls to these methods by hash.
 */
using System;

namespace rambo.services
{
	public class TournamentStartServiceHandler : global::rambo.RamboServiceHandler
	{
		/// <summary>
		/// Allocates the object without running __hx_ctor, so no context is set.
		/// </summary>
		public TournamentStartServiceHandler(haxe.lang.EmptyObject empty) : base(haxe.lang.EmptyObject.EMPTY)
		{
		}
		
		
		/// <summary>
		/// Delegates to the static __hx_ctor, which passes the context on to the base handler's
		/// setup.
		/// </summary>
		public TournamentStartServiceHandler(global::rambo.Context context) : base(haxe.lang.EmptyObject.EMPTY)
		{
			global::rambo.services.TournamentStartServiceHandler.__hx_ctor_rambo_services_TournamentStartServiceHandler(this, context);
		}
		
		
		public static void __hx_ctor_rambo_services_TournamentStartServiceHandler(global::rambo.services.TournamentStartServiceHandler __hx_this, global::rambo.Context context)
		{
			global::rambo.RamboServiceHandler.__hx_ctor_rambo_RamboServiceHandler(__hx_this, context);
		}
		
		
		public virtual void applyResult(double time, object data)
		{
			// endTime is read as a float and passed on unchanged; the time argument plays no part
			// here.
			this.context.modules.tournament.setCurrentTournament(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(data, "tournamentId", 1467181604, true)), global::haxe.lang.Runtime.getField_f(data, "endTime", 790726024, true));
		}
		
		
		public override void storeResult(object result)
		{
			global::haxe.root.Array serviceStateObjectPath = new global::haxe.root.Array(new object[]{"self", "services", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "id", 23515, true))});
			object value = null;
			{
				// Saves id, type and a data object whose only field, tournamentStart, holds
				// result.data; useResult relies on that single-key layout.
				value = new global::haxe.lang.DynamicObject(new int[]{23515, 1113806378, 1292432058}, new object[]{global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "id", 23515, true)), new global::haxe.lang.DynamicObject(new int[]{129350073}, new object[]{global::haxe.lang.Runtime.getField(result, "data", 1113806378, true)}, new int[]{}, new double[]{}), global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "type", 1292432058, true))}, new int[]{}, new double[]{});
			}
			
			this.context.storage._set(serviceStateObjectPath, value);
		}
		
		
		public override void useResult(string id, double time)
		{
			object serviceState = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "services", id}));
			// A missing entry for the id throws here.
			if (( serviceState != null )) {
			}
			else {
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/macro/ServiceHandlerBuilder.hx:47: characters 33-78)");
			}
			
			object data = default(object);
			// The first field name must be exactly "tournamentStart"; any other name throws with a
			// message naming the id.
			if (global::System.String.Equals(global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(global::haxe.lang.Runtime.getField(serviceState, "data", 1113806378, true)).__get(0)), "tournamentStart")) {
				data = global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(serviceState, "data", 1113806378, true), "tournamentStart", 129350073, true);
			}
			else {
				throw haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Невалидные данные для сервиса с id = ", id), ". Ожидается tournamentStart"));
			}
			
			// applyResult receives the unwrapped payload, not the whole stored entry.
			this.applyResult(time, data);
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			// Unknown hashes fall back to the base class, so inherited fields stay reachable.
			switch (hash)
			{
				case 1057945732:
				{
					return new global::haxe.lang.Closure(this, "useResult", 1057945732);
				}
				
				
				case 433885086:
				{
					return new global::haxe.lang.Closure(this, "storeResult", 433885086);
				}
				
				
				case 1149184235:
				{
					return new global::haxe.lang.Closure(this, "applyResult", 1149184235);
				}
				
				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}
				
			}
			
		}
		
		
		public override object __hx_invokeField(string field, int hash, global::haxe.root.Array dynargs)
		{
			switch (hash)
			{
				// Calls by hash to useResult or storeResult are passed on to the runtime's
				// name-based call.
				case 1057945732:
				case 433885086:
				{
					return global::haxe.lang.Runtime.slowCallField(this, field, dynargs);
				}
				
				
				case 1149184235:
				{
					// applyResult is called directly with its first argument converted to double;
					// the method then returns null.
					this.applyResult(global::haxe.lang.Runtime.toDouble(dynargs.__get(0)), dynargs.__get(1));
					break;
				}
				
				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}
				
			}
			
			return null;
		}
		
		
	}
}
