/*
 * Permission checks for editing carrier items and for moving or removing own or other heroes.
 */
namespace Rambo.Clan
{
	public interface IMapEditableRestriction
	{
		bool CanEditCarrierItems();

		bool CanMoveCarrierHeroes(bool isOwnHero);

		bool CanRemoveCarrierHeroes(bool isOwnHero);
	}
}
