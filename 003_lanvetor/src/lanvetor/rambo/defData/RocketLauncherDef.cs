/*
 * Tower definition that adds a burst reload value. It builds its levels as rocket launcher levels
 * constructed directly, not through the factory.
 */
using System;

namespace lanvetor.rambo.defData
{
	public class RocketLauncherDef : global::lanvetor.rambo.defData.TowerDef
	{
		public RocketLauncherDef(Object value) : base(value)
		{
			// Read after the tower base constructor. The fraction is truncated, so 1.5 becomes 1.
			this._burstReload = ((int) (haxe.lang.Runtime.getField_f(value, "burstReload", 1753576729, true)) );
		}
		
		
		protected int _burstReload;
		
		public int burstReload
		{
			get
			{
				return this._get_burstReload();
			}
		}
		
		
		protected int _get_burstReload()
		{
			return this._burstReload;
		}
		
		
		protected override lanvetor.rambo.defData.MapItemLevelDef[] _init_levels(object value)
		{
			global::haxe.root.Array a = ((global::haxe.root.Array) (value) );
			int b = a.length;
			lanvetor.rambo.defData.RocketLauncherLevelDef[] c = new lanvetor.rambo.defData.RocketLauncherLevelDef[b];
			
			while (b-- > 0)
			{
				c[b] = new lanvetor.rambo.defData.RocketLauncherLevelDef(a.__get(b));
			}
			
			// The array stays typed as RocketLauncherLevelDef[], so storing another level type
			// into it later throws.
			return ((lanvetor.rambo.defData.MapItemLevelDef[]) (c) );
		}
		
		
	}
}
