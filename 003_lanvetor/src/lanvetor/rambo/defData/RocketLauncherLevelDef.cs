/*
 * Tower level that adds a required burst count, truncated from double to int after the tower level
 * constructor reads the same object.
 */
using System;

namespace lanvetor.rambo.defData
{
	public class RocketLauncherLevelDef : global::lanvetor.rambo.defData.TowerLevelDef
	{
		public RocketLauncherLevelDef(Object value) : base(value)
		{
			this._burst = ((int) (haxe.lang.Runtime.getField_f(value, "burst", 988919200, true)) );
		}
		
		
		protected int _burst;
		
		public int burst
		{
			get
			{
				return this._get_burst();
			}
		}
		
		
		protected int _get_burst()
		{
			return this._burst;
		}
		
		
	}
}
