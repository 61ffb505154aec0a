namespace Data
{
    /// <summary>
    /// Everything the game keeps about the player. Fields ending in 2 belong to the second world.
    /// </summary>
    public class PlayerData
    {
        public int CurrentWorld;
        public int CurrentGoalStep;
        public bool HasUnlockedNewWorld;

        public double Money;
        public double Money2;
        public int ThrowLevel;
        public int ThrowLevel2;
        public int AirSpeedLevel;
        public int AirSpeedLevel2;
        public int BouncinessLevel;
        public int BouncinessLevel2;
        public int OfflineEarningsLevel;
        public int OfflineEarnings2;

        public float BestScore;
        public float BestScore2;
        public float BestHeight;

        public int GamesPlayed;
        public int TotalDistance;
        public int TotalDestroyedObjects;
        public int TotalPerfectsCount;
        public int FallInWaterCount;
        public int AroundTheWorldCount;
        public int DaysSpentPlaying;

        /// <summary>Seconds since 1970 (UTC) when the game last ran.</summary>
        public double LatestTimeStamp;

        public string CurrentBallSkin;
        public string CurrentLauncherSkin;
    }
}
