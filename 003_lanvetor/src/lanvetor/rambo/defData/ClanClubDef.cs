using haxe.root;
using haxe.lang;
namespace lanvetor.rambo.defData{
	/// <summary>
	/// Clan club definition, where clan perks are researched; its levels are ClanClubLevelDef entries.
	/// </summary>
	public class ClanClubDef : MapItemDef{
		public ClanClubDef(object value) : base(((object) (value) )){
		}
		
		protected override MapItemLevelDef[] _init_levels(object value){
			Array a = ((Array) (value) );
			ClanClubLevelDef[] levels = new ClanClubLevelDef[a.length];
			for (int i = 0; i < a.length; i++) {
				levels[i] = new ClanClubLevelDef(((object) (a.__get(i)) ));
			}
			return ((MapItemLevelDef[]) ((object) (levels)) );
		}
		
	}
	
}
