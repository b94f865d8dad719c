using System;
using elravan.clientapi;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using Rambo.SharedLogic;

namespace Rambo.Models
{
    /// <summary>
    /// One achievement: its definition and the player's progress on it (self.achievements in the
    /// game data; an achievement not started yet has no entry there). Levels are completed in
    /// order, and each completed level's reward is collected on its own, the oldest first.
    /// </summary>
    public class AchievementModel : IDisposable
    {
        private readonly ISharedLogic _logic;
        private readonly PlayerData _data;
        private DispatchingDictionary<string, AchievementState, AchievementState> _achievements;
        private AchievementState _state;
        private bool _rewardReady;

        public event Action Updated;
        public event Action<AchievementModel, int> RewardReadyChanged;
        public event Action<AchievementModel, int> AchievementComplete;

        public string Id { get; private set; }
        public AchievementDef Def { get; private set; }
        public AchievementLevelDef[] Levels { get; private set; }

        public AchievementModel(ISharedLogic logic, string id)
        {
            _logic = logic;
            Id = id;
            Def = _logic.Defs.achievements[id];
            // A definition holds either simple levels under one condition or complex levels with
            // a condition each.
            Levels = Def.logic.simple != null ? Def.logic.simple.levels : Def.logic.complex;

            _data = _logic.Data.self;
            _data.achievementsChanged += OnAchievementsChanged;
            SetAchievements(_data.achievements);
            _rewardReady = RewardReady;
        }

        public int Count
        {
            get { return _state == null ? 0 : _state.count; }
        }

        /// <summary>
        /// Index of the last completed level, -1 before the first.
        /// </summary>
        public int LastLevel
        {
            get { return _state == null ? -1 : _state.lastCompleteLevel; }
        }

        private int LastTakenRewardLevel
        {
            get { return _state == null || _state.lastTakenRewardLevel == null ? -1 : _state.lastTakenRewardLevel.Value; }
        }

        /// <summary>
        /// When the last reward came due (lastRewardTime); 0 before any.
        /// </summary>
        public double RewardTime
        {
            get { return _state == null ? 0 : _state.lastRewardTime.GetValueOrDefault(); }
        }

        public bool RewardReady
        {
            get { return LastTakenRewardLevel < LastLevel; }
        }

        /// <summary>
        /// Every level done and every reward collected.
        /// </summary>
        public bool Complete
        {
            get { return LastLevel >= Levels.Length - 1 && !RewardReady; }
        }

        public void CollectReward()
        {
            _logic.Commands.CollectAchievementReward(Id);
        }

        public void Dispose()
        {
            _data.achievementsChanged -= OnAchievementsChanged;
            SetAchievements(null);
            SetState(null);
            Updated = null;
            RewardReadyChanged = null;
            AchievementComplete = null;
        }

        /// <summary>
        /// The progress of all achievements is replaced at once when the first one starts.
        /// </summary>
        private void OnAchievementsChanged(DispatchingDictionary<string, AchievementState, AchievementState> achievements)
        {
            int lastLevel = LastLevel;
            SetAchievements(achievements);
            OnStateChanged(lastLevel);
        }

        private void SetAchievements(DispatchingDictionary<string, AchievementState, AchievementState> achievements)
        {
            if (_achievements != null)
            {
                _achievements.ItemChanged -= OnAchievementChanged;
            }

            _achievements = achievements;
            AchievementState state = null;
            if (_achievements != null)
            {
                _achievements.ItemChanged += OnAchievementChanged;
                _achievements.TryGetValue(Id, out state);
            }
            SetState(state);
        }

        private void OnAchievementChanged(string id, AchievementState state)
        {
            if (id != Id)
            {
                return;
            }

            int lastLevel = LastLevel;
            SetState(state);
            OnStateChanged(lastLevel);
        }

        private void SetState(AchievementState state)
        {
            if (_state != null)
            {
                _state.countChanged -= OnCountChanged;
                _state.lastCompleteLevelChanged -= OnLastCompleteLevelChanged;
                _state.lastTakenRewardLevelChanged -= OnLastTakenRewardLevelChanged;
            }

            _state = state;

            if (_state != null)
            {
                _state.countChanged += OnCountChanged;
                _state.lastCompleteLevelChanged += OnLastCompleteLevelChanged;
                _state.lastTakenRewardLevelChanged += OnLastTakenRewardLevelChanged;
            }
        }

        private void OnCountChanged(int count)
        {
            OnStateChanged(LastLevel);
        }

        private void OnLastCompleteLevelChanged(int level)
        {
            if (AchievementComplete != null)
            {
                AchievementComplete(this, level);
            }
            OnStateChanged(level);
        }

        private void OnLastTakenRewardLevelChanged(int? level)
        {
            OnStateChanged(LastLevel);
        }

        /// <summary>
        /// Reports a level reached when the whole entry was replaced, a change of RewardReady as +1
        /// or -1, and then the update itself.
        /// </summary>
        private void OnStateChanged(int previousLastLevel)
        {
            if (LastLevel > previousLastLevel && AchievementComplete != null)
            {
                AchievementComplete(this, LastLevel);
            }

            bool rewardReady = RewardReady;
            if (rewardReady != _rewardReady)
            {
                _rewardReady = rewardReady;
                if (RewardReadyChanged != null)
                {
                    RewardReadyChanged(this, rewardReady ? 1 : -1);
                }
            }

            if (Updated != null)
            {
                Updated();
            }
        }
    }
}
