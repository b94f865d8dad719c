/*
 * Drives one research list item through events. A view subscribes to LevelSet, LoadIcon, Disable,
 * PriceSet and Initialize, then calls Init, which checks the item's restrictions and reports its
 * level, its price or a disabling message. Three private subclasses (unit, action, mine) supply
 * the def data for the current level. Their Init also subscribes to the matching ResearchModel
 * change event. When the item changes to a state other than "upgrade", the subclass reloads Level
 * and raises Initialize. Dispose unsubscribes from the model and drops references.
 */
using System;
using Elravan.Common;
using Elravan.Locale;
using lanvetor;
using Rambo.Gui.Data;
using Rambo.Models;
using Rambo.Tools;
using Rambo.Utils;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using Rambo.SharedLogic;

namespace Rambo.Gui.Controllers.Elements.Upgrade {
	public abstract class ResearchItemHandler : IDisposable {
		/// <summary>
		/// Raised by Reinit after a subclass has reloaded Level from the research model, signalling
		/// that the displayed state no longer matches the model.
		/// </summary>
		public event Action Initialize;
		public event Action<int> LevelSet;
		public event Action<string, string> LoadIcon;
		public event Action<string> Disable;
		public event Action<PlayerResources, bool> PriceSet;

		/// <summary>
		/// Each factory returns a private nested handler whose constructor reads the def for defId
		/// and the current research level at once, so defId must name an entry in the matching def
		/// collection.
		/// </summary>
		public static ResearchItemHandler CreateUnitItemHandler(string defId, DataCenter dataCenter, ISharedLogic logic) {
			return new UnitResearchItemHandler(defId, dataCenter, logic);
		}

		public static ResearchItemHandler CreateActionItemHandler(string defId, DataCenter dataCenter, ISharedLogic logic) {
			return new ActionResearchItemHandler(defId, dataCenter, logic);
		}

		public static ResearchItemHandler CreateMineItemHandler(string defId, DataCenter dataCenter, ISharedLogic logic) {
			return new MineResearchItemHandler(defId, dataCenter, logic);
		}

		protected DataCenter _dataCenter;
		protected ISharedLogic _logic;

		public ResearchItemHandler(string defId, DataCenter dataCenter, ISharedLogic logic) {
			DefId = defId;
			_dataCenter = dataCenter;
			_logic = logic;
		}

		public abstract InfoDialogEntry Entry { get; }

		public string DefId { get; private set; }

		public int Level { get; protected set; }

		/// <summary>
		/// Only a satisfied base restriction reports the level; the price is shown only when the
		/// item is also upgradable, its upgrade restriction holds and no upgrade is running. When a
		/// restriction fails, only the academy and headquarters flags produce a message; other
		/// flags leave the item without a Disable call.
		/// </summary>
		public virtual void Init() {
			RestrictionFlags flags;
			bool available = _dataCenter.RestrictionManager.IsRestrictionSatisfied(Restriction, out flags);
			if (available) {
				if (LevelSet != null) {
					// Level is a zero-based index into the def's levels, so the view receives it
					// one-based: stored level 0 is shown as 1.
					LevelSet(Level + 1);
				}
				if (IsUpgradable) {
					available = _dataCenter.RestrictionManager.IsRestrictionSatisfied(UpgradeRestriction, out flags);
					if (available) {
						if (IsUpgrading) {
							SetDisabled(Locale.TryGet("research_unit_upgrading"));
						} else {
							PlayerResources cost = UpgradeCost;
							// The price is raised even when unaffordable; the flag lets the view
							// mark it instead of hiding it.
							SetPrice(cost, _dataCenter.PlayerModel.IsResourcesEnough(cost));
						}
					} else {
						// Academy is tested before headquarters, so when both flags are set only
						// the academy message is shown.
						if ((flags & RestrictionFlags.AcademyLevel) == RestrictionFlags.AcademyLevel) {
							// The restriction holds the level already reached, so the message asks
							// for the next one: academyLevel 3 gives the argument 4.
							SetDisabled(Locale.TryGet("need_to_upgrade_academy", UpgradeRestriction.academyLevel + 1));
						} else if ((flags & RestrictionFlags.HeadquartersLevel) == RestrictionFlags.HeadquartersLevel) {
							SetDisabled(Locale.TryGet("need_to_upgrade_headquarters", UpgradeRestriction.headquarterLevel + 1));
						}
					}
				} else {
					// A level with no upgrade entry is the last one.
					SetDisabled(Locale.TryGet("research_top_level"));
				}
			} else {
				if ((flags & RestrictionFlags.HeadquartersLevel) == RestrictionFlags.HeadquartersLevel) {
					SetDisabled(Locale.TryGet("need_to_upgrade_headquarters", Restriction.headquarterLevel + 1));
				}
			}
			// The icon is requested on every path, including disabled ones.
			if (LoadIcon != null) {
				LoadIcon(Icon, Back);
			}
		}

		protected void Reinit() {
			if (Initialize != null) {
				Initialize();
			}
		}

		protected abstract string Icon { get; }
		protected abstract string Back { get; }
		protected abstract RestrictionsDef Restriction { get; }
		protected abstract RestrictionsDef UpgradeRestriction { get; }
		protected abstract PlayerResources UpgradeCost { get; }
		protected abstract bool IsUpgradable { get; }
		protected abstract bool IsUpgrading { get; }

		private void SetDisabled(string message) {
			if (Disable != null) {
				Disable(message);
			}
		}

		protected void SetPrice(PlayerResources price, bool isEnough) {
			if (PriceSet != null) {
				PriceSet(price, isEnough);
			}
		}

		/// <summary>
		/// Subclasses unsubscribe from the research model before calling this, while _dataCenter is
		/// still set.
		/// </summary>
		public virtual void Dispose() {
			_dataCenter = null;
			_logic = null;
			LevelSet = null;
			Disable = null;
			LoadIcon = null;
		}

		/// <summary>
		/// DefId is also the action id; the level comes from ResearchModel.GetActionLevel.
		/// </summary>
		private class ActionResearchItemHandler : ResearchItemHandler {
			private readonly string _actionId;
			private readonly ActionDef _actionDef;
			private ActionLevelDef _actionLevelDef;

			public ActionResearchItemHandler(string defId, DataCenter dataCenter, ISharedLogic logic)
				: base(defId, dataCenter, logic) {
				_actionId = defId;
				_actionDef = dataCenter.Defs.actions[defId];
				UpdateLevel();
			}

			private void UpdateLevel() {
				Level = _dataCenter.ResearchModel.GetActionLevel(DefId);
				_actionLevelDef = _actionDef.levels[Level];
			}

			/// <summary>
			/// Scans the first command post's levels for the level that grants this action.
			/// Example: the ability is at index 2 and the post is at level 1, so the item is
			/// disabled with "need_to_upgrade_helipad" and the argument 3. In that case base.Init
			/// is skipped, so no level or price is reported. SetDisabledByLevel loads the icon
			/// itself.
			/// </summary>
			public override void Init() {
				CommandPostModel commandPost = _dataCenter.MapModel.GetMapItems<CommandPostModel>()[0];
				MapItemLevelDef[] levels = commandPost.MapItemDef.levels;
				bool actionDisabledByLevelOfHeliPad = false;
				for (int i = 0; i < levels.Length; i++) {
					CommandPostLevelDef level = (CommandPostLevelDef)levels[i];
					if (level.ability == _actionId) {
						if (i > commandPost.Level) {
							SetDisabledByLevel("need_to_upgrade_helipad", i + 1);
							actionDisabledByLevelOfHeliPad = true;
						}
						// Only the first level granting the ability is considered.
						break;
					}
				}
				if (!actionDisabledByLevelOfHeliPad) {
					base.Init();
				}
				// Removing before adding keeps a single subscription when Init runs again after
				// Reinit.
				_dataCenter.ResearchModel.ActionChanged -= OnActionChanged;
				_dataCenter.ResearchModel.ActionChanged += OnActionChanged;
			}

			private void SetDisabledByLevel(string messageKey, int level) {
				SetDisabled(Locale.TryGet(messageKey, level));
				if (LoadIcon != null) {
					LoadIcon(Icon, Back);
				}
			}

			protected override string Icon { get { return _actionDef.icon; } }
			protected override string Back { get { return "ability"; } }
			public override InfoDialogEntry Entry { get { return InfoDialogEntry.Create(_actionDef, DefId, Level, -1, _logic); } }

			protected override bool IsUpgradable { get { return _actionLevelDef.upgrade != null; } }
			protected override bool IsUpgrading { get { return _dataCenter.ResearchModel.GetUpgradingAction() == DefId; } }

			/// <summary>
			/// Actions carry no base restriction of their own; their gating comes from the command
			/// post scan in Init.
			/// </summary>
			protected override RestrictionsDef Restriction { get { return null; } }
			protected override RestrictionsDef UpgradeRestriction { get { return !IsUpgradable ? null : _actionLevelDef.upgrade.restriction; } }

			protected override PlayerResources UpgradeCost { get { return !IsUpgradable ? null : PlayerResources.Create(_actionLevelDef.upgrade.cost); } }

			/// <summary>
			/// Events for other ids are ignored. An "upgrade" state only disables the item. Any
			/// other state reloads the level def and raises Initialize, so the view sees the new
			/// level.
			/// </summary>
			private void OnActionChanged(string defId, ResearchItem action) {
				if (DefId != defId) {
					return;
				}
				if (action.stateId == "upgrade") {
					SetDisabled(Locale.TryGet("research_unit_upgrading"));
				} else {
					UpdateLevel();
					Reinit();
				}
			}

			public override void Dispose() {
				_dataCenter.ResearchModel.ActionChanged -= OnActionChanged;
				base.Dispose();
			}
		}

		private class MineResearchItemHandler : ResearchItemHandler {
			private readonly MineDef _mineDef;
			private MineLevelDef _mineLevelDef;

			public MineResearchItemHandler(string defId, DataCenter dataCenter, ISharedLogic logic) : base(defId, dataCenter, logic) {
				// Mines come from the general map item table, so the cast verifies the def kind
				// and fails fast otherwise.
				_mineDef = dataCenter.Defs.mapItems[defId] as MineDef;
				if(_mineDef == null) {
					throw new Exception("Def " + defId + " is not a MineDef");
				}
				UpdateLevel();
			}

			private void UpdateLevel() {
				Level = _dataCenter.ResearchModel.GetMineLevel(DefId);
				_mineLevelDef = _mineDef.levels[Level] as MineLevelDef;
			}

			public override void Init() {
				base.Init();
				_dataCenter.ResearchModel.MineChanged -= OnMineChanged;
				_dataCenter.ResearchModel.MineChanged += OnMineChanged;
			}

			protected override string Icon { get { return _mineDef.icon; } }

			protected override string Back { get { return "unit"; } }

			public override InfoDialogEntry Entry { get { return InfoDialogEntry.Create(_mineDef, DefId, Level, -1, _logic); } }

			protected override bool IsUpgradable { get { return _mineLevelDef.upgrade != null; } }

			protected override bool IsUpgrading { get { return _dataCenter.ResearchModel.GetUpgradingMine() == DefId; } }

			protected override RestrictionsDef Restriction { get { return _mineDef.restriction; } }

			protected override RestrictionsDef UpgradeRestriction { get { return !IsUpgradable ? null : _mineLevelDef.upgrade.restriction; } }

			protected override PlayerResources UpgradeCost { get { return !IsUpgradable ? null : PlayerResources.Create(_mineLevelDef.upgrade.cost); } }

			private void OnMineChanged(string defId, ResearchItem mine) {
				if(DefId != defId) {
					return;
				}
				if(mine.stateId == "upgrade") {
					SetDisabled(Locale.TryGet("research_unit_upgrading"));
				} else {
					UpdateLevel();
					Reinit();
				}
			}

			public override void Dispose() {
				_dataCenter.ResearchModel.MineChanged -= OnMineChanged;
				base.Dispose();
			}
		}

		/// <summary>
		/// Unit handler. It reads the unit def and its current level, and follows
		/// ResearchModel.UnitChanged in the same way as the other two handlers.
		/// </summary>
		private class UnitResearchItemHandler : ResearchItemHandler {
			private readonly UnitDef _unitDef;
			private UnitLevelDef _unitLevelDef;

			public UnitResearchItemHandler(string defId, DataCenter dataCenter, ISharedLogic logic)
				: base(defId, dataCenter, logic) {
				_unitDef = _dataCenter.Defs.units[defId];
				UpdateLevel();
			}

			private void UpdateLevel() {
				Level = _dataCenter.ResearchModel.GetUnitLevel(DefId);
				_unitLevelDef = _unitDef.levels[Level];
			}

			public override void Init() {
				base.Init();
				_dataCenter.ResearchModel.UnitChanged -= OnUnitChanged;
				_dataCenter.ResearchModel.UnitChanged += OnUnitChanged;
			}

			protected override string Icon { get { return _unitDef.icon; } }
			protected override string Back { get { return "unit"; } }

			protected override RestrictionsDef Restriction { get { return _unitDef.restriction; } }
			protected override RestrictionsDef UpgradeRestriction { get { return !IsUpgradable ? null : _unitLevelDef.upgrade.restriction; } }

			protected override PlayerResources UpgradeCost { get { return !IsUpgradable ? null : PlayerResources.Create(_unitLevelDef.upgrade.cost); } }

			protected override bool IsUpgradable { get { return _unitLevelDef.upgrade != null; } }
			protected override bool IsUpgrading { get { return _dataCenter.ResearchModel.GetUpgradingUnit() == DefId; } }

			public override InfoDialogEntry Entry { get { return InfoDialogEntry.Create(_unitDef, DefId, Level, -1, _logic); } }

			private void OnUnitChanged(string defId, ResearchItem unit) {
				if (DefId != defId) {
					return;
				}
				if (unit.stateId == "upgrade") {
					SetDisabled(Locale.TryGet("research_unit_upgrading"));
				} else {
					UpdateLevel();
					Reinit();
				}
			}

			public override void Dispose() {
				_dataCenter.ResearchModel.UnitChanged -= OnUnitChanged;
				base.Dispose();
			}
		}
	}
}
