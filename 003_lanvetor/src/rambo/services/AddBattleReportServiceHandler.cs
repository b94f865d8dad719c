/*
 * Saves a service result in storage under self.services.<id>, wrapping its raw data under a
 * battleReport key. Later it reads the record back by id and hands the report to the battle
 * reports module. storeResult must run for an id before useResult is called with it, or useResult
 * throws. Dynamic calls to storeResult and useResult go through the runtime's slow path, while
 * applyResult is called directly.
 */
using System;
using Object = System.Object;

namespace rambo.services
{
	public class AddBattleReportServiceHandler : RamboServiceHandler
	{
		public AddBattleReportServiceHandler(haxe.lang.EmptyObject empty) : base(haxe.lang.EmptyObject.EMPTY)
		{
		}

		/// <summary>
		/// Passes EmptyObject to the base and then sets context through the service handler
		/// initializer.
		/// </summary>
		public AddBattleReportServiceHandler(Context context) : base(haxe.lang.EmptyObject.EMPTY)
		{
			AddBattleReportServiceHandler.__hx_ctor_rambo_services_AddBattleReportServiceHandler(this, context);
		}

		public static void __hx_ctor_rambo_services_AddBattleReportServiceHandler(AddBattleReportServiceHandler __hx_this, Context context)
		{
			RamboServiceHandler.__hx_ctor_rambo_RamboServiceHandler(__hx_this, context);
		}

		/// <summary>
		/// Passes the battle reports module the result of copyObjectDynamic rather than the stored
		/// object itself.
		/// </summary>
		public virtual void applyResult(double time, object data)
		{
			object battleReportCopy = elravan.core.CopyObject.copyObjectDynamic(data);
			this.context.modules.battleReports.addReport(battleReportCopy);
		}


		/// <summary>
		/// Writes the record {id, data: {battleReport: raw data}, type} under
		/// self.services.&lt;id&gt;. Any earlier record with the same id is replaced.
		/// </summary>
		public override void storeResult(Object result)
		{
			haxe.root.Array key = new haxe.root.Array(new object[]{"self", "services", haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(result, "id", 23515, true))});
			Object value = null;
			string id = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(result, "id", 23515, true));
			string type = haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(result, "type", 1292432058, true));
			Object resultData = default(Object);
			Object rawData = haxe.lang.Runtime.getField(result, "data", 1113806378, true);
			// The single wrapper key is the one useResult later reads as battleReport.
			resultData = new haxe.lang.DynamicObject(new int[]{2064199692}, new Object[]{rawData}, new int[]{}, new double[]{});
			Object data = resultData;
			value = new haxe.lang.DynamicObject(new int[]{23515, 1113806378, 1292432058}, new Object[]{id, data, type}, new int[]{}, new double[]{});
			this.context.storage._set(key, value);
		}


		/// <summary>
		/// Throws if no record is stored under this id. It also throws, naming the id and the
		/// expected battleReport key, when the first field of the record's data is not
		/// battleReport. Otherwise it passes the unwrapped report to applyResult.
		/// </summary>
		public override void useResult(string id, double time)
		{
			Object result = this.context.storage._get(new haxe.root.Array(new object[]{"self", "services", id}));
			if (result != default(object)) 
			{

			}
			else
			{
				throw (haxe.lang.HaxeException) haxe.lang.HaxeException.wrap("Value is null! (at src/rambo/macro/ServiceHandlerBuilder.hx:47: characters 33-78)");
			}
			
			Object data = default(Object);
			// Only the first reflected field is checked. Records written by storeResult hold
			// exactly one field.
			if (global::System.String.Equals(haxe.lang.Runtime.toString(global::haxe.root.Reflect.fields(haxe.lang.Runtime.getField(result, "data", 1113806378, true)).__get(0)), "battleReport")) 
			{
				data = haxe.lang.Runtime.getField(haxe.lang.Runtime.getField(result, "data", 1113806378, true), "battleReport", 2064199692, true);
			}
			else
			{
				throw (haxe.lang.HaxeException) haxe.lang.HaxeException.wrap(haxe.lang.Runtime.concat(haxe.lang.Runtime.concat("Невалидные данные для сервиса с id = ", id), ". Ожидается battleReport"));
			}
			
			this.applyResult(time, data);
		}


		public override Object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			switch (hash)
			{
				case 433885086:
				{
					return ((haxe.lang.Function) (new haxe.lang.Closure(((haxe.lang.IHxObject) (this) ), "storeResult", 433885086)) );
				}

				
				case 1057945732:
				{
					return ((haxe.lang.Function) (new haxe.lang.Closure(((haxe.lang.IHxObject) (this) ), "useResult", 1057945732)) );
				}

				
				case 1149184235:
				{
					return ((haxe.lang.Function) (new haxe.lang.Closure(((haxe.lang.IHxObject) (this) ), "applyResult", 1149184235)) );
				}

				
				default:
				{
					return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
				}

			}
		}


		/// <summary>
		/// storeResult and useResult are routed through slowCallField. applyResult is called
		/// directly with its first argument converted to double, and that branch returns null.
		/// </summary>
		public override Object __hx_invokeField(string field, int hash, haxe.root.Array dynargs)
		{
			switch (hash)
			{
				case 433885086:
				case 1057945732:
				{
					return haxe.lang.Runtime.slowCallField(this, field, dynargs);
				}

				
				case 1149184235:
				{
					this.applyResult(haxe.lang.Runtime.toDouble(dynargs.__get(0)), dynargs.__get(1));
					break;
				}

				
				default:
				{
					return base.__hx_invokeField(field, hash, dynargs);
				}

			}
			
			return default(object);
		}


	}
}
