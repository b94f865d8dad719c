/*
 * Maps each GUI controller type to the resource path of its prefab, and names the prefab used for
 * the modal backdrop. The table is static and built once, so every GuiMap instance gives the same
 * answers. Lookup is by exact type, so a subclass that is not listed gets no prefab even when its
 * base type is listed.
 */
using Elravan.Gui;
using System;
using System.Collections.Generic;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.Chat;
using Rambo.Gui.Controllers.ClanBankDialog;
using Rambo.Gui.Controllers.Clans;
using Rambo.Gui.Controllers.Elements;
using Rambo.Gui.Controllers.PreviewScreens;

namespace Rambo.Gui
{
	public class GuiMap : IGuiMap
	{
        /// <summary>
        /// Four preview controllers share the Gui/Preview/ScreenPreview prefab, so a prefab path
        /// alone does not tell which controller drives it. A controller type missing from this
        /// table makes GetPrefabName return null, so each new screen or dialog needs an entry here.
        /// Some paths here differ from those in GuiManager's own type list, which only records
        /// history and is never used for loading.
        /// </summary>
        private static readonly Dictionary<Type, string> _guiMap = new Dictionary<Type, string>()
		{
			{typeof(AchievementsDialog), "Gui/AchievementsDialog"},
			{typeof(ScreenLoading), "Gui/ScreenLoading"},
			{typeof(ScreenMain), "Gui/ScreenMain"},
			{typeof(ScreenLocal), "Gui/ScreenLocal"},
			{typeof(ScreenGlobal), "Gui/ScreenGlobal"},
			{typeof(ScreenBattle), "Gui/Battle/ScreenBattle"},
            {typeof(ScreenCellPreview), "Gui/Preview/ScreenPreview"},
            {typeof(ScreenRevengePreview), "Gui/Preview/ScreenPreview"},
            {typeof(ScreenForeignPreview), "Gui/Preview/ScreenPreview"},
            {typeof(ScreenClanPreview), "Gui/Preview/ScreenPreview"},
			{typeof(ScreenMine), "Gui/ScreenMine"},
			{typeof(ScreenCarrierMain), "Gui/Clans/ScreenCarrierMain"},
			{typeof(ScreenCarrier), "Gui/Clans/ScreenCarrier"},
			{typeof(ScreenPlayerMarket), "Gui/Market/ScreenPlayerMarket"},
			{typeof(ScreenClanMarket), "Gui/Market/ScreenClanMarket"},
			{typeof(TopDialog), "Gui/Tops/TopDialog"},
			{typeof(ScreenHeroSelect), "Gui/ScreenHeroSelect"},
			{typeof(ChestInfoDialog), "Gui/ChestInfoDialog"},
			{typeof(UnitSelectDialog), "Gui/UnitSelectDialog/UnitSelectDialog"},
			{typeof(SimpleDialog), "Gui/SimpleDialog"},
			{typeof(BattleEndDialog), "Gui/BattleEndDialog"},
			{typeof(InfoDialog), "Gui/InfoDialog"},
			{typeof(InfoHeroDialog), "Gui/InfoHeroDialog"},
			{typeof(UpgradeDialog), "Gui/UpgradeDialog"},
			{typeof(ScreenMessage), "Gui/ScreenMessage"},
			{typeof(BlockingOverlay), "Gui/BlockingOverlay"},
			{typeof(TrainingDialog), "Gui/TrainingDialog"},
			{typeof(BoostHeroDialog), "Gui/Heroes/BoostHeroDialog"},
			{typeof(ResearchDialog), "Gui/UnitUpgradeDialog/ResearchDialog"},
			{typeof(ResearchItemInfoDialog), "Gui/UnitUpgradeDialog/ResearchItemInfoDialog"},
			{typeof(ResearchItemUpgradeDialog), "Gui/UnitUpgradeDialog/ResearchItemUpgradeDialog"},
			{typeof(StrengthenSquadsDialog), "Gui/StrengthenSquadsDialog"},
			{typeof(ScreenReplay), "Gui/Replay/ScreenReplay"},
			{typeof(UiEffectModal), "Gui/UiEffectModal"},
			{typeof(ChooseProgressDialog), "Gui/ChooseProgressDialog"},
			{typeof(OfferDialog), "Gui/OfferDialog"},
			{typeof(OptionsDialog), "Gui/OptionsDialog"},
			{typeof(InboxWindow), "Gui/InboxWindow/InboxWindow"},
			{typeof(InviteInfoDialog), "Gui/InviteInfoDialog"},
			{typeof(InviteListDialog), "Gui/InviteListDialog"},
			{typeof(InviteRewardsDialog), "Gui/InviteRewardsDialog"},
			{typeof(NameDialog), "Gui/NameDialog"},
			{typeof(ShareDialog), "Gui/ShareDialog"},
			{typeof(RatingDialog), "Gui/RatingDialog"},
			{typeof(VideoOfferDialog), "Gui/VideoOfferDialog"},
			{typeof(ClanDialog), "Gui/Clans/ClanDialog"},
			{typeof(ClanInfoDialog), "Gui/Clans/ClanInfoDialog"},
			{typeof(ClanLogoDialog), "Gui/Clans/ClanLogoDialog"},
			{typeof(ChatWindow), "Gui/Chat/ChatWindow"},
			{typeof(TournamentLeaguesDialog), "Gui/Tops/TournamentLeaguesDialog"},
			{typeof(SelectClanMemberWindow), "Gui/SelectClanMemberWindow"},
			{typeof(RestoreCarrierDialog), "Gui/Clans/RestoreCarrierDialog"},
			{typeof(ClanBankDialog), "Gui/Clans/ClanBankDialog"},
			{typeof(ScreenWar), "Gui/ClanWar/ScreenWar"},
			{typeof(LaboratoryWindow), "Gui/Clans/Laboratory/LaboratoryWindow"},
			{typeof(LaboratoryPerkWindow), "Gui/Clans/Laboratory/LaboratoryPerkWindow"},
			{typeof(DeployTransportDialog), "Gui/Clans/DeployTransportDialog"},
			{typeof(ClanWarUnitsDialog), "Gui/ClanWar/ClanWarUnitsDialog"},
			{typeof(ClanUpgradeDialog), "Gui/Clans/UpgradeDialog"},
			{typeof(HeroRemovedDialog), "Gui/Heroes/HeroRemovedDialog"},
			{typeof(WarHelpDialog), "Gui/ClanWar/WarHelpDialog"},
			{typeof(WarTopDialog), "Gui/ClanWar/WarTopDialog"},
			{typeof(ClanWarEndWindow), "Gui/Clans/ClanWarEndWindow"},
			{typeof(ScreenContracts), "Gui/ScreenContracts"},
			{typeof(SellConsumableDialog), "Gui/Heroes/SellConsumablesDialog"},
			{typeof(BlackMarketDialog), "Gui/BlackMarket/BlackMarketDialog"},
            {typeof (TestAdDialog), "Gui/TestAdDialog" }
        };

		/// <summary>
		/// Generic convenience that forwards to the Type overload, so both forms always agree.
		/// </summary>
		public string GetPrefabName<T>() where T : GuiControllerBase
		{
		    return GetPrefabName(typeof(T));
		}

	    /// <summary>
	    /// Resolves a runtime Type, so callers holding only a Type object, not a generic argument,
	    /// can still find the prefab.
	    /// </summary>
	    public string GetPrefabName(Type guiType)
	    {
            if (_guiMap == null)
		        throw new Exception("Override GuiMap property with a valid GUI map value");
	 
		    string prefab;
		    // TryGetValue leaves prefab null for an unknown type, so callers get null instead of
		    // an exception and must check for it.
		    _guiMap.TryGetValue(guiType, out prefab);
            return prefab;
		}

		/// <summary>
		/// One fixed resource path serves as the backdrop for every dialog, whatever its type.
		/// </summary>
		public string GetModalPrefabName()
		{
			return "Gui/Modal";
		}
	}
}
