namespace Data.Achievements
{
    public class AchievementBase
    {
        public string GetId() => throw new System.NotImplementedException();
        public float GetProgress() => throw new System.NotImplementedException();
        public bool IsComplete() => throw new System.NotImplementedException();
        public void MarkAsComplete() => throw new System.NotImplementedException();
    }
}
