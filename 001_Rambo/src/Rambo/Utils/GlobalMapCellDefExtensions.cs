using System.Collections.Generic;
using lanvetor.rambo.defData;

namespace Rambo.Utils
{
    /// <summary>
    /// The kind of a world map cell, read from the definition class its type made, and the story
    /// cell that comes before a cell.
    /// </summary>
    public static class GlobalMapCellDefExtensions
    {
        public static bool IsStory(this GlobalMapCellDef def)
        {
            return def is GlobalMapCellStoryDef;
        }

        public static bool IsEquip(this GlobalMapCellDef def)
        {
            return def is GlobalMapCellEquipDef;
        }

        public static bool IsMine(this GlobalMapCellDef def)
        {
            return def is GlobalMapCellMineDef;
        }

        public static bool IsZone(this GlobalMapCellDef def)
        {
            return def is GlobalMapCellZoneDef;
        }

        public static bool IsMission(this GlobalMapCellDef def)
        {
            return def is GlobalMapCellMissionDef;
        }

        public static bool IsClanBase(this GlobalMapCellDef def)
        {
            return def is GlobalMapCellClanBaseDef;
        }

        /// <summary>
        /// The player's base and mines keep their view on the map even when the player holds them.
        /// </summary>
        public static bool IsAlwaysDisplayable(this GlobalMapCellDef def)
        {
            return def is GlobalMapCellPlayerBaseDef || def is GlobalMapCellMineDef;
        }

        /// <summary>
        /// Walks back from the cell through the cells whose openCells hold it, nearest first, and
        /// returns the id of the first story cell met; null when no story cell leads to it.
        /// </summary>
        public static string GetNearestPrevStoryCell(this GlobalMapCellDef def, DefData defs)
        {
            string cellId;
            if (!defs.globalMapCellIndex.TryGetValue(def.coords.x + "x" + def.coords.y, out cellId))
                return null;

            var visited = new HashSet<string> { cellId };
            var front = new Queue<string>();
            front.Enqueue(cellId);
            while (front.Count > 0)
            {
                var current = front.Dequeue();
                foreach (var cell in defs.globalMap.cells)
                {
                    if (cell.Value.openCells == null || visited.Contains(cell.Key) || System.Array.IndexOf(cell.Value.openCells, current) < 0)
                        continue;

                    if (cell.Value.IsStory())
                        return cell.Key;

                    visited.Add(cell.Key);
                    front.Enqueue(cell.Key);
                }
            }
            return null;
        }
    }
}
