using System.Collections.Generic;
using Data.Achievements;

namespace Data
{
    public class AchievementsManager
    {
        public static AchievementsManager Instance;

        public AchievementsManager() { Instance = this; }

        public void CheckAchievements() => throw new System.NotImplementedException();
        public List<AchievementBase> GetBallsAchievements() => throw new System.NotImplementedException();
        public List<AchievementBase> GetCanonAchievements() => throw new System.NotImplementedException();
        public AchievementBase GetAchievementForSkin(Skin skin) => throw new System.NotImplementedException();
    }
}
