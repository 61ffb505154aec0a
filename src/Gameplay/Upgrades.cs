/*
 * Reads, raises and prices the four upgrade levels and the money kept in the shared player data,
 * and turns levels into gameplay values. World 0 or below uses the first set of fields and any
 * higher world uses the "2" set, so every getter and incrementer branches on CurrentWorld the same
 * way. Prices grow geometrically with level, while most effect formulas shrink each extra level's
 * gain. Level increments and ResetEverything save at once, but IncrementMoney does not. Instance
 * is assigned in Awake, so callers must run after it.
 */
using System;
using UnityEngine;

namespace Gameplay
{
    public class Upgrades : MonoBehaviour
    {
        /// <summary>
        /// Holds the most recently awakened instance.
        /// </summary>
        public static Upgrades Instance;
    
        /// <summary>
        /// Each level multiplies the base price of 100 by this factor.
        /// </summary>
        private const float CostFactor = 1.33f;

        void Awake()
        {
            Instance = this;
        }
    
        public int GetThrowForceLevel()
        {
            return Data.PlayerProgress.Instance.GetPlayerData().CurrentWorld <= 0 ? Data.PlayerProgress.Instance.GetPlayerData().ThrowLevel : Data.PlayerProgress.Instance.GetPlayerData().ThrowLevel2;
        }
        public int GetAirSpeedLevel()
        {
            return Data.PlayerProgress.Instance.GetPlayerData().CurrentWorld <= 0 ? Data.PlayerProgress.Instance.GetPlayerData().AirSpeedLevel : Data.PlayerProgress.Instance.GetPlayerData().AirSpeedLevel2;
        }
        public int GetBouncinessLevel()
        {
            return Data.PlayerProgress.Instance.GetPlayerData().CurrentWorld <= 0 ? Data.PlayerProgress.Instance.GetPlayerData().BouncinessLevel : Data.PlayerProgress.Instance.GetPlayerData().BouncinessLevel2;
        }
        public int GetOfflineEarningsLevel()
        {
            return Data.PlayerProgress.Instance.GetPlayerData().CurrentWorld <= 0 ? Data.PlayerProgress.Instance.GetPlayerData().OfflineEarningsLevel : Data.PlayerProgress.Instance.GetPlayerData().OfflineEarnings2;
        }
    
        public double GetMoney()
        {
            return Data.PlayerProgress.Instance.GetPlayerData().CurrentWorld <= 0 ? Data.PlayerProgress.Instance.GetPlayerData().Money : Data.PlayerProgress.Instance.GetPlayerData().Money2;
        }

        public float GetBest()
        {
            return Data.PlayerProgress.Instance.GetPlayerData().CurrentWorld <= 0 ? Data.PlayerProgress.Instance.GetPlayerData().BestScore : Data.PlayerProgress.Instance.GetPlayerData().BestScore2;
        }
    
        /// <summary>
        /// Adds to the current world's balance without saving; it is persisted only when
        /// SaveProgress runs later.
        /// </summary>
        public void IncrementMoney(double amount)
        {
            if (Data.PlayerProgress.Instance.GetPlayerData().CurrentWorld > 0)
            {
                Data.PlayerProgress.Instance.GetPlayerData().Money2 += amount;
            }
            else
            {
                Data.PlayerProgress.Instance.GetPlayerData().Money += amount;
            }
        }
    
        public void IncrementThrowLevel()
        {
            if (Data.PlayerProgress.Instance.GetPlayerData().CurrentWorld > 0)
            {
                Data.PlayerProgress.Instance.GetPlayerData().ThrowLevel2 ++;
            }
            else
            {
                Data.PlayerProgress.Instance.GetPlayerData().ThrowLevel ++;
            }
            GameManager.Instance.SaveProgress();
        }
    
        public void IncrementAirSpeedLevel()
        {
            if (Data.PlayerProgress.Instance.GetPlayerData().CurrentWorld > 0)
            {
                Data.PlayerProgress.Instance.GetPlayerData().AirSpeedLevel2 ++;
            }
            else
            {
                Data.PlayerProgress.Instance.GetPlayerData().AirSpeedLevel ++;
            }
            GameManager.Instance.SaveProgress();
        }
    
        public void IncrementBouncinessLevel()
        {
            if (Data.PlayerProgress.Instance.GetPlayerData().CurrentWorld > 0)
            {
                Data.PlayerProgress.Instance.GetPlayerData().BouncinessLevel2 ++;
            }
            else
            {
                Data.PlayerProgress.Instance.GetPlayerData().BouncinessLevel ++;
            }
            GameManager.Instance.SaveProgress();
        }
    
        public void IncrementOfflineEarningsLevel()
        {
            if (Data.PlayerProgress.Instance.GetPlayerData().CurrentWorld > 0)
            {
                Data.PlayerProgress.Instance.GetPlayerData().OfflineEarnings2 ++;
            }
            else
            {
                Data.PlayerProgress.Instance.GetPlayerData().OfflineEarningsLevel ++;
            }
            GameManager.Instance.SaveProgress();
        }
    
        /// <summary>
        /// Prices are truncated to whole numbers. For example, level 3 gives 100 * 1.33^3 ≈ 235.26,
        /// which is returned as 235.
        /// </summary>
        public double GetThrowLevelUpgradePrice()
        {
            return Math.Truncate(GetPriceForLevel(GetThrowForceLevel()));
        }
    
        public double GetAirSpeedUpgradePrice()
        {
            return Math.Truncate(GetPriceForLevel(GetAirSpeedLevel()));
        }
        
        public double GetBouncinessUpgradePrice()
        {
            return Math.Truncate(GetPriceForLevel(GetBouncinessLevel()));
        }
        
        /// <summary>
        /// Offline earnings cost 2.5 times the normal price: level 0 costs 250, and level 1 costs
        /// 332 (from 332.5).
        /// </summary>
        public double GetOfflineEarningsUpgradePrice()
        {
            return Math.Truncate(GetPriceForLevel(GetOfflineEarningsLevel() ) * 2.5f);
        }

        /// <summary>
        /// Level 0 gives 100. The power is computed in float by Mathf.Pow and only then widened to
        /// double, so high levels carry float precision.
        /// </summary>
        private double GetPriceForLevel(int level)
        {
            return 100 * Mathf.Pow(CostFactor, level);
        }
    
        /// <summary>
        /// Each level adds 90% of the previous level's bonus, starting at 5. Levels 1, 2 and 3 give
        /// 5, 9.5 and 13.55, and the total approaches 50.
        /// </summary>
        public float GetThrowForceIncrementForCurrentLevel()
        {
            float result = 0;
            float incrementStart = 5;
            for (int i = 0; i < GetThrowForceLevel(); i++)
            {
                result += incrementStart;
                incrementStart *= 0.9f;
            }

            return result;
        }
    
        /// <summary>
        /// Drag multiplier falls 8% per level: level 0 gives 1 and level 2 gives about 0.846.
        /// </summary>
        public float GetLinearDragForCurrentLevel()
        {
            return Mathf.Pow(0.92f, GetAirSpeedLevel());
        }
    
        /// <summary>
        /// Force multiplier rises 1.5% per level, for example about 1.0302 at level 2.
        /// </summary>
        public float GetForceFactorForCurrentLevel()
        {
            return Mathf.Pow(1.015f, GetAirSpeedLevel());
        }
        
        /// <summary>
        /// Sums 0.05 * 0.9^i for i from the level down to 1. Level 1 gives 0.045, level 2 gives
        /// 0.045 + 0.0405 = 0.0855, and the total stays below 0.45.
        /// </summary>
        public float GetBouncinessIncrementForCurrentLevel()
        {
            float result = 0;
            for (int i = GetBouncinessLevel(); i> 0; i--)
            {
                result += 0.05f * Mathf.Pow(0.9f, i);
            }

            return result;
        }

        /// <summary>
        /// Linear in level: level 5 earns 0.4 per second.
        /// </summary>
        public float GetOfflineEarningsPerSecond()
        {
            return 0.08f * GetOfflineEarningsLevel();
        }
    
        /// <summary>
        /// Clears the levels and money of both worlds, unlike the other setters, which touch only
        /// the current world. Best scores are left as they are.
        /// </summary>
        public void ResetEverything()
        {
            Data.PlayerProgress.Instance.GetPlayerData().ThrowLevel = 0;
            Data.PlayerProgress.Instance.GetPlayerData().AirSpeedLevel = 0;
            Data.PlayerProgress.Instance.GetPlayerData().BouncinessLevel = 0;
            Data.PlayerProgress.Instance.GetPlayerData().OfflineEarningsLevel = 0;
            Data.PlayerProgress.Instance.GetPlayerData().Money = 0;

            Data.PlayerProgress.Instance.GetPlayerData().ThrowLevel2 = 0;
            Data.PlayerProgress.Instance.GetPlayerData().AirSpeedLevel2 = 0;
            Data.PlayerProgress.Instance.GetPlayerData().BouncinessLevel2 = 0;
            Data.PlayerProgress.Instance.GetPlayerData().OfflineEarnings2 = 0;
            Data.PlayerProgress.Instance.GetPlayerData().Money2 = 0;
            
            GameManager.Instance.SaveProgress();
        }
    }
}
