namespace Rambo.Gui.Controllers
{
    /// <summary>
    /// The carrier's shop: the clan's building tabs (economy, defense, support), bought for the carrier the way
    /// the player's shop buys for his base.
    /// </summary>
    public class ScreenClanMarket : ScreenMarket
    {
        [EventHandler]
        protected void OnClanEconomyClicked()
        {
            OnTabSelected(MarketType.ClanEconomy, () => InitBuildingItems(MarketType.ClanEconomy));
            SetTabLabelText("economy_market_type_label");
        }

        [EventHandler]
        protected void OnClanDefenseClicked()
        {
            OnTabSelected(MarketType.ClanDefense, () => InitBuildingItems(MarketType.ClanDefense));
            SetTabLabelText("defense_market_type_label");
        }

        [EventHandler]
        protected void OnClanSupportClicked()
        {
            OnTabSelected(MarketType.ClanSupport, () => InitBuildingItems(MarketType.ClanSupport));
            SetTabLabelText("support_market_type_label");
        }
    }
}
