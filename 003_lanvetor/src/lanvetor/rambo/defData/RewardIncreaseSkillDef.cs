/*
 * Multiplier skill that can name a resource. The base constructor reads the shared fields, and
 * then an optional resource id is added.
 */
using System;

namespace lanvetor.rambo.defData
{
	public class RewardIncreaseSkillDef : global::lanvetor.rambo.defData.MultiplierSkillDef
	{
		public RewardIncreaseSkillDef(Object value) : base(value)
		{
			// Without resourceId, the id stays null.
			if (haxe.root.Reflect.hasField(value, "resourceId"))
			{
				this._resourceId = global::haxe.lang.Runtime.toString(haxe.lang.Runtime.getField(value, "resourceId", 1091300425, true));
			}
		}
		
		
		protected string _resourceId;
		
		public string resourceId
		{
			get
			{
				return this._get_resourceId();
			}
		}
		
		
		protected string _get_resourceId()
		{
			return this._resourceId;
		}
		
		
	}
}
