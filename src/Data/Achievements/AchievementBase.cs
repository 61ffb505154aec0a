/*
 * Reads one statistic from the current PlayerProgress data and compares it with a fixed target.
 * Completion is stored in PlayerPrefs under the id followed by ".complete". Reaching the target
 * does not set that flag by itself: the flag is set only when MarkAsComplete is called, so
 * IsTargetReached and IsComplete can disagree until a check runs.
 */
using System;
using UnityEngine;

namespace Data.Achievements
{
    /// <summary>
    /// Unlocks one skin (same id) once a player statistic reaches a target; target 0 is complete from the start.
    /// </summary>
    public class AchievementBase
    {
        private readonly string _id;
        private readonly Func<PlayerData, float> _statistic;
        private readonly float _target;

        public AchievementBase(string id, Func<PlayerData, float> statistic, float target)
        {
            _id = id;
            _statistic = statistic;
            _target = target;
        }

        public string GetId()
        {
            return _id;
        }

        internal bool IsTargetReached()
        {
            // Reads the live data on each call, so the answer changes as the statistic grows.
            // Requires PlayerProgress.Instance to be set.
            return _statistic(PlayerProgress.Instance.GetPlayerData()) >= _target;
        }

        public float GetProgress()
        {
            // Capped at the target. For example, a best score of 700 against a target of 500
            // reports 500.
            return Mathf.Min(_statistic(PlayerProgress.Instance.GetPlayerData()), _target);
        }

        public bool IsComplete()
        {
            // A target of 0 counts as complete without ever touching PlayerPrefs.
            return _target == 0 || PlayerPrefs.GetInt(_id + ".complete", 0) == 1;
        }

        public void MarkAsComplete()
        {
            PlayerPrefs.SetInt(_id + ".complete", 1);
            PlayerPrefs.Save();
        }
    }
}
