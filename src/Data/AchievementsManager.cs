/*
 * Builds two fixed lists of achievements, one for balls and one for launchers, whose ids are the
 * skin ids that GameScene derives from SkinsManager's field names. CheckAchievements walks both
 * lists. Each achievement whose target is newly reached gets its skin flagged as new and is then
 * recorded as complete. Lookups from a skin back to its achievement go through the same ids, so a
 * skin whose id matches no entry has no achievement.
 */
using System;
using System.Collections.Generic;
using Data.Achievements;

namespace Data
{
    /// <summary>
    /// One achievement per skin, in SkinsManager's unlock order, with rising targets.
    /// </summary>
    public class AchievementsManager
    {
        /// <summary>
        /// Set by the constructor, so it points to the most recently constructed manager.
        /// </summary>
        public static AchievementsManager Instance;

        private readonly List<AchievementBase> _balls = new List<AchievementBase>();
        private readonly List<AchievementBase> _canons = new List<AchievementBase>();

        public AchievementsManager()
        {
            Instance = this;

            // A statistic of 0 with a target of 0 makes the default skins complete from the start,
            // through AchievementBase.IsComplete.
            Add(_balls, "Ball.Default", d => 0, 0);
            Add(_balls, "Ball.Baseball", d => d.GamesPlayed, 1);
            Add(_balls, "Ball.Nfl", d => d.TotalDistance, 250);
            Add(_balls, "Ball.Basket", d => d.GamesPlayed, 5);
            Add(_balls, "Ball.Football", d => d.BestScore, 500);
            Add(_balls, "Ball.Chicken", d => d.TotalPerfectsCount, 10);
            Add(_balls, "Ball.CaptainAmerica", d => d.TotalDestroyedObjects, 20);
            Add(_balls, "Ball.Trump", d => d.GamesPlayed, 20);
            Add(_balls, "Ball.Thor", d => d.BestScore, 1500);
            Add(_balls, "Ball.Harold", d => d.AroundTheWorldCount, 1);
            Add(_balls, "Ball.Dragon", d => d.TotalDistance, 20000);
            Add(_balls, "Ball.Unicorn", d => d.FallInWaterCount, 10);
            Add(_balls, "Ball.Donut", d => d.DaysSpentPlaying, 3);
            Add(_balls, "Ball.Minecraft", d => d.BestHeight, 100);
            Add(_balls, "Ball.Kim", d => d.GamesPlayed, 100);

            Add(_canons, "Launcher.Default", d => 0, 0);
            Add(_canons, "Launcher.Baseball", d => d.GamesPlayed, 3);
            Add(_canons, "Launcher.Sanders", d => d.TotalDistance, 1000);
            Add(_canons, "Launcher.Homer", d => d.FallInWaterCount, 1);
            Add(_canons, "Launcher.Minecraft", d => d.TotalPerfectsCount, 5);
            Add(_canons, "Launcher.SonGoku", d => d.BestScore, 1000);
            Add(_canons, "Launcher.Football", d => d.TotalDestroyedObjects, 50);
            Add(_canons, "Launcher.CaptainAmerica", d => d.GamesPlayed, 30);
            Add(_canons, "Launcher.Nfl", d => d.DaysSpentPlaying, 2);
            Add(_canons, "Launcher.Trump", d => d.AroundTheWorldCount, 3);
            Add(_canons, "Launcher.Thor", d => d.BestHeight, 200);
            Add(_canons, "Launcher.Basket", d => d.TotalDistance, 50000);
            Add(_canons, "Launcher.Unicorn", d => d.TotalPerfectsCount, 100);
            Add(_canons, "Launcher.Kim", d => d.GamesPlayed, 200);
            Add(_canons, "Launcher.Harold", d => d.BestScore, 10000);
        }

        /// <summary>
        /// Keeps declaration order, which is the order in which Check visits achievements and the
        /// order the lists are returned in.
        /// </summary>
        private static void Add(List<AchievementBase> list, string id, Func<PlayerData, float> statistic, float target)
        {
            list.Add(new AchievementBase(id, statistic, target));
        }

        /// <summary>
        /// Balls are checked before launchers. Nothing happens to achievements that are already
        /// complete or not yet reached.
        /// </summary>
        public void CheckAchievements()
        {
            Check(_balls, Skin.SkinType.Ball);
            Check(_canons, Skin.SkinType.Launcher);
        }

        /// <summary>
        /// All achievements reached since the last check are completed in one pass. For example, a
        /// GamesPlayed jump from 0 to 5 completes Baseball (1) and Basket (5) together.
        /// </summary>
        private static void Check(List<AchievementBase> achievements, Skin.SkinType type)
        {
            foreach (AchievementBase achievement in achievements)
            {
                if (achievement.IsComplete() || !achievement.IsTargetReached())
                {
                    continue;
                }

                // The skin is marked new first: MarkAsComplete saves the PlayerPrefs.
                if (SkinsManager.Instance != null)
                {
                    // If no skin carries the id, the ?. skips MarkAsNew. If there is no
                    // SkinsManager, the achievement is still marked complete below, so its skin is
                    // never flagged new later.
                    SkinsManager.Instance.GetSkinsListForType(type).Find(s => s.Id == achievement.GetId())?.MarkAsNew();
                }
                achievement.MarkAsComplete();
            }
        }

        public List<AchievementBase> GetBallsAchievements()
        {
            return _balls;
        }

        public List<AchievementBase> GetCanonAchievements()
        {
            return _canons;
        }

        public AchievementBase GetAchievementForSkin(Skin skin)
        {
            // The skin's type picks the list to search. Returns null when no achievement has the
            // skin's id.
            return (skin.Type == Skin.SkinType.Ball ? _balls : _canons).Find(a => a.GetId() == skin.Id);
        }
    }
}
