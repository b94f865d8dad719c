/*
 * Holds the three turret states as shared instances numbered 0 to 2. Turret.update switches on
 * that number, and getTag turns it into a name.
 */
using System;

namespace rambo.battle.entities {
	/// <summary>
	/// Turret states. Index order matches the switch in Turret.update.
	/// </summary>
	public class TurretState : haxe.lang.Enum {
		public TurretState(int index) : base(index) {
		}
		
		
		/// <summary>
		/// Each name's position must equal the index passed to its instance below.
		/// </summary>
		public static readonly string[] __hx_constructs = new string[]{"INACTIVE", "IDLE", "ATTACK"};
		
		public static readonly global::rambo.battle.entities.TurretState INACTIVE = new global::rambo.battle.entities.TurretState(0);
		
		public static readonly global::rambo.battle.entities.TurretState IDLE = new global::rambo.battle.entities.TurretState(1);
		
		public static readonly global::rambo.battle.entities.TurretState ATTACK = new global::rambo.battle.entities.TurretState(2);
		
		public override string getTag() {
			unchecked {
				// For example, IDLE has index 1 and returns "IDLE".
				return rambo.battle.entities.TurretState.__hx_constructs[this.index];
			}
		}
		
		
	}
}
