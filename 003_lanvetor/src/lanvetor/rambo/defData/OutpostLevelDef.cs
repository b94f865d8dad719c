/*
 * Adds nothing to MapItemLevelDef; it only passes value to the base constructor.
 */
using haxe.lang;
using haxe.root;

namespace lanvetor.rambo.defData
{
	public class OutpostLevelDef : MapItemLevelDef
	{
		public OutpostLevelDef(object value): base(value)
		{
		}
	}
}
