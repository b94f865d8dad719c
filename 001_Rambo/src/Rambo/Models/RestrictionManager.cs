/*
 * Checks the level and global-map requirements in a RestrictionsDef and tells watchers once their
 * requirement is met. Watched entries are kept in a linked list. When the player level or
 * headquarters level changes, every entry is checked again, and those now satisfied raise
 * Satisfied and then remove themselves. An entry is not checked when it is added, only at the next
 * level change.
 */
using System;
using System.Collections.Generic;
using Rambo.GlobalMap;
using lanvetor.rambo.defData;

namespace Rambo.Models
{
    public class RestrictionManager : IDisposable
    {
        private readonly PlayerModel _playerModel;
        private readonly MapModel _mapModel;
        private readonly GlobalMapModel _globalMapModel;

        private readonly LinkedList<RestrictionEntry> _entries = new LinkedList<RestrictionEntry>();

        public RestrictionManager(PlayerModel playerModel, MapModel mapModel, GlobalMapModel globalMapModel)
        {
            _globalMapModel = globalMapModel;
            _playerModel = playerModel;
            _mapModel = mapModel;

            _playerModel.LevelChanged += OnPlayerLevelChanged;
            _mapModel.HeadquartersLevelChanged += OnHeadquartersLevelChanged;
        }

        /// <summary>
        /// A null restriction means there is no requirement. This overload checks only the
        /// headquarters, player and academy levels and stops at the first failure.
        /// </summary>
        public bool IsRestrictionSatisfied(RestrictionsDef restriction)
        {
            if (restriction == null)
            {
                return true;
            }

            return CheckHeadquartersLevel(restriction) &&
                   CheckPlayerLevel(restriction) &&
                   CheckAcademyLevel(restriction);
        }

        /// <summary>
        /// Runs every check, including the open-cell and capture-cell ones, and records each
        /// failure as a flag. For example, a headquarters requirement of 3 with headquarters at 2,
        /// plus a required cell that is not open, gives HeadquartersLevel | OpenCell and returns
        /// false.
        /// </summary>
        public bool IsRestrictionSatisfied(RestrictionsDef restriction, out RestrictionFlags unsatisfied)
        {
            unsatisfied = RestrictionFlags.None;

            if (restriction == null)
            {
                return true;
            }

            if (!CheckHeadquartersLevel(restriction))
                unsatisfied |= RestrictionFlags.HeadquartersLevel;

            if (!CheckPlayerLevel(restriction))
                unsatisfied |= RestrictionFlags.PlayerLevel;

            if (!CheckAcademyLevel(restriction))
                unsatisfied |= RestrictionFlags.AcademyLevel;

            if (!CheckOpenCell(restriction))
                unsatisfied |= RestrictionFlags.OpenCell;

            if (!CheckCaptureCell(restriction))
                unsatisfied |= RestrictionFlags.CaptureCell;

            return unsatisfied == RestrictionFlags.None;
        }

        /// <summary>
        /// A null level field means that requirement is absent. Otherwise the current level must be
        /// at least the required one.
        /// </summary>
        private bool CheckHeadquartersLevel(RestrictionsDef restriction)
        {
            if (restriction.headquarterLevel != null && _mapModel.HeadquartersLevel < restriction.headquarterLevel.Value)
            {
                return false;
            }

            return true;
        }

        private bool CheckPlayerLevel(RestrictionsDef restriction)
        {
            if (restriction.playerLevel != null && _playerModel.Level < restriction.playerLevel.Value)
            {
                return false;
            }

            return true;
        }

        private bool CheckAcademyLevel(RestrictionsDef restriction)
        {
            if (restriction.academyLevel != null && _mapModel.GetAcademyLevel() < restriction.academyLevel.Value)
            {
                return false;
            }

            return true;
        }

        private bool CheckOpenCell(RestrictionsDef restriction)
        {
            if (restriction != null && restriction.openCell != null &&
                !_globalMapModel.IsCellOpen(restriction.openCell.id))
            {
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// The cell must be open and its open-cell record must have IsEverTakeover set. The open
        /// check runs first, so GetOpenCell is only asked for a cell that is open.
        /// </summary>
        private bool CheckCaptureCell(RestrictionsDef restriction)
        {
            if (restriction != null && restriction.captureCell != null)
            {
                if (!_globalMapModel.IsCellOpen(restriction.captureCell.id))
                {
                    return false;
                }

                if (!_globalMapModel.GetOpenCell(restriction.captureCell.id).IsEverTakeover)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The returned entry stays in the list until it is satisfied or disposed. Disposing it
        /// drops its handlers and unlinks it.
        /// </summary>
        public IRestrictionEntry WatchRestriction(RestrictionsDef restriction)
        {
            var item = new RestrictionEntry(restriction, _entries);
            _entries.AddLast(item);
            return item;
        }

        /// <summary>
        /// Saves Next before disposing each entry, because disposing removes the node from the list
        /// being walked.
        /// </summary>
        public void Dispose()
        {
            _playerModel.LevelChanged -= OnPlayerLevelChanged;
            _mapModel.HeadquartersLevelChanged -= OnHeadquartersLevelChanged;

            var node = _entries.First;
            while (node != null)
            {
                var next = node.Next;
                node.Value.Dispose();
                node = next;
            }
        }

        /// <summary>
        /// Next is saved before the entry is handled, because Dispose removes the node from the
        /// list during the walk. The re-check uses the overload with cell checks.
        /// </summary>
        private void CheckEntries()
        {
            var node = _entries.First;
            while (node != null)
            {
                var next = node.Next;
                var entry = node.Value;
                RestrictionFlags unsatisfied;
                if (IsRestrictionSatisfied(entry.Def, out unsatisfied))
                {
                    entry.DispatchSatisfied();
                    entry.Dispose();
                }
                node = next;
            }
        }

        private void OnPlayerLevelChanged(int level)
        {
            CheckEntries();
        }

        private void OnHeadquartersLevelChanged(int level)
        {
            CheckEntries();
        }

        /// <summary>
        /// Holds the shared list so Dispose can unlink itself. LinkedList.Remove(T) searches from
        /// the head for the first matching entry.
        /// </summary>
        private class RestrictionEntry : IDisposable, IRestrictionEntry
        {
            public event Action Satisfied;

            public readonly RestrictionsDef Def;

            private readonly LinkedList<RestrictionEntry> _container;

            public RestrictionEntry(RestrictionsDef def, LinkedList<RestrictionEntry> container)
            {
                Def = def;
                _container = container;
            }

            public void DispatchSatisfied()
            {
                // Copying the delegate first means the null check and the call use the same value.
                var evnt = Satisfied;
                if (evnt != null) evnt();
            }

            public void Dispose()
            {
                Satisfied = null;
                _container.Remove(this);
            }
        }
    }
}
