using Rambo.SharedLogic;
using lanvetor.rambo.defData;

namespace Rambo.Gui.Data
{
    /// <summary>
    /// The constructors of the entries: each takes its name, description and preview from its def,
    /// the upgrade of its current level (cost, duration, restriction; none at the last level) and
    /// the research command that starts that upgrade.
    /// </summary>
    public abstract partial class InfoDialogEntry
    {
        private void SetUpgrade(UpgradeDef upgrade)
        {
            if (upgrade == null)
            {
                return;
            }

            UpgradeCost = upgrade.cost;
            UpgradeDuration = upgrade.duration;
            UpgradeRestriction = upgrade.restriction;
        }

        private partial class InfoDialogUnitEntry
        {
            /// <summary>
            /// Units have no description in their def: the key is the unit's name with "_desc".
            /// </summary>
            public InfoDialogUnitEntry(UnitDef def, string defId, int level, int squadId, ISharedLogic logic)
                : base(defId, def.name, level, def.name + "_desc", def.prefabId)
            {
                _def = def;
                _logic = logic;
                _skillDamageIncreases = GetSkillStatIncrease(logic, "damage", squadId);
                _skillHealthIncreases = GetSkillStatIncrease(logic, "health", squadId);
                SetUpgrade(def.levels[level].upgrade);
                StartUpgradeFunc = logic.Commands.StartUnitUpgrade;
            }
        }

        private partial class InfoDialogActionEntry
        {
            public InfoDialogActionEntry(ActionDef def, string defId, int level, ISharedLogic logic)
                : base(defId, def.name, level, def.desc, def.prefabId)
            {
                _def = def;
                SetUpgrade(def.levels[level].upgrade);
                StartUpgradeFunc = logic.Commands.StartActionUpgrade;
            }
        }

        private partial class InfoDialogMineEntry
        {
            /// <summary>
            /// The preview is the mine's idle look at this level.
            /// </summary>
            public InfoDialogMineEntry(MineDef def, string defId, int level, ISharedLogic logic)
                : base(defId, def.name, level, def.desc, def.levels[level].states["idle"].prefabId)
            {
                _def = def;
                SetUpgrade(def.levels[level].upgrade);
                StartUpgradeFunc = logic.Commands.StartMineUpgrade;
            }
        }
    }
}
