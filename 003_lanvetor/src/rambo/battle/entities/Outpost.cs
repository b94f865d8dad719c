/*
 * Building that serves as the battle's headquarters. The constructor registers it as
 * State.instance.hq and throws if one is already set, so a State holds at most one. changeHealth
 * ends the battle with a win when its health drops from above zero to zero or below.
 */
using haxe.root;


namespace rambo.battle.entities
{
	public class Outpost : global::rambo.battle.entities.Building
	{
		public Outpost(global::haxe.lang.EmptyObject empty)  : base(global::haxe.lang.EmptyObject.EMPTY)
		{
		}
		
		
		public Outpost(global::rambo.battle.MapObjectDef def, global::rambo.battle.ObjectState desc, int id)  : base(global::haxe.lang.EmptyObject.EMPTY)
		{
			global::rambo.battle.entities.Outpost.__hx_ctor_rambo_battle_entities_Outpost(this, def, desc, id);
		}
		
		
		public static void __hx_ctor_rambo_battle_entities_Outpost(global::rambo.battle.entities.Outpost __hx_this, global::rambo.battle.MapObjectDef def, global::rambo.battle.ObjectState desc, int id)
		{
			global::rambo.battle.entities.Building.__hx_ctor_rambo_battle_entities_Building(__hx_this, def, desc, id);
			// A second Outpost in the same State throws before it can replace the first.
			if (( global::rambo.battle.State.instance.hq != default(global::rambo.battle.entities.Building) )) 
			{
				throw ((global::haxe.lang.HaxeException) (global::haxe.lang.HaxeException.wrap("HQ is already set!")) );
			}
			
			global::rambo.battle.State.instance.hq = __hx_this;
		}
		
		
		public override void changeHealth(int change, object addEnergy)
		{
			bool addEnergy1 = ( ( addEnergy == null ) ? (true) : (global::haxe.lang.Runtime.toBool(addEnergy)) );
			bool hadHealth = this.health > 0;
			// The base is always called with addEnergy false, whatever the caller passed.
			base.changeHealth(change, ((object) (false) ));
			// hadHealth is taken before the change, so winBattle runs only on the crossing;
			// further damage to an outpost already at zero does not call it again.
			if (( hadHealth && ( this.health <= 0 ) )) 
			{
				global::rambo.battle.State.instance.winBattle();
			}
			
		}
		
		
		public override object __hx_getField(string field, int hash, bool throwErrors, bool isCheck, bool handleProperties)
		{
			{
				int __temp_stmt638 = default(int);
				int __temp_hash795 = hash;
				if (( __temp_hash795 == 1681121836 )) 
				{
					__temp_stmt638 = 1681121836;
				}
				else 
				{
					__temp_stmt638 = -1;
				}
				
				if (( __temp_stmt638 != -1 )) 
				{
					return new global::haxe.lang.Closure(this, "changeHealth", 1681121836);
				}
				
			}
			
			return base.__hx_getField(field, hash, throwErrors, isCheck, handleProperties);
		}
		
	}
}
