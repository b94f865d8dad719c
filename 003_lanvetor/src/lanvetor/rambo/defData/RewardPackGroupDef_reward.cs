/*
 * Holds up to three optional reward kinds: a chest, consumables and a hero part. Each is parsed
 * from its own nested object by its own definition type. Any combination may be present, and
 * absent kinds stay null.
 */
using System;

namespace lanvetor.rambo.defData
{
	public class RewardPackGroupDef_reward
	{
		public RewardPackGroupDef_reward(Object value)
		{
			// Each kind is checked separately, so a source with none of them yields an object
			// whose three properties all return null.
			if (haxe.root.Reflect.hasField(value, "chest"))
			{
				this._chest = new lanvetor.rambo.defData.RewardPackGroupDef_reward_chest(haxe.lang.Runtime.getField(value, "chest", 1169598145, true));
			}
			
			if (haxe.root.Reflect.hasField(value, "consumables"))
			{
				this._consumables = new global::lanvetor.rambo.defData.ConsumablesRewardDef(haxe.lang.Runtime.getField(value, "consumables", 1021241968, true));
			}
			
			if (haxe.root.Reflect.hasField(value, "heroPart"))
			{
				this._heroPart = new global::lanvetor.rambo.defData.HeroPartRewardDef(haxe.lang.Runtime.getField(value, "heroPart", 1472908557, true));
			}
		}
		
		
		protected lanvetor.rambo.defData.RewardPackGroupDef_reward_chest _chest;
		
		protected lanvetor.rambo.defData.ConsumablesRewardDef _consumables;
		
		protected lanvetor.rambo.defData.HeroPartRewardDef _heroPart;
		
		/// <summary>
		/// Properties return the instances built in the constructor. A null here means the source
		/// lacked that kind.
		/// </summary>
		public lanvetor.rambo.defData.HeroPartRewardDef heroPart
		{
			get
			{
				return this._get_heroPart();
			}
		}
		
		
		public lanvetor.rambo.defData.ConsumablesRewardDef consumables
		{
			get
			{
				return this._get_consumables();
			}
		}
		
		
		public lanvetor.rambo.defData.RewardPackGroupDef_reward_chest chest
		{
			get
			{
				return this._get_chest();
			}
		}
		
		
		protected lanvetor.rambo.defData.RewardPackGroupDef_reward_chest _get_chest()
		{
			return this._chest;
		}
		
		
		protected lanvetor.rambo.defData.ConsumablesRewardDef _get_consumables()
		{
			return this._consumables;
		}
		
		
		protected lanvetor.rambo.defData.HeroPartRewardDef _get_heroPart()
		{
			return this._heroPart;
		}
		
		
	}
}
