/*
 * A map item definition whose levels are parsed as command post levels.
 */
using System;
using haxe.lang;
using haxe.root;

namespace lanvetor.rambo.defData {
	public class CommandPostDef : MapItemDef {
		
		public CommandPostDef(object value) : base(value) {
			
		}
		
		/// <summary>
		/// Makes one CommandPostLevelDef per source element in order, and array covariance lets the
		/// typed array be returned as MapItemLevelDef[].
		/// </summary>
		protected override MapItemLevelDef[] _init_levels(object value) {
			var levelsData = ((haxe.root.Array)value);
			var levels = new CommandPostLevelDef[levelsData.length];
			for (var i = 0; i < levels.Length; i++) {
				levels[i] = new CommandPostLevelDef(levelsData.__get(i));
			}
			return levels;
		}
		
	}
}
