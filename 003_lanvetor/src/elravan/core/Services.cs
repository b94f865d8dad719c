/*
 * Handles service results in two steps. addServices appends them to pending, and storeServices
 * drains pending into storeServiceData. useResult finds the handler by the service's type, runs
 * it, clears the data and pushes a UseService change onto storage.changes. The base storage hooks
 * do nothing and getServiceType returns null, so a subclass supplies them. initHandlers is called
 * once from the constructor to fill the handler map.
 */
using System;
namespace elravan.core
{
	/// <summary>
	/// Results of asynchronous server services. Results handed in by the server wait in pending
	/// until the storeServices command stores them; useResult applies a stored result through the
	/// handler registered for its type and then clears it.
	/// </summary>
	public class Services : global::haxe.lang.HxObject
	{
		public Services(global::haxe.lang.EmptyObject empty)
		{
		}
		
		
		public static void __hx_ctor_elravan_core_Services(global::elravan.core.Services __hx_this, global::elravan.core.DataStorage storage)
		{
			__hx_this.storage = storage;
			__hx_this.pending = new global::haxe.root.Array<object>();
			__hx_this.handlers = __hx_this.initHandlers();
		}
		
		
		public global::elravan.core.DataStorage storage;
		
		public object handlers;
		
		public global::haxe.root.Array<object> pending;
		
		public virtual global::haxe.ds.StringMap initHandlers()
		{
			return new global::haxe.ds.StringMap();
		}
		
		
		public virtual void storeServiceData(object data)
		{
		}
		
		
		public virtual void clearServiceData(string id)
		{
		}
		
		
		public virtual object getServiceType(string id)
		{
			return null;
		}
		
		
		public virtual void addServices(global::haxe.root.Array services)
		{
			for (int i = 0; i < services.length; i++)
			{
				this.pending.push(services.__get(i));
			}
			
		}
		
		
		public virtual void storeServices()
		{
			global::haxe.root.Array<object> list = this.pending;
			// pending is replaced before any data is stored, so services added during
			// storeServiceData wait for the next call.
			this.pending = new global::haxe.root.Array<object>();
			for (int i = 0; i < list.length; i++)
			{
				this.storeServiceData(list.__get(i));
			}
			
		}
		
		
		public virtual void useResult(string id, double time)
		{
			string type = global::haxe.lang.Runtime.toString(this.getServiceType(id));
			global::elravan.core.IServiceHandler h = ((global::elravan.core.IServiceHandler) (((global::haxe.ds.StringMap) (this.handlers) ).@get(type)) );
			// A type with no registered handler throws before anything is cleared or recorded.
			if (h == null)
			{
				throw global::haxe.lang.HaxeException.wrap("No handler for service " + type);
			}
			
			h.useResult(id, time);
			this.clearServiceData(id);
			// The change is recorded last, only after the handler returned and the data was
			// cleared.
			this.storage.changes.push(global::elravan.core.Change.UseService(id));
		}
		
		
	}
}
