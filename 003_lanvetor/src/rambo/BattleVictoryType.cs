/*
 * Defines six fixed battle-victory kinds as Haxe enum values, each known by its index, with getTag
 * mapping that index back to its name in __hx_constructs.
 */
using System;

namespace rambo
{
	public class BattleVictoryType : haxe.lang.Enum
	{
		public BattleVictoryType ( int index ) : base ( index )
		{
		}
		/// <summary>
		/// Name order must match the indices passed below, so index 3 gives Equip.
		/// </summary>
		public static readonly string[] __hx_constructs = new string[] { "Zone", "Story", "Mine", "Equip", "Revenge", "ClanBase" };
		
		public static readonly BattleVictoryType Zone = new BattleVictoryType ( 0 );
		
		public static readonly BattleVictoryType Story = new BattleVictoryType ( 1 );
		
		public static readonly BattleVictoryType Mine = new BattleVictoryType ( 2 );
		
		public static readonly BattleVictoryType Equip = new BattleVictoryType ( 3 );
		
		public static readonly BattleVictoryType Revenge = new BattleVictoryType ( 4 );
		
		public static readonly BattleVictoryType ClanBase = new BattleVictoryType ( 5 );
		
		public override string getTag ( )
		{
			return __hx_constructs[index];
		}
		
		
	}
}
