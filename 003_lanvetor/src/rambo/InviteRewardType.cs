/*
 * Defines two invite-reward kinds as Haxe enum values whose index selects the name getTag returns,
 * so Register is 0 and Level is 1.
 */
using System;

namespace rambo
{
	public class InviteRewardType : haxe.lang.Enum
	{
		public InviteRewardType ( int index ) : base ( index )
		{
		}
		public static readonly string[] __hx_constructs = new string[] { "Register", "Level" };
		
		public static readonly InviteRewardType Register = new InviteRewardType ( 0 );
		
		public static readonly InviteRewardType Level = new InviteRewardType ( 1 );
		
		public override string getTag ( )
		{
			return __hx_constructs[index];
		}
		
		
	}
}
