/*
 * Wraps another restriction and grants each carrier check only when the wrapped one allows it and
 * NoWarOrScout also holds.
 */
using Rambo.Utils;
using lanvetor.rambo.clanData;

namespace Rambo.Clan {
    public class WarMapRestriction: IMapEditableRestriction {
        
        private readonly IMapEditableRestriction _role;
        private readonly ClanWarData _war;

        public WarMapRestriction(IMapEditableRestriction role, ClanWarData war) {
            _role = role;
            _war = war;
        }

        public bool CanEditCarrierItems() {
            return _role.CanEditCarrierItems() && NoWarOrScout();
        }

        public bool CanMoveCarrierHeroes(bool isOwnHero) {
            return _role.CanMoveCarrierHeroes(isOwnHero) && NoWarOrScout();
        }

        public bool CanRemoveCarrierHeroes(bool isOwnHero) {
            return _role.CanRemoveCarrierHeroes(isOwnHero) && NoWarOrScout();
        }

        /// <summary>
        /// Holds when there is no war data, when IsScout reports true, or when ownCarrierDestroyed
        /// is set.
        /// </summary>
        private bool NoWarOrScout() {
            return _war == null || _war.IsScout() || _war.ownCarrierDestroyed;
        }
    }
}
