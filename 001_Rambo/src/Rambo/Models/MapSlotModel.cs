/*
 * Tracks whether a map slot can be used. A slot with no restriction starts available; otherwise
 * Init either unlocks it at once or watches the restriction and unlocks it when the restriction is
 * satisfied. Dispose releases that watch.
 */
using System;
using lanvetor.rambo.defData;

namespace Rambo.Models {

	public class MapSlotModel : IDisposable {

		public readonly string Id;
		public readonly MapSlotDef Def;

		public event Action<bool> AvailableChanged;
		public bool Available { get; private set; }

		private IRestrictionEntry _restrictionEntry;

		public MapSlotModel(string id, MapSlotDef def) {
			Id = id;
			Def = def;
			Available = def.restriction == null;
		}

		public void Init(RestrictionManager restrictionManager) {
			if (Def.restriction != null) {
				if (restrictionManager.IsRestrictionSatisfied(Def.restriction)) {
					MakeAvailable();
				} else {
					_restrictionEntry = restrictionManager.WatchRestriction(Def.restriction);
					// The entry is kept in a field so that Dispose can release the watch if the
					// slot is torn down before it unlocks.
					_restrictionEntry.Satisfied += MakeAvailable;
				}
			}
		}

		/// <summary>
		/// Returns early when already available, so AvailableChanged fires at most once per slot
		/// and only on the change from false to true.
		/// </summary>
		public void MakeAvailable() {
			if (Available)
				return;

			Available = true;
			if (AvailableChanged != null)
				AvailableChanged(Available);
		}

		public void Dispose() {
			if (_restrictionEntry != null) {
				_restrictionEntry.Dispose();
				_restrictionEntry = null;
			}
		}

	}

}
