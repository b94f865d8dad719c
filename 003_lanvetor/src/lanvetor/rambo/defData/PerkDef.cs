/*
 * Builds a perk definition from a dynamic Haxe object. The constructor copies four optional fields
 * and one required field into protected storage, and read-only properties expose them through
 * protected accessor methods. Nothing is set after construction, so every value reflects the
 * source object at that moment.
 */
using System;

namespace lanvetor.rambo.defData
{
	public class PerkDef
	{
		public PerkDef(Object value)
		{
			// Each target field is copied only if present. An absent one leaves the string null,
			// so callers must check for null rather than empty.
			if (haxe.root.Reflect.hasField(value, "targetMapItem"))
			{
				this._targetMapItem = global::haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "targetMapItem", 1642736254, true));
			}
			
			if (haxe.root.Reflect.hasField(value, "targetResource"))
			{
				this._targetResource = global::haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "targetResource", 608978239, true));
			}
			
			if (haxe.root.Reflect.hasField(value, "targetUnit"))
			{
				this._targetUnit = global::haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "targetUnit", 668624501, true));
			}
			
			// The type is read with no presence check, unlike the other fields.
			this._type = global::haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "type", 1292432058, true));
			if (haxe.root.Reflect.hasField(value, "value"))
			{
				// The number is wrapped in a nullable double, so an absent value stays null
				// instead of reading as 0.
				this._value = ((global::System.Nullable<double>) (global::haxe.lang.Runtime.toDouble(haxe.lang.Runtime.getField(value, "value", 834174833, true))) );
			}
		}
		
		
		protected string _targetMapItem;
		
		protected string _targetResource;
		
		protected string _targetUnit;
		
		protected string _type;
		
		protected global::System.Nullable<double> _value;
		
		public global::System.Nullable<double> value
		{
			get
			{
				return this._get_value();
			}
		}
		
		
		public string type
		{
			get
			{
				return this._get_type();
			}
		}
		
		
		public string targetUnit
		{
			get
			{
				return this._get_targetUnit();
			}
		}
		
		
		public string targetResource
		{
			get
			{
				return this._get_targetResource();
			}
		}
		
		
		public string targetMapItem
		{
			get
			{
				return this._get_targetMapItem();
			}
		}
		
		
		protected string _get_targetMapItem()
		{
			return this._targetMapItem;
		}
		
		
		protected string _get_targetResource()
		{
			return this._targetResource;
		}
		
		
		protected string _get_targetUnit()
		{
			return this._targetUnit;
		}
		
		
		protected string _get_type()
		{
			return this._type;
		}
		
		
		protected global::System.Nullable<double> _get_value()
		{
			return this._value;
		}
		
		
	}
}
