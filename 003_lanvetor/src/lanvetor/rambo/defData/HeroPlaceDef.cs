namespace lanvetor.rambo.defData {
    /// <summary>
    /// Map item on which a hero stands; its levels are plain MapItemLevelDef objects.
    /// </summary>
    public class HeroPlaceDef : MapItemDef {
        public HeroPlaceDef(object value) : base(value) {
        }
    }
}
