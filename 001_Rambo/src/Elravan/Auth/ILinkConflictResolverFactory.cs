namespace Elravan.Auth
{
	/// <summary>
	/// Primary resolvers serve Facebook, secondary ones the platform's game service. A selector is
	/// shown when the conflict is found on its own at start; a relink when the player signed in.
	/// </summary>
	public interface ILinkConflictResolverFactory
	{
		ILinkConflictResolver CreatePrimarySelector();

		ILinkConflictResolver CreatePrimaryRelink();

		ILinkConflictResolver CreateSecondarySelector();

		ILinkConflictResolver CreateSecondaryRelink();

		ILoadingUiPresenter CreateLoadingUi();
	}
}
