/*
 * Level entry that adds nothing to MapItemLevelDef; all parsing happens in the base constructor.
 */
namespace lanvetor.rambo.defData {
    public class TrainingCampLevelDef : MapItemLevelDef {
        public TrainingCampLevelDef(object value) : base(value) {
        }
    }
}
