/*
 * Describes a timed sale from a dynamic object. It holds a required start time and duration, kept
 * as doubles, and two optional maps keyed by field name: one of chest sale definitions and one of
 * product sale definitions. Each map entry is parsed from the matching nested object by its own
 * definition type. All values are fixed after construction and read back through properties.
 */
using System;

namespace lanvetor.rambo.defData
{
	public class SaleDef
	{
		public SaleDef(Object value)
		{
			// Without a chests field the map stays null, not empty.
			if (haxe.root.Reflect.hasField(value, "chests"))
			{
				object _this = haxe.lang.Runtime.getField(value, "chests", 974865042, true);
				global::System.Collections.Generic.Dictionary<string, lanvetor.rambo.defData.ChestSaleDef> dictionary = new global::System.Collections.Generic.Dictionary<string, lanvetor.rambo.defData.ChestSaleDef>();
				int i = 0;
				global::haxe.root.Array fields = global::haxe.root.Reflect.fields(_this);
				
				while (i < fields.length)
				{
					string field = global::haxe.lang.Runtime.toString(fields.__get(i));
					i++;
					// Each field name becomes a key, and its nested object is parsed into a
					// ChestSaleDef. Add throws ArgumentException on a repeated key.
					dictionary.Add(field, new lanvetor.rambo.defData.ChestSaleDef(haxe.root.Reflect.field(_this, field)));
				}
				
				this._chests = dictionary;
			}
			
			// Duration and start time stay doubles with no truncation, and both are read with no
			// presence check.
			this._duration = haxe.lang.Runtime.getField_f(value, "duration", 344854356, true);
			if (haxe.root.Reflect.hasField(value, "productValues"))
			{
				object _this1 = haxe.lang.Runtime.getField(value, "productValues", 735671409, true);
				global::System.Collections.Generic.Dictionary<string, lanvetor.rambo.defData.ProductSaleDef> dictionary1 = new global::System.Collections.Generic.Dictionary<string, lanvetor.rambo.defData.ProductSaleDef>();
				int i1 = 0;
				global::haxe.root.Array fields1 = global::haxe.root.Reflect.fields(_this1);
				
				while (i1 < fields1.length)
				{
					string field1 = global::haxe.lang.Runtime.toString(fields1.__get(i1));
					i1++;
					// Each product entry is parsed by ProductSaleDef into its own resource
					// dictionary.
					dictionary1.Add(field1, new lanvetor.rambo.defData.ProductSaleDef(haxe.root.Reflect.field(_this1, field1)));
				}
				
				this._productValues = dictionary1;
			}
			
			this._startTime = haxe.lang.Runtime.getField_f(value, "startTime", 99632527, true);
		}
		
		
		protected global::System.Collections.Generic.Dictionary<string, lanvetor.rambo.defData.ChestSaleDef> _chests;
		
		protected double _duration;
		
		protected global::System.Collections.Generic.Dictionary<string, lanvetor.rambo.defData.ProductSaleDef> _productValues;
		
		protected double _startTime;
		
		public double startTime
		{
			get
			{
				return this._get_startTime();
			}
		}
		
		
		/// <summary>
		/// Null when the source had no productValues. Otherwise it is the stored dictionary itself,
		/// not a copy.
		/// </summary>
		public global::System.Collections.Generic.Dictionary<string, lanvetor.rambo.defData.ProductSaleDef> productValues
		{
			get
			{
				return this._get_productValues();
			}
		}
		
		
		public double duration
		{
			get
			{
				return this._get_duration();
			}
		}
		
		
		public global::System.Collections.Generic.Dictionary<string, lanvetor.rambo.defData.ChestSaleDef> chests
		{
			get
			{
				return this._get_chests();
			}
		}
		
		
		protected global::System.Collections.Generic.Dictionary<string, lanvetor.rambo.defData.ChestSaleDef> _get_chests()
		{
			return this._chests;
		}
		
		
		protected double _get_duration()
		{
			return this._duration;
		}
		
		
		protected global::System.Collections.Generic.Dictionary<string, lanvetor.rambo.defData.ProductSaleDef> _get_productValues()
		{
			return this._productValues;
		}
		
		
		protected double _get_startTime()
		{
			return this._startTime;
		}
		
		
	}
}
