/*
 * Holds a player level's attack cost and experience, both read from a dynamic object at
 * construction and exposed as read-only properties.
 */
using System;

namespace lanvetor.rambo.defData
{
	public class PlayerLevelDef
	{
		public PlayerLevelDef(Object value)
		{
			// The numeric field arrives as a double, and the int cast truncates toward zero, so
			// 2.9 becomes 2.
			this._attackCost = ((int) (haxe.lang.Runtime.getField_f(value, "attackCost", 2079025717, true)) );
			this._exp = ((int) (haxe.lang.Runtime.getField_f(value, "exp", 5049501, true)) );
		}
		
		
		protected int _attackCost;
		
		protected int _exp;
		
		public int exp
		{
			get
			{
				return this._get_exp();
			}
		}
		
		
		public int attackCost
		{
			get
			{
				return this._get_attackCost();
			}
		}
		
		
		protected int _get_attackCost()
		{
			return this._attackCost;
		}
		
		
		protected int _get_exp()
		{
			return this._exp;
		}
		
		
	}
}
