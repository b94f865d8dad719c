/*
 * Handles the tournament-end service result in two steps. storeResult saves a result under the
 * storage path ["self", "services", id], wrapping the result's data under a "tournamentEnd" key.
 * useResult later reads that entry back by the same id and checks that its data object begins with
 * that key. It then hands the inner object to applyResult, which reports the tournament id,
 * finishing position and total to the tournament module. So storeResult must run for an id before
 * useResult is called with it. The two __hx_ members let the Haxe dynamic runtime reach the three
 * methods by field-name hash.
 */
using System;

namespace rambo.services
{
	public class TournamentEndServiceHandler : global::rambo.RamboServiceHandler
	{
		/// <summary>
		/// Creates the object without running __hx_ctor; the base is built the same way, so no
		/// context is set.
		/// </summary>
		public TournamentEndServiceHandler(haxe.lang.EmptyObject empty) : base(haxe.lang.EmptyObject.EMPTY)
		{
		}
		
		
		/// <summary>
		/// Real construction goes through the static __hx_ctor, which only chains to the base one
		/// with the context.
		/// </summary>
		public TournamentEndServiceHandler(global::rambo.Context context) : base(haxe.lang.EmptyObject.EMPTY)
		{
			global::rambo.services.TournamentEndServiceHandler.__hx_ctor_rambo_services_TournamentEndServiceHandler(this, context);
		}
		
		
		public static void __hx_ctor_rambo_services_TournamentEndServiceHandler(global::rambo.services.TournamentEndServiceHandler __hx_this, global::rambo.Context context)
		{
			global::rambo.RamboServiceHandler.__hx_ctor_rambo_RamboServiceHandler(__hx_this, context);
		}
		
		
		public virtual void applyResult(double time, object data)
		{
			// position and total are read as floats and cast to int, which drops any fraction,
			// e.g. 3.0 becomes 3; time is not used here.
			this.context.modules.tournament.endTournament(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(data, "tournamentId", 1467181604, true)), ((int) (global::haxe.lang.Runtime.getField_f(data, "position", 1257939113, true)) ), ((int) (global::haxe.lang.Runtime.getField_f(data, "total", 338842564, true)) ));
		}
		
		
		public override void storeResult(object result)
		{
			global::haxe.root.Array serviceStateObjectPath = new global::haxe.root.Array(new object[]{"self", "services", global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "id", 23515, true))});
			object value = null;
			{
				// The stored object has fields id, data and type, using the same hashes as the
				// reads above. data becomes {tournamentEnd: result.data}, which is the shape
				// useResult checks for.
				value = new global::haxe.lang.DynamicObject(new int[]{23515, 1113806378, 1292432058}, new object[]{global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "id", 23515, true)), new global::haxe.lang.DynamicObject(new int[]{763786610}, new object[]{global::haxe.lang.Runtime.getField(result, "data", 1113806378, true)}, new int[]{}, new double[]{}), global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(result, "type", 1292432058, true))}, new int[]{}, new double[]{});
			}
			
			this.context.storage._set(serviceStateObjectPath, value);
		}
		
		
		public override void useResult(string id, double time)
		{
			object serviceState = this.context.storage._get(new global::haxe.root.Array(new object[]{"self", "services", id}));
			// An id that was never stored gives null and throws here before any data is read.
			if (( serviceState != null )) {
			}
			else {
				throw haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/macro/ServiceHandlerBuilder.hx:47: characters 33-78)");
			}
			
			object data = default(object);
			// Only the first field name of the stored data is compared, which matches the
			// single-key object built by storeResult.
			if (global::System.String.Equals(global::haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(global::haxe.lang.Runtime.getField(serviceState, "data", 1113806378, true)).__get(0)), "tournamentEnd")) {
				data = global::haxe.lang.Runtime.getField(global::haxe.lang.Runtime.getField(serviceState, "data", 1113806378, true), "tournamentEnd", 763786610, true);
			}
			else {
				throw haxe.lang.HaxeException.wrap(global::haxe.lang.Runtime.concat(global::haxe.lang.Runtime.concat("Невалидные данные для сервиса с id = ", id), ". Ожидается tournamentEnd"));
			}
			
			// The time given to useResult is passed through unchanged.
			this.applyResult(time, data);
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			// Lookup is by the precomputed hash of the field name; each known method is returned
			// as a closure bound to this handler.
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
				// useResult and storeResult go through the runtime's slower name-based call, while
				// applyResult is called directly below.
				case 1057945732:
				case 433885086:
				{
					return global::haxe.lang.Runtime.slowCallField(this, field, dynargs);
				}
				
				
				case 1149184235:
				{
					// The first argument is converted to double; the second is passed as is, and
					// the call returns null.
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
