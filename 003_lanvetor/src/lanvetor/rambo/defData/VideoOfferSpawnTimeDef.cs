/*
 * Groups video-offer spawn timing into two required sub-records, poor and rich. Each is built from
 * the matching nested object by its own class, and both classes read the same limit, max and min
 * fields. This type only routes the nested objects to those constructors and exposes them through
 * read-only properties.
 */
using haxe.lang;
namespace lanvetor.rambo.defData{
	public class VideoOfferSpawnTimeDef {
		
		public VideoOfferSpawnTimeDef(object value) {
			// Both sub-records are created with new in the constructor, so after construction
			// neither poor nor rich is null.
			this._poor = new global::lanvetor.rambo.defData.VideoOfferSpawnTimeDef_poor(global::haxe.lang.Runtime.getField(value, "poor", 1247576290, true));
			this._rich = new global::lanvetor.rambo.defData.VideoOfferSpawnTimeDef_rich(global::haxe.lang.Runtime.getField(value, "rich", 1269454364, true));
		}
		
		
		public global::lanvetor.rambo.defData.VideoOfferSpawnTimeDef_rich rich {
			get {
				return this._get_rich();
			}
			
		}
		
		
		public global::lanvetor.rambo.defData.VideoOfferSpawnTimeDef_poor poor {
			get {
				return this._get_poor();
			}
			
		}
		
		
		protected global::lanvetor.rambo.defData.VideoOfferSpawnTimeDef_poor _get_poor() {
			return this._poor;
		}
		
		
		protected global::lanvetor.rambo.defData.VideoOfferSpawnTimeDef_rich _get_rich() {
			return this._rich;
		}
		
		
		 protected global::lanvetor.rambo.defData.VideoOfferSpawnTimeDef_poor _poor;
		
		 protected global::lanvetor.rambo.defData.VideoOfferSpawnTimeDef_rich _rich;
		
	}
}
