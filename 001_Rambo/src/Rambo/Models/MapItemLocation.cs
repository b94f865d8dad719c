/*
 * Gives map-editing code one way to buy, build, upgrade, move and swap map items and to place
 * heroes, whether the map shown is the clan carrier base or the player's own base. Create picks
 * the concrete location from GameState.IsCarrier. The clan variant sends each action to the server
 * through ServerCommands, and the player variant applies it through the local Commands. Both
 * variants subscribe to resource and resource-limit changes in their constructors, raise
 * FilledChanged on each change and unsubscribe in Dispose, so an instance that is never disposed
 * keeps its handlers attached. GetFilled and ProcessPurchasing read resources from the clan or
 * from the player, to match the variant.
 */
using System;
using System.Linq;
using Elravan.Server;
using Rambo.Clan;
using Rambo.Common;
using Rambo.Gui;
using Rambo.Gui.Controllers;
using Rambo.Gui.Controllers.ClanBankDialog;
using Rambo.Models.MapItemTickStateStrategies;
using Rambo.Mellano;
using Rambo.Mellano.Events;
using Rambo.SharedLogic;
using Rambo.Tools;
using Rambo.Utils;
using Rambo.Views.Common;
using lanvetor.rambo.clanData;
using lanvetor.rambo.gameData;
using UnityEngine;

namespace Rambo.Models
{
    /// <summary>
    /// Subclasses share the injected logic and data center, and each implements every abstract
    /// member against its own data source.
    /// </summary>
    public abstract class MapItemLocation : IDisposable {

        #region Abstract interface

        /// <summary>
        /// Raised with no arguments when any resource amount or limit changes, so listeners re-read
        /// GetFilled for the resources they show.
        /// </summary>
        public event Action FilledChanged;

        protected ISharedLogic _logic;
        protected DataCenter _dataCenter;
        /// <summary>
        /// Each read builds a new PlayerResources from the current clan or player data, so the
        /// value reflects the state at that moment.
        /// </summary>
        protected abstract PlayerResources Resources { get; }
        public abstract void BuyMapItem(string defId, int x, int y, bool spendReal);
        public abstract void BuyMapItemInSlot(string defId, string slotId, bool spendReal);
        public abstract void FinishMapItemBuilding(int itemId);
        public abstract void AbortMapItemBuilding(int itemId);
        public abstract void MoveMapItem(int itemId, int x, int y);
        public abstract void SwapMapItems(int itemId1, int x1, int y1, int itemId2, int x2, int y2, Action onSwapComplete);
        public abstract void StartMapItemUpgrade(int itemId, bool instantly, bool spendReal);
        public abstract void PlaceHero(int heroId, int x, int y);
        public abstract void MoveHeroToStorage(int itemId, int heroId);
        public abstract bool IsMovable(int itemId);
        public abstract bool IsHeroRemovable(int itemId);
        public abstract void FinishMapItemUpgrade(int itemId);
        /// <summary>
        /// The player variant returns null when the map belongs to someone else, so callers must
        /// accept null.
        /// </summary>
        public abstract ITickingStateStrategy CreateDamageStrategy(IMapItemModel model);
        public abstract void ProcessPurchasing(PlayerResources cost, bool checkBuilders, GuiManager guiManager, ResourceSpendTool.Callback callback);

        /// <summary>
        /// Returns the current amount divided by the capacity, both converted to float.
        /// </summary>
        public abstract float GetFilled(string resource);

        public abstract void Dispose();

        #endregion

        /// <summary>
        /// The caller owns the returned instance and must call Dispose to detach its event
        /// handlers.
        /// </summary>
        public static MapItemLocation Create(GameState state, ISharedLogic logic, DataCenter dataCenter) {
            
            if (state.IsCarrier ) {
                return new ClanBaseMapItemLocation(logic, dataCenter);
            }
            return new PlayerBaseMapItemLocation(logic, dataCenter);
        }

        protected MapItemLocation(ISharedLogic logic, DataCenter dataCenter) {
            _logic = logic;
            _dataCenter = dataCenter;
        }

        /// <summary>
        /// The base allows every hero to move, and only the clan variant restricts this.
        /// </summary>
        public virtual bool IsHeroMovable(int itemId) {
            return true;
        }

        public virtual float GetPerksValue(string type, string target) {
            return _logic.Queries.GetPerksValue(type, target);
        }
        
        #region Clan base map item location

        /// <summary>
        /// Clan carrier variant: actions go to the server as commands, and permissions come from
        /// the user's clan role and the clan war state.
        /// </summary>
        private class ClanBaseMapItemLocation : MapItemLocation {

            public ClanBaseMapItemLocation(ISharedLogic logic, DataCenter dataCenter) : base(logic, dataCenter) {
                // With no clan, no handlers are attached, and Dispose repeats the same null checks
                // so that it only detaches handlers that were attached.
                if (_logic.Clan == null) return;

                if (_logic.Clan.resources != null) {
                    _logic.Clan.resources.ItemChanged += OnResourceChanged;
                }
                
                if (_logic.Clan.resourceLimits != null) {
                    _logic.Clan.resourceLimits.ItemChanged += OnResourceLimitChanged;
                }
            }

            public override void BuyMapItem(string defId, int x, int y, bool spendReal) {
                // spendReal is not forwarded, because the carrier command takes no payment choice.
                _logic.ServerCommands.BuyCarrierMapItem(defId, x, y);
            }

            public override void Dispose() {
                if (_logic.Clan == null) return;

                if (_logic.Clan.resources != null) {
                    _logic.Clan.resources.ItemChanged -= OnResourceChanged;
                }
                
                if (_logic.Clan.resourceLimits != null) {
                    _logic.Clan.resourceLimits.ItemChanged -= OnResourceLimitChanged;
                }
            }
            
            public override void BuyMapItemInSlot(string defId, string slotId, bool spendReal) {
                _logic.ServerCommands.BuyCarrierMapItemInSlot(defId, slotId);
            }

            public override void FinishMapItemBuilding(int itemId) {
                _logic.ServerCommands.FinishCarrierMapItemBuilding(itemId);
            }
            
            public override void AbortMapItemBuilding(int itemId) {
                _logic.ServerCommands.AbortCarrierMapItemBuilding(itemId);
            }

            /// <summary>
            /// itemId is not used: permission depends only on the user's role and the war.
            /// clanMember stays null when the user is not listed, and that null goes to
            /// ClanMemberRole.Create as it is.
            /// </summary>
            public override bool IsMovable(int itemId) {
                ClanMember clanMember = null;
                _logic.Clan.members.TryGetValue(_logic.Data.self.userId, out clanMember);
                var restriction = new WarMapRestriction(ClanMemberRole.Create(clanMember), _logic.Clan.war);
                return restriction.CanEditCarrierItems();
            }

            public override bool IsHeroRemovable(int itemId) {
                ClanMember clanMember = null;
                _logic.Clan.members.TryGetValue(_logic.Data.self.userId, out clanMember);
                // Looks up the clan hero whose mapItemId equals this item, then compares its
                // dictionary key, the owning player's id, with the local player's id.
                var belongsToUser =
                    _dataCenter.ClanManager.OwnClan.heroes
                        .First(kvp => kvp.Value.mapItemId == itemId && kvp.Value.mapItemId != null).Key ==
                    _dataCenter.PlayerModel.PlayerId;
                var restriction = new WarMapRestriction(ClanMemberRole.Create(clanMember), _logic.Clan.war);
                return restriction.CanRemoveCarrierHeroes(belongsToUser);
            }

            /// <summary>
            /// Scans the clan map for the HeroPlace with this item id and stops at the first match.
            /// containsHero is true only when that hero is also one of the local player's heroes
            /// and its mapItemId points back to this item. Without a clan or a clan map, the method
            /// returns false.
            /// </summary>
            public override bool IsHeroMovable(int itemId) {    
                var containsHero = false;
                if (_logic.Clan != null && _logic.Clan.map != null) {
                    foreach (var keyValue in _logic.Clan.map.items) {
                        if (keyValue.Value.itemId == itemId && keyValue.Value is HeroPlace) {
                            var heroId = ((HeroPlace) keyValue.Value).heroId;
                            var clanHero = _logic.Data.self.heroes.ContainsKey(heroId);
                            // When the hero is not the player's, itemIdCheck is null, so the
                            // comparison below gives false.
                            var itemIdCheck = clanHero ? _logic.Data.self.heroes [heroId].mapItemId : null;
                            containsHero = itemIdCheck == itemId;
                            break;
                        }
                    }
                    ClanMember clanMember = null;
                    _logic.Clan.members.TryGetValue(_logic.Data.self.userId, out clanMember);
                    var restriction = new WarMapRestriction(ClanMemberRole.Create(clanMember), _logic.Clan.war);
                    return restriction.CanMoveCarrierHeroes(containsHero);
                }
                return false;
            }
            
            public override void FinishMapItemUpgrade(int itemId) {
                _logic.ServerCommands.FinishCarrierMapItemUpgrade(itemId);
            }

            public override void MoveMapItem(int itemId, int x, int y) {
                // If the server rejects the move, the item view is put back at its model
                // coordinates so the screen matches the server state.
                var serverCommand = _logic.ServerCommands.MoveCarrierMapItem(itemId, x, y);
                SetAdditionalErrorHandler(serverCommand, () => {
                    ResetMapItemViewPosition(itemId);
                });
            }

            public override void SwapMapItems(int itemId1, int x1, int y1, int itemId2, int x2, int y2, Action onSwapComplete) {
                var serverCommand = _logic.ServerCommands.SwapCarrierMapItems(itemId1, x1, y1, itemId2, x2, y2);
                // onSwapComplete runs only when the server task completes, while the player
                // variant calls it right away.
                serverCommand.Complete += (task) => {
                    if (onSwapComplete != null) onSwapComplete();
                };
                // If the swap fails, both views are reset, since both were moved on screen.
                SetAdditionalErrorHandler(serverCommand, () => {
                    ResetMapItemViewPosition(itemId1);
                    ResetMapItemViewPosition(itemId2);
                });
            }

            /// <summary>
            /// Wraps the existing ErrorUnique delegate instead of adding to it: the original
            /// handler runs first, then the extra action. ErrorUnique holds a single delegate, so
            /// wrapping keeps both.
            /// </summary>
            private void SetAdditionalErrorHandler(ServerCommandTask serverCommand, Action errorHandler) {
                var defaultHandler = serverCommand.ErrorUnique;
                serverCommand.ErrorUnique = (task) => {
                    if (defaultHandler != null) defaultHandler(serverCommand);
                    if (errorHandler != null) errorHandler();
                };
            }

            private void ResetMapItemViewPosition(int itemId) {
                IMapItemView mapItemView = _dataCenter.MapView.GetMapItemView(itemId);
                // A missing view means nothing is shown for that item, so there is nothing to
                // reset.
                if (mapItemView != null) mapItemView.CurrentPosition = mapItemView.Model.Coords;
            }

            protected override PlayerResources Resources { get {
                return PlayerResources.Create(_logic.Clan.resources);
            } }

            public override void StartMapItemUpgrade(int itemId, bool instantly, bool spendReal) {
                // spendReal is ignored, and only the instantly flag reaches the server.
                _logic.ServerCommands.UpgradeCarrierMapItem(itemId, instantly);
            }

            public override void PlaceHero(int heroId, int x, int y) {
                // The analytics event is built only after the server confirms the placement, so it
                // counts the updated clan map.
                var hasServerCommand = _logic.ServerCommands.PlaceCarrierHero(heroId, x, y);
                hasServerCommand.Complete += (_) => {
                    // The clan can be gone by the time the command completes, and then no event is
                    // sent.
                    if (_logic.Clan == null) return;

                    var evt = MellanoStats.CreateEvent<HeroMineExposedEvent>(false);
                    evt.IsClanBase = true;
                    // The level is reported one higher than GetCurrentLevel returns, so a value of
                    // 2 is reported as 3.
                    evt.BaseLevel = _dataCenter.ClanManager.GetCurrentLevel() + 1;

                    foreach (var item in _logic.Clan.map.items.Values) {
                        // Adds the defense power of each item at its current level, counting null
                        // as 0. Items with 10, null and 5 give 15.
                        evt.BaseDefenseValue += _logic.Defs.mapItems[item.defId].levels[item.level].defensePower ?? 0;
                    }

                    var hero = _logic.Data.self.heroes[heroId];
                    evt.DefId = hero.defId;
                    evt.HeroLevel = hero.level + 1;
                    evt.HeroFusionCount = hero.fusionCounter;
                    MellanoStats.SendEvent(evt);
                };
            }

            public override void MoveHeroToStorage(int itemId, int ownerId) {
                // Only the item id goes to the server. The second argument is not used.
                _logic.ServerCommands.RemoveCarrierHero(itemId);
            }

            public override ITickingStateStrategy CreateDamageStrategy(IMapItemModel model) {
                return new CarrierDamageStrategy(model, _logic);
            }

            public override void ProcessPurchasing(PlayerResources cost, bool checkBuilders, GuiManager guiManager, ResourceSpendTool.Callback callback) {

                // Checks the single cost against the clan's resources and, if checkBuilders is
                // set, against the builders on the current map.
                var spendTool = new ResourceSpendTool(new PlayerResources[] { cost }, guiManager, Resources);

                if (spendTool.Validate(checkBuilders, _dataCenter.MapModel)) {
                    // When validation passes, both flags of the callback are true and no dialog is
                    // shown.
                    callback(true, true);
                }
                else {
                    var dlg = guiManager.Show<SimpleDialog>(Elravan.Gui.DisplayMode.Forced);
                    string titleText = string.Empty, innerText = string.Empty;
                    Action onOkCallback = null;

                    // Enough resources but a failed check means builders are lacking. The OK
                    // button then points the camera at the first item that is building or
                    // upgrading and selects it.
                    if (spendTool.ResourcesEnough) {
                        titleText = "builders_required_dialog_label";
                        innerText = "clan_builders_not_enough";

                        onOkCallback = () => {
                            var mapItems = _dataCenter.MapModel.GetMapItems();
                            foreach (var item in mapItems) {
                                if (item.State.IsBuilding() || item.State.IsUpgrading()) {
                                    var itemPosition = item.Coords;
                                    // The map's y coordinate becomes the world z axis, with the
                                    // look point on the ground plane at height 0.
                                    var lookPoint = new Vector3(itemPosition.x, 0, item.Coords.y);
                                    CameraManager.Instance.SetLookPoint(lookPoint);
                                    _dataCenter.MapView.GetMapItemView(item.ItemId).SetSelected();
                                    break;
                                }
                            }
                        };
                    }
                    else {
                        // Lacking resources with free builders, and lacking both, share a title
                        // and differ only in the message key. Both OK actions open the clan bank
                        // dialog.
                        if (spendTool.HasFreeBuilders) {
                            titleText = "not_enough_resources_title";
                            innerText = "clan_resources_not_enough";
                        }
                        else {
                            titleText = "not_enough_resources_title";
                            innerText = "clan_res_and_builders_not_enough";
                        }

                        onOkCallback = () => {
                            var bankDlg = guiManager.Show<ClanBankDialog>(Elravan.Gui.DisplayMode.Forced);
                            bankDlg.Init();
                        };
                    }
                    
                    // Both dialog branches use the same OK button key. Only the title, the message
                    // and the OK action differ.
                    dlg.InitOkDialog(titleText, innerText, "goto_button");
                    dlg.OnOkCallback += onOkCallback;
                }
            }

            /// <summary>
            /// The signature matches the clan collections' ItemChanged event. The resource name and
            /// value are ignored, and listeners re-read what they need.
            /// </summary>
            private void OnResourceChanged(string resource, int? value = null) {
                if (FilledChanged != null) {
                    FilledChanged();
                }
            }

            private void OnResourceLimitChanged(string resource, int? value = null) {
                if (FilledChanged != null) {
                    FilledChanged();
                }
            }

            public override float GetFilled(string resource) {
                // Reads the clan manager's amount and capacity for the resource, so 300 out of
                // 1200 gives 0.25.
                return (float)_dataCenter.ClanManager.GetResource(resource) / (float)_dataCenter.ClanManager.GetResourceCapacity(resource);
            }
        }

        #endregion

        #region Player base map item location

        /// <summary>
        /// Player base variant: actions go through the local Commands, and resources come from the
        /// player model.
        /// </summary>
        private class PlayerBaseMapItemLocation : MapItemLocation {

            public PlayerBaseMapItemLocation(ISharedLogic logic, DataCenter dataCenter) : base(logic, dataCenter) {
                // The player model raises separate events for amounts and limits, and both lead to
                // FilledChanged.
                _dataCenter.PlayerModel.ResourceChanged += OnResourceChanged;
                _dataCenter.PlayerModel.ResourceLimitChanged += OnResourceLimitChanged;
            }

            public override void Dispose() {
                _dataCenter.PlayerModel.ResourceChanged -= OnResourceChanged;
                _dataCenter.PlayerModel.ResourceLimitChanged -= OnResourceLimitChanged;
            }

            public override void MoveMapItem(int itemId, int x, int y) {
                _logic.Commands.MoveMapItem(itemId, x, y);
            }

            public override void SwapMapItems(int itemId1, int x1, int y1, int itemId2, int x2, int y2, Action onSwapComplete) {
                _logic.Commands.SwapMapItems(itemId1, x1, y1, itemId2, x2, y2);
                // The callback runs synchronously, right after the local swap command is issued.
                if (onSwapComplete != null) onSwapComplete();
            }

            protected override PlayerResources Resources {
                get { return PlayerResources.Create(_logic.Data.self.player.resources); }
            }

            public override bool IsMovable(int itemId) {
                // Whether an item can move comes from the canMove flag of its definition, looked
                // up by the item's defId.
                var id = _dataCenter.MapModel.GetMapItem(itemId).DefId;
                return _logic.Defs.mapItems[id].canMove;
            }

            public override bool IsHeroRemovable(int itemId) {
                return true;
            }

            public override void BuyMapItem(string defId, int x, int y, bool spendReal) {
                _logic.Commands.BuyMapItem(defId, x, y, spendReal);
            }
            
            public override void BuyMapItemInSlot(string defId, string slotId, bool spendReal) {
                _logic.Commands.BuyMapItemInSlot(defId, slotId, !spendReal);
            }

            public override void FinishMapItemBuilding(int itemId) {
                _logic.Commands.FinishMapItemBuilding(itemId);
            }

            public override void AbortMapItemBuilding(int itemId) {
                _logic.Commands.AbortMapItemBuilding(itemId);
            }

            public override void StartMapItemUpgrade(int itemId, bool instantly, bool spendReal) {
                _logic.Commands.StartMapItemUpgrade(itemId, instantly, spendReal);
            }

            public override void PlaceHero(int heroId, int x, int y) {
                // The analytics event is sent only when the map has a mine level, and the reported
                // level is that value plus 1.
                _logic.Commands.PlaceHero(heroId, x, y);

                var mineLevelMaybe = _logic.Data.map.mineLevel;
                if (mineLevelMaybe.HasValue) {
                    var evt = MellanoStats.CreateEvent<HeroMineExposedEvent>(false);
                    evt.BaseLevel = _logic.Data.map.mineLevel.Value + 1;

                    // Adds defense power over the player's own map items in the same way as the
                    // clan variant, counting null as 0.
                    foreach (var item in _logic.Data.map.items.Values) {
                        evt.BaseDefenseValue += _logic.Defs.mapItems[item.defId].levels[item.level].defensePower ?? 0;
                    }

                    var hero = _logic.Data.self.heroes[heroId];
                    evt.DefId = hero.defId;
                    evt.HeroLevel = hero.level + 1;
                    evt.HeroFusionCount = hero.fusionCounter;
                    MellanoStats.SendEvent(evt);
                }
            }

            public override void MoveHeroToStorage(int itemId, int heroId) {
                // Only the hero id is passed on. itemId is not used.
                _logic.Commands.MoveHeroToStorage(heroId);
            }

            public override void FinishMapItemUpgrade(int itemId) {
                _logic.Commands.FinishMapItemUpgrade(itemId);
            }

            public override ITickingStateStrategy CreateDamageStrategy(IMapItemModel model) {
                // Damage ticking is created only on the local player's own map.
                if (_logic.Data.map.owner != _logic.Data.self.userId) return null;
                return new DamageStrategy(model, _logic, _logic.MapTicks);
            }

            public override void ProcessPurchasing(PlayerResources cost, bool checkBuilders, GuiManager guiManager, ResourceSpendTool.Callback callback) {
                // The static Process receives a converter that prices a resource bundle through
                // Queries.GetResourcesCost, plus the map model and the player's current resources.
                ResourceSpendTool.Process(cost, checkBuilders, guiManager, (res) => PlayerResources.Create(_logic.Queries.GetResourcesCost(res.GetData())),
                                          _dataCenter.MapModel, Resources, callback);
            }

            /// <summary>
            /// Unlike the clan handlers, the value parameter is a plain int, matching the player
            /// model's events.
            /// </summary>
            private void OnResourceChanged(string resource, int value) {
                if (FilledChanged != null) {
                    FilledChanged();
                }
            }

            private void OnResourceLimitChanged(string resource, int value) {
                if (FilledChanged != null) {
                    FilledChanged();
                }
            }

            public override float GetFilled(string resource) {
                // The player model's amount divided by its capacity, so 50 out of 200 gives 0.25.
                return (float)_dataCenter.PlayerModel.GetResource(resource)
                    / (float)_dataCenter.PlayerModel.GetCapacity(resource);
            }
        }

        #endregion
    }
}
