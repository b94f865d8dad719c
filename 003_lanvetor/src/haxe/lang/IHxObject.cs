/*
 * Contract for dynamic field access on Haxe objects: every operation takes a field name together
 * with an integer hash, and most come as a pair of an object form and a double form whose name
 * ends in _f.
 */
using System;
using haxe.root;
using haxe.lang;
namespace haxe.lang
{
	public interface IHxObject
	{
		bool __hx_deleteField(string field, int hash);
		
		object __hx_lookupField(string field, int hash, bool throwErrors, bool isCheck);
		
		double __hx_lookupField_f(string field, int hash, bool throwErrors);
		
		object __hx_lookupSetField(string field, int hash, object value);
		
		double __hx_lookupSetField_f(string field, int hash, double value);
		
		double __hx_setField_f(string field, int hash, double value, bool handleProperties);
		
		object __hx_setField(string field, int hash, object value, bool handleProperties);
		
		object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties);
		
		double __hx_getField_f(string field, int hash, bool throwErrors, bool handleProperties);
		
		object __hx_invokeField(string field, int hash, haxe.root.Array dynargs);
		
		/// <summary>
		/// Returns nothing, so field names are reported through the array passed in.
		/// </summary>
		void __hx_getFields(haxe.root.Array baseArr);
		
	}
}
