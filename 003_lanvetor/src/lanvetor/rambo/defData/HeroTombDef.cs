namespace lanvetor.rambo.defData {
    /// <summary>
    /// Map item left where a hero fell; its levels are plain MapItemLevelDef objects.
    /// </summary>
    public class HeroTombDef : MapItemDef {
        public HeroTombDef(object value) : base(value) {
        }
    }
}
