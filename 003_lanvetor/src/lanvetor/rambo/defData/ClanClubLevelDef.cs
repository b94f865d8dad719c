namespace lanvetor.rambo.defData{
	/// <summary>
	/// A level of the clan club.
	/// </summary>
	public class ClanClubLevelDef : MapItemLevelDef{
		public ClanClubLevelDef(object value) : base(((object) (value) )){
		}
		
	}
	
}
