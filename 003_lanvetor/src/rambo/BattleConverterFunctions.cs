/*
 * Closure objects that BattleConverter uses while it walks replay data, hero and skill
 * definitions, map item levels, hero states and squads. Each class receives the variables it needs
 * through its constructor and keeps them in public fields, and its base call fixes the arity. The
 * runtime then calls the matching __hx_invoke override, passing each argument as a double slot and
 * an object slot. Several closures fill collections the caller owns (defs, skills, battleHeroes)
 * or a SquadState the caller owns, so the caller sees the results only after the iteration that
 * runs them has finished. The hero stat closures combine calculateHeroStats with perk values taken
 * from the context's modules.
 */
using System;
using haxe.lang;
using haxe.root;

namespace rambo {
	/// <summary>
	/// Wraps getStateHeroes so it can be passed as a one-argument function; each call forwards the
	/// context and object given at construction together with the function argument.
	/// </summary>
	public class BattleConverter_convertBattleReplay_112__Fun_0 : Function {
		public BattleConverter_convertBattleReplay_112__Fun_0(object a2, global::rambo.Context a1) : base(1, 0) {
			this.a2 = a2;
			this.a1 = a1;
		}
		
		public object a2;
		public global::rambo.Context a1;
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			// Each argument arrives in two slots: the object slot, or the double slot when the
			// object slot equals Runtime.undefined. Every invoke method below opens with the same
			// unpacking.
			global::haxe.lang.Function a = __fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((global::haxe.lang.Function) (object) __fn_float1) : ((global::haxe.lang.Function) __fn_dyn1);
			// The result of getStateHeroes is not used, and the closure always returns null.
			global::rambo.BattleConverter.getStateHeroes(this.a1, a2, a);
			return null;
		}
		
	}
}




namespace rambo {
	/// <summary>
	/// Forwards to getStateHeroes in the same way as the class above, using its own captured pair.
	/// </summary>
	public class BattleConverter_convertBattleReplay_112__Fun : Function {
		public BattleConverter_convertBattleReplay_112__Fun(object a21, global::rambo.Context a11) : base(1, 0) {
			this.a21 = a21;
			this.a11 = a11;
		}
		
		public object a21;
		public global::rambo.Context a11;
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			global::haxe.lang.Function a = __fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((global::haxe.lang.Function) (object) __fn_float1) : ((global::haxe.lang.Function) __fn_dyn1);
			global::rambo.BattleConverter.getStateHeroes(this.a11, a21, a);
			return null;
		}
		
	}
}




namespace rambo {
	/// <summary>
	/// Callback over hero entries that receives a key, a hero record and a third argument; only the
	/// hero record is read.
	/// </summary>
	public class BattleConverter_convertHeroDefs_317__Fun : Function {
		public BattleConverter_convertHeroDefs_317__Fun(object heroDefs, global::haxe.ds.StringMap defs) : base(3, 0) {
			this.heroDefs = heroDefs;
			this.defs = defs;
		}
		
		public object heroDefs;
		public global::haxe.ds.StringMap defs;
		public override object __hx_invoke3_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2, double __fn_float3, object __fn_dyn3) {
			object a = __fn_dyn3 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float3)) : __fn_dyn3;
			object b = __fn_dyn2 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float2)) : __fn_dyn2;
			string c = __fn_dyn1 == global::haxe.lang.Runtime.undefined ? global::haxe.lang.Runtime.toString(((object) (__fn_float1))) : global::haxe.lang.Runtime.toString(__fn_dyn1);
			// Caches each converted definition under its defId. The first hero with a given defId
			// runs convertHeroDef on the matching heroDefs field, and later heroes with the same
			// defId are skipped, so each def is converted at most once per map.
			if (!this.defs.exists(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(b, "defId", 1461859584, true)))) {
				this.defs.@set(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(b, "defId", 1461859584, true)), global::rambo.BattleConverter.convertHeroDef(global::haxe.root.Reflect.field(this.heroDefs, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(b, "defId", 1461859584, true)))));
			}
			return null;
		}
		
	}
}




namespace rambo {
	/// <summary>
	/// Copies one level's damage from the raw level record (second argument) onto the
	/// MapObjectLevelDef (first argument).
	/// </summary>
	public class BattleConverter_convertMapItemDef_450__Fun : Function {
		public BattleConverter_convertMapItemDef_450__Fun() : base(2, 0) {
		}
		
		public static BattleConverter_convertMapItemDef_450__Fun __hx_current;
		public override object __hx_invoke2_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2) {
			object a = __fn_dyn2 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float2)) : __fn_dyn2;
			global::rambo.battle.MapObjectLevelDef b = __fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((global::rambo.battle.MapObjectLevelDef) (object) __fn_float1) : ((global::rambo.battle.MapObjectLevelDef) __fn_dyn1);
			b.damage = ((int) (global::haxe.lang.Runtime.getField_f(a, "damage", 501518447, true)) );
			return null;
		}
		
	}
}




namespace rambo {
	/// <summary>
	/// Works like the 450 variant but copies health only.
	/// </summary>
	public class BattleConverter_convertMapItemDef_398__Fun : Function {
		public BattleConverter_convertMapItemDef_398__Fun() : base(2, 0) {
		}
		
		public static BattleConverter_convertMapItemDef_398__Fun __hx_current;
		public override object __hx_invoke2_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2) {
			object a = __fn_dyn2 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float2)) : __fn_dyn2;
			global::rambo.battle.MapObjectLevelDef b = __fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((global::rambo.battle.MapObjectLevelDef) (object) __fn_float1) : ((global::rambo.battle.MapObjectLevelDef) __fn_dyn1);
			b.health = ((int) (global::haxe.lang.Runtime.getField_f(a, "health", 2097555612, true)) );
			return null;
		}
		
	}
}




namespace rambo {
	/// <summary>
	/// Copies health, damage and burst; the raw field burst is stored in burstLength.
	/// </summary>
	public class BattleConverter_convertMapItemDef_409__Fun : Function {
		public BattleConverter_convertMapItemDef_409__Fun() : base(2, 0) {
		}
		
		public static BattleConverter_convertMapItemDef_409__Fun __hx_current;
		public override object __hx_invoke2_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2) {
			object a = __fn_dyn2 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float2)) : __fn_dyn2;
			global::rambo.battle.MapObjectLevelDef b = __fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((global::rambo.battle.MapObjectLevelDef) (object) __fn_float1) : ((global::rambo.battle.MapObjectLevelDef) __fn_dyn1);
			b.health = ((int) (global::haxe.lang.Runtime.getField_f(a, "health", 2097555612, true)) );
			b.damage = ((int) (global::haxe.lang.Runtime.getField_f(a, "damage", 501518447, true)) );
			b.burstLength = ((int) (global::haxe.lang.Runtime.getField_f(a, "burst", 988919200, true)) );
			return null;
		}
		
	}
}




namespace rambo {
	/// <summary>
	/// Builds one HeroState per entry and appends it to the captured battleHeroes, so the output
	/// order follows the iteration order. The key is the hero id, the second argument is the hero
	/// record (defId, level, fusionCounter) and the third argument holds coords.
	/// </summary>
	public class BattleConverter_convertHeroesState_525__Fun : Function {
		public BattleConverter_convertHeroesState_525__Fun(object heroDefs, double healthModifier, global::rambo.Context context, global::haxe.root.Array battleHeroes) : base(3, 0) {
			this.heroDefs = heroDefs;
			this.healthModifier = healthModifier;
			this.context = context;
			this.battleHeroes = battleHeroes;
		}
		
		public object heroDefs;
		public double healthModifier;
		public global::rambo.Context context;
		public global::haxe.root.Array battleHeroes;
		public override object __hx_invoke3_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2, double __fn_float3, object __fn_dyn3) {
			object a = __fn_dyn3 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float3)) : __fn_dyn3;
			object b = __fn_dyn2 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float2)) : __fn_dyn2;
			string c = __fn_dyn1 == global::haxe.lang.Runtime.undefined ? global::haxe.lang.Runtime.toString(((object) (__fn_float1))) : global::haxe.lang.Runtime.toString(__fn_dyn1);
			global::rambo.battle.HeroState d = new global::rambo.battle.HeroState();
			d.heroId = c;
			d.def = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(b, "defId", 1461859584, true));
			// Coordinates come from the coords object of the third argument and are truncated to
			// int.
			d.y = ((int) (global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(a, "coords", 1216652318, true), "y", 121, true)) );
			d.x = ((int) (global::haxe.lang.Runtime.getField_f(global::haxe.lang.Runtime.getField(a, "coords", 1216652318, true), "x", 120, true)) );
			object e = global::haxe.root.Reflect.field(this.heroDefs, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(b, "defId", 1461859584, true)));
			int f = ((int) (global::haxe.lang.Runtime.getField_f(b, "fusionCounter", 245947224, true)) );
			object h = this.context.modules.heroes.calculateHeroStats(e, ((int) (global::haxe.lang.Runtime.getField_f(b, "level", 1919096196, true)) ), f);
			// Perk bonuses are computed from the base stats, not the modified ones: i is base
			// health times the HeroDefendHealth perk value, and j is base damage times the
			// HeroDefendDamage perk value.
			double i = ((int) (global::haxe.lang.Runtime.getField_f(h, "health", 2097555612, true)) ) * this.context.modules.perks.getPerksValueFromOwner("HeroDefendHealth", null);
			double j = ((int) (global::haxe.lang.Runtime.getField_f(h, "damage", 501518447, true)) ) * this.context.modules.perks.getPerksValueFromOwner("HeroDefendDamage", null);
			d.fusion = f;
			// Only base health is scaled by healthModifier; the perk bonus is added unscaled.
			// Example: base 1000, healthModifier 1.5 and perk 0.1 give i = 100 and health =
			// (int)(1500 + 100) = 1600.
			d.health = ((int) (((int) (global::haxe.lang.Runtime.getField_f(h, "health", 2097555612, true)) ) * this.healthModifier + i) );
			// Base damage is divided by the def's burst, or by 1 when the def has no burst field,
			// and the perk bonus is added afterwards. The division is floating point because the
			// ternary is double. Example: damage 301, burst 3 and perk 0.2 give j = 60.2 and
			// damage = (int)(100.33 + 60.2) = 160.
			d.damage = ((int) ((( ((int) (global::haxe.lang.Runtime.getField_f(h, "damage", 501518447, true)) ) ) / ((( global::haxe.root.Reflect.hasField(e, "burst") ? ( ( global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(e, "burst", 988919200, true)) )) :  ( ((double) (1) ) ))))) + j) );
			d.skill = global::rambo.BattleConverter.convertHeroSkill(b, this.context);
			this.battleHeroes.push(d);
			return null;
		}
		
	}
}




namespace rambo {
	/// <summary>
	/// Called with hero indices to pick the squad's hero. skip is a one-element array, so every
	/// call of this closure reads and changes the same flag.
	/// </summary>
	public class BattleConverter_convertSquadsState_573__Fun : Function {
		public BattleConverter_convertSquadsState_573__Fun(bool[] skip, object selfHeroes, object heroDefs, global::rambo.Context context, global::rambo.battle.SquadState battleSquad) : base(1, 0) {
			this.skip = skip;
			this.selfHeroes = selfHeroes;
			this.heroDefs = heroDefs;
			this.context = context;
			this.battleSquad = battleSquad;
		}
		
		public bool[] skip;
		public object selfHeroes;
		public object heroDefs;
		public global::rambo.Context context;
		public global::rambo.battle.SquadState battleSquad;
		public override object __hx_invoke1_o(double __fn_float1, object __fn_dyn1) {
			int a = __fn_dyn1 == global::haxe.lang.Runtime.undefined ? ((int) (__fn_float1)) : ((int) global::haxe.lang.Runtime.toInt(__fn_dyn1));
			// The index is turned into a string to read the matching field of selfHeroes.
			object b = global::haxe.root.Reflect.field(this.selfHeroes, global::haxe.root.Std.@string(((object) (a))));
			// A record that has deathEndTime counts as dead. A living hero clears the shared flag.
			// A dead hero is skipped only while the flag is still set, that is, until a living
			// hero has been seen.
			bool c = global::haxe.root.Reflect.hasField(b, "deathEndTime");
			if (!c) {
				this.skip[0] = false;
			} else {
				if (this.skip[0]) {
					return null;
				}
			}
			global::rambo.battle.HeroState d = new global::rambo.battle.HeroState();
			d.def = global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(b, "defId", 1461859584, true));
			object e = global::haxe.root.Reflect.field(this.heroDefs, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(b, "defId", 1461859584, true)));
			object f = this.context.modules.heroes.calculateHeroStats(e, ((int) (global::haxe.lang.Runtime.getField_f(b, "level", 1919096196, true)) ), ((int) (global::haxe.lang.Runtime.getField_f(b, "fusionCounter", 245947224, true)) ));
			// Attack-side perk bonuses come from getPerksValueFromSelf, whereas convertHeroesState
			// uses getPerksValueFromOwner with the defend perks.
			double h = ((int) (global::haxe.lang.Runtime.getField_f(f, "health", 2097555612, true)) ) * this.context.modules.perks.getPerksValueFromSelf("HeroAttackHealth", null);
			double i = ((int) (global::haxe.lang.Runtime.getField_f(f, "damage", 501518447, true)) ) * this.context.modules.perks.getPerksValueFromSelf("HeroAttackDamage", null);
			d.level = ((int) (global::haxe.lang.Runtime.getField_f(b, "level", 1919096196, true)) );
			d.fusion = ((int) (global::haxe.lang.Runtime.getField_f(b, "fusionCounter", 245947224, true)) );
			// A dead hero is kept with health 0. Otherwise health = base health + perk bonus, with
			// no extra modifier. Example: base 800 and HeroAttackHealth 0.25 give h = 200 and
			// health = 1000.
			d.health = ( ( c ) ? (((int) (0) )) : ((int) (((int) (global::haxe.lang.Runtime.getField_f(f, "health", 2097555612, true)) ) + h)) );
			// Damage uses the same burst formula as in convertHeroesState, with the attack perk
			// bonus i added after the division.
			d.damage = ((int) ((( ((int) (global::haxe.lang.Runtime.getField_f(f, "damage", 501518447, true)) ) ) / ((( global::haxe.root.Reflect.hasField(e, "burst") ? ( ( global::haxe.lang.Runtime.toInt(global::haxe.lang.Runtime.getField(e, "burst", 988919200, true)) )) : ( ((double) (1) ) ))))) + i) );
			d.skill = global::rambo.BattleConverter.convertHeroSkill(b, this.context);
			// Each processed call overwrites the squad's hero, so the last processed index decides
			// the result.
			this.battleSquad.hero = d;
			return null;
		}
		
	}
}




namespace rambo {
	/// <summary>
	/// Collects the skill definitions the heroes use: the defId of the second argument selects a
	/// hero def, and that def's skillId selects the skill def.
	/// </summary>
	public class BattleConverter_convertHeroSkills_633__Fun : Function {
		public BattleConverter_convertHeroSkills_633__Fun(global::haxe.ds.StringMap skills, object skillDefs, object heroDefs) : base(3, 0) {
			this.skills = skills;
			this.skillDefs = skillDefs;
			this.heroDefs = heroDefs;
		}
		
		public global::haxe.ds.StringMap skills;
		public object skillDefs;
		public object heroDefs;
		public override object __hx_invoke3_o(double __fn_float1, object __fn_dyn1, double __fn_float2, object __fn_dyn2, double __fn_float3, object __fn_dyn3) {
			object a = __fn_dyn3 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float3)) : __fn_dyn3;
			object b = __fn_dyn2 == global::haxe.lang.Runtime.undefined ? ((object) (__fn_float2)) : __fn_dyn2;
			string c = __fn_dyn1 == global::haxe.lang.Runtime.undefined ? global::haxe.lang.Runtime.toString(((object) (__fn_float1))) : global::haxe.lang.Runtime.toString(__fn_dyn1);
			object d = global::haxe.root.Reflect.field(this.heroDefs, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(b, "defId", 1461859584, true)));
			// Converts each skillId once; heroes that share a skill reuse the first entry stored
			// in skills.
			if (!this.skills.exists(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(d, "skillId", 857480140, true)))) {
				this.skills.@set(global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(d, "skillId", 857480140, true)), global::rambo.BattleConverter.convertHeroSkillDef(global::haxe.root.Reflect.field(this.skillDefs, global::haxe.lang.Runtime.toString(global::haxe.lang.Runtime.getField(d, "skillId", 857480140, true)))));
			}
			return null;
		}
		
	}
}
