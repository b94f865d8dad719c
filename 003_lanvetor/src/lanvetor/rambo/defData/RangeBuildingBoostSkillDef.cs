/*
 * Extends the multiplier skill definition with an area of effect. After the base constructor reads
 * its own fields, this one adds an optional battle type and definition id, plus a required radius
 * and stat name.
 */
using System;

namespace lanvetor.rambo.defData
{
	public class RangeBuildingBoostSkillDef : global::lanvetor.rambo.defData.MultiplierSkillDef
	{
		public RangeBuildingBoostSkillDef(Object value) : base(value)
		{
			// An absent battleType or defId leaves the string null. The base constructor has
			// already consumed the same source object before these reads.
			if (haxe.root.Reflect.hasField(value, "battleType"))
			{
				this._battleType = global::haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "battleType", 1517674514, true));
			}
			
			if (haxe.root.Reflect.hasField(value, "defId"))
			{
				this._defId = global::haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "defId", 1461859584, true));
			}
			
			// Radius is truncated to an int, so 4.5 becomes 4.
			this._radius = ((int) (haxe.lang.Runtime.getField_f(value, "radius", 821481554, true)) );
			// Stat is read with no presence check.
			this._stat = global::haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "stat", 1281090516, true));
		}
		
		
		protected string _battleType;
		
		protected string _defId;
		
		protected int _radius;
		
		protected string _stat;
		
		public string stat
		{
			get
			{
				return this._get_stat();
			}
		}
		
		
		public int radius
		{
			get
			{
				return this._get_radius();
			}
		}
		
		
		public string defId
		{
			get
			{
				return this._get_defId();
			}
		}
		
		
		public string battleType
		{
			get
			{
				return this._get_battleType();
			}
		}
		
		
		protected string _get_battleType()
		{
			return this._battleType;
		}
		
		
		protected string _get_defId()
		{
			return this._defId;
		}
		
		
		protected int _get_radius()
		{
			return this._radius;
		}
		
		
		protected string _get_stat()
		{
			return this._stat;
		}
		
		
	}
}
