/*
 * Builds and maintains the client-side view of every achievement, grouped by kind and with a
 * running count of rewards ready to collect per kind. The constructor builds everything at once if
 * game data is already loaded; otherwise it waits for the DataInited event. During the build, each
 * achievement's events are wired so that reward-ready changes adjust the per-kind counters and are
 * re-raised, completions are forwarded, and any update is reported to the social service. Dispose
 * unsubscribes from data init and disposes each achievement.
 */
using System;
using System.Collections.Generic;
using elravan.clientapi;
using Elravan.SharedLogic;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using Elravan.Social;
using Rambo.SharedLogic;
using System.Linq;

namespace Rambo.Models
{
    public class AchievementsModel : IDisposable
    {
        private readonly ISharedLogic _logic;

        public event Action<string, int> RewardReadyCountChanged;
        public event Action<AchievementModel, int> AchievementComplete;

        public Dictionary<string, AchievementModel> Achievements { get; private set; }
        public Dictionary<string, List<AchievementModel>> AchievementsByKind { get; private set; }
        public Dictionary<string, int> RewardReadyCountByKind { get; private set; }

        public AchievementsModel(ISharedLogic logic)
        {
            _logic = logic;

            if (_logic.Data != null)
            {
                OnInit(_logic.Data);
            }
            else
            {
                _logic.DataInited += OnInit;
            }
        }

        /// <summary>
        /// Before initialization the dictionary is null, so this returns 0 rather than summing;
        /// afterwards it sums every kind's counter.
        /// </summary>
        public int GetTotalReadyRewards()
        {
            if (RewardReadyCountByKind == null)
            {
                return 0;
            }
            return RewardReadyCountByKind.Values.Sum();
        }

        /// <summary>
        /// Runs once per model, either from the constructor or from DataInited, and replaces all
        /// three dictionaries with fresh ones built from the achievement defs.
        /// </summary>
        private void OnInit(GameData gameData)
        {
            Achievements = new Dictionary<string, AchievementModel>();
            AchievementsByKind = new Dictionary<string, List<AchievementModel>>();
            RewardReadyCountByKind = new Dictionary<string, int>();

            foreach (string achievementKey in _logic.Defs.achievements.Keys)
            {
                AchievementModel achievement = new AchievementModel(_logic, achievementKey);
                Achievements[achievementKey] = achievement;

                List<AchievementModel> achievements;
                if (!AchievementsByKind.TryGetValue(achievement.Def.kind, out achievements))
                {
                    achievements = new List<AchievementModel>();
                    AchievementsByKind[achievement.Def.kind] = achievements;
                }
                achievements.Add(achievement);

                // Counts rewards that are ready to be collected
                if (!RewardReadyCountByKind.ContainsKey(achievement.Def.kind))
                {
                    RewardReadyCountByKind[achievement.Def.kind] = 0;
                }
                if (achievement.RewardReady)
                {
                    RewardReadyCountByKind[achievement.Def.kind]++;
                }

                achievement.RewardReadyChanged += OnRewardReadyChanged;
                achievement.AchievementComplete += OnAchievementComplete;

                // The lambda captures this iteration's achievement, so each update reports only
                // the achievement that changed.
                achievement.Updated += () =>
                {
                    ReportAchievementUpdate(achievement);
                };
            }

            // Sorting achievements
            foreach (List<AchievementModel> achievements in AchievementsByKind.Values)
            {
                // Comparing b to o puts higher weights first: weights 5 and 10 end up ordered 10,
                // 5.
                achievements.Sort((o, b) =>
                {
                    return b.Def.weight.CompareTo(o.Def.weight);
                });
            }
        }
        private void OnAchievementComplete(AchievementModel achievement, int level)
        {
            if (AchievementComplete != null)
            {
                AchievementComplete(achievement, level);
            }
        }

        /// <summary>
        /// Sends one progress report per level index. Levels up to and including LastLevel are
        /// reported as 100 percent. Later levels get Count divided by that level's required count:
        /// Count 30 against a level count of 50 gives 60.
        /// </summary>
        private void ReportAchievementUpdate(AchievementModel achievement)
        {
            for (int i = 0; i < achievement.Levels.Length; i++)
            {
                AchievementLevelDef levelDef = achievement.Levels[i];
                float percentDone;

                // Check that the player already reached this level
                if (i <= achievement.LastLevel)
                {
                    percentDone = 100f;
                }
                else
                {
                    percentDone = ((float)achievement.Count / (float)levelDef.count) * 100f;
                }

                SocialManager.Instance.ReportAchievement(achievement.Id, (uint)i, percentDone);
            }
        }

        /// <summary>
        /// The kind's counter is adjusted by the delta and the new total is raised. For example, a
        /// counter of 2 with a delta of -1 raises the kind with 1. The key exists because OnInit
        /// created a counter for every kind.
        /// </summary>
        private void OnRewardReadyChanged(AchievementModel achievement, int delta)
        {
            RewardReadyCountByKind[achievement.Def.kind] += delta;
            if (RewardReadyCountChanged != null)
            {
                RewardReadyCountChanged(achievement.Def.kind, RewardReadyCountByKind[achievement.Def.kind]);
            }
        }

        public void Dispose()
        {
            // Detaching here covers the case where data never arrived and OnInit is still
            // subscribed.
            _logic.DataInited -= OnInit;

            if (Achievements != null)
            {
                foreach (AchievementModel achievement in Achievements.Values)
                {
                    achievement.Dispose();
                }
                Achievements = null;
            }

            AchievementsByKind = null;
        }
    }
}
