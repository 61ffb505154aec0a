/*
 * Checks the money and upgrade rules, the offline earnings popup and its rewarded video, saving to
 * the PlayerPrefs file, and achievements that unlock skins. Tests set PlayerData fields directly.
 * They then either call Upgrades at once, or save with SaveProgress and reload the scene so the
 * game reads the changed data at start. GiveMoney and LeaveFor bundle those steps.
 */
using System;
using System.IO;
using Data;
using Gameplay;
using UI;
using UnityEngine;
using Xunit;

public class ProgressTests : GameTest
{
    private static void GiveMoney(double money)
    {
        Upgrades.Instance.IncrementMoney(money);
        // The buttons are refreshed so they reflect the new money before Click checks that they
        // are interactable.
        Find<InGameUi>().UpdateButtons();
    }

    [Fact]
    public void EachUpgradeCostsItsPriceAndRaisesItsLevelUntilReset()
    {
        // With no money, the throw upgrade cannot be pressed.
        Assert.False(UnityEngine.GameObject.Find("ThrowUpgradeButton").GetComponent<UnityEngine.UI.Button>().interactable);
        GiveMoney(1000);
        Click("ThrowUpgradeButton");
        Click("AirSpeedUpgradeButton");
        Click("BouncinessUpgradeButton");
        Click("OfflineEarningsUpgradeButton");

        // Three upgrades at 100 and the offline earnings upgrade at 250 leave 1000 - 550 = 450,
        // which the money text shows.
        Assert.Equal(1000 - 3 * 100 - 250, Upgrades.Instance.GetMoney());
        Assert.Equal((1, 1, 1, 1), (Data.ThrowLevel, Data.AirSpeedLevel, Data.BouncinessLevel, Data.OfflineEarningsLevel));
        // At level 1 the throw price is 100 * 1.33 = 133, and offline earnings costs 100 * 1.33 *
        // 2.5 = 332.5, truncated to 332.
        Assert.Equal(("LEVEL 2", "$133", "$332"), (Text("ThrowLevelText"), Text("ThrowPriceText"), Text("OfflineEarningsPriceText")));
        Assert.Equal("450", Text("MoneyText"));
        Assert.Contains("VoodooSauce: TrackCustomEvent Upgrade Bought {Upgrade=Offline Earnings, Level=1}", LogLines("VoodooSauce: TrackCustomEvent"));

        Click("ResetUpgradesButton");
        // The reset sets every level and the money back to 0.
        Assert.Equal((0, 0, 0, 0, 0.0), (Data.ThrowLevel, Data.AirSpeedLevel, Data.BouncinessLevel, Data.OfflineEarningsLevel, Data.Money));
        Assert.Equal("LEVEL 1", Text("ThrowLevelText"));

        // GetRich gives 999999999, and that amount must survive a reload.
        Click("GetRichButton");
        Load();
        Assert.Equal(999999999, Upgrades.Instance.GetMoney());
    }

    [Fact]
    public void UpgradesKeepTheirLevelsPerWorldAndFollowTheirCurves()
    {
        // Each world keeps its own fields, and with CurrentWorld 1 the getters read the fields
        // ending in 2.
        Data.ThrowLevel = 1;
        Data.ThrowLevel2 = 3;
        Data.AirSpeedLevel2 = 2;
        Data.BouncinessLevel2 = 2;
        Data.OfflineEarnings2 = 4;
        Data.CurrentWorld = 1;
        var upgrades = Upgrades.Instance;

        Assert.Equal(3, upgrades.GetThrowForceLevel());
        Assert.Equal(235, upgrades.GetThrowLevelUpgradePrice()); // 100 * 1.33^3, truncated
        // At level 4, 100 * 1.33^4 * 2.5 is about 782.25, truncated to 782.
        Assert.Equal(Math.Truncate(100 * Math.Pow(1.33f, 4) * 2.5f), upgrades.GetOfflineEarningsUpgradePrice(), 0);
        // Each level adds 0.9 of the previous step, so level 3 gives 5 + 4.5 + 4.05 = 13.55.
        Assert.Equal(5 + 4.5f + 4.05f, upgrades.GetThrowForceIncrementForCurrentLevel(), 4);
        // Air speed level 2 scales the drag by 0.92 twice (0.8464) and the force factor by 1.015
        // twice. Bounciness level 2 adds 0.05 * (0.9 + 0.81) = 0.0855.
        Assert.Equal(0.92f * 0.92f, upgrades.GetLinearDragForCurrentLevel(), 4);
        Assert.Equal(1.015f * 1.015f, upgrades.GetForceFactorForCurrentLevel(), 4);
        Assert.Equal(0.05f * (0.9f + 0.81f), upgrades.GetBouncinessIncrementForCurrentLevel(), 4);
        Assert.Equal(0.32f, upgrades.GetOfflineEarningsPerSecond(), 4);

        upgrades.IncrementMoney(50);
        upgrades.IncrementThrowLevel();
        // The money and the throw level go into world 1's fields while world 0's stay untouched,
        // so switching back to world 0 reads level 1 and money 0.
        Assert.Equal((50.0, 0.0, 4, 1), (Data.Money2, Data.Money, Data.ThrowLevel2, Data.ThrowLevel));
        Data.CurrentWorld = 0;
        Assert.Equal((1, 0.0), (upgrades.GetThrowForceLevel(), upgrades.GetMoney()));
    }

    /// <summary>
    /// Saves, moves the kept time stamp back by the given seconds, saves again and reloads, so the
    /// game starts having been away that long with offline earnings at level 1.
    /// </summary>
    private static void LeaveFor(double seconds)
    {
        Data.OfflineEarningsLevel = 1;
        GameManager.Instance.SaveProgress();
        Data.LatestTimeStamp -= seconds;
        GameManager.Instance.SaveProgress();
        Load();
    }

    [Fact]
    public void OfflineEarningsAreCollectedOrDoubledThroughARewardedVideo()
    {
        LeaveFor(1005);
        // At level 1, 1005 seconds away are expected to pay 80, and the double button offers 160.
        Assert.Equal("80", Text("RewardText"));
        Assert.Equal("DOUBLE\n$160", Text("DoubleButtonText"));
        Click("CollectButton");
        Assert.Equal(80, Upgrades.Instance.GetMoney());
        Assert.False(Active("IdleRewardPopup"));

        LeaveFor(1005);
        // Doubling plays the rewarded video. After 1.5 s the loading message is gone and 160 has
        // been added to the 80 collected earlier.
        Click("DoubleButton");
        Assert.Equal("LOADING VIDEO...", Text("AdLoadingText"));
        EngineLoop.Run(1.5f);
        Assert.False(Active("AdLoadingMessage"));
        Assert.Equal(80 + 160, Upgrades.Instance.GetMoney());
    }

    [Fact]
    public void OfflineEarningsUpgradedInTheSecondWorldAreGivenThere()
    {
        Data.CurrentWorld = 1;
        Data.OfflineEarnings2 = 1;
        Data.LatestTimeStamp -= 1005;
        GameManager.Instance.SaveProgress();
        Load();
        Click("CollectButton");
        // Offline earnings upgraded only in world 1 pay into Money2 and leave world 0's money at
        // 0.
        Assert.Equal((80.0, 0.0), (Data.Money2, Data.Money));
    }

    [Fact]
    public void WithoutAdsTheDoubleRewardSaysNoVideoIsAvailable()
    {
        // AD_FILL 0 leaves no video to show. After 6 s the loading text says so, and after OK
        // nothing is paid and the popup stays open.
        Environment.SetEnvironmentVariable("AD_FILL", "0");
        LeaveFor(1005);
        Click("DoubleButton");
        EngineLoop.Run(6);
        Assert.Equal("No video available", Text("AdLoadingText"));
        Click("AdLoadingOkButton");
        Assert.Equal(0, Upgrades.Instance.GetMoney());
        Assert.True(Active("IdleRewardPopup"));
    }

    [Fact]
    public void ProgressIsSavedToThePrefsFileAndLoadedOnTheNextRun()
    {
        GiveMoney(500);
        Click("ThrowUpgradeButton");
        SkinsManager.Instance.SelectSkin(SkinsManager.Instance.NflBall);
        GameManager.Instance.SaveProgress();

        // The saved file is copied to a fresh path and the scene is reloaded from that copy, as a
        // new run would. The copy is deleted once loaded, and the test's own file is removed on
        // dispose.
        var nextRun = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
        File.Copy(Environment.GetEnvironmentVariable("PLAYERPREFS_FILE"), nextRun);
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", nextRun);
        Load();
        File.Delete(nextRun);

        // The starting 500 less the throw price of 100 leaves 400.
        Assert.Equal(("400", "LEVEL 2"), (Text("MoneyText"), Text("ThrowLevelText")));
        Assert.Equal("Ball.Nfl", SkinsManager.Instance.GetCurrentBallSkin().Id);
    }

    [Fact]
    public void PlayingCompletesAchievementsWhichUnlockSkinsAndLightTheBadge()
    {
        var achievements = AchievementsManager.Instance;
        // At first only the default skin's achievement is complete, and the new-skin badge is off.
        Assert.True(achievements.GetAchievementForSkin(SkinsManager.Instance.Default).IsComplete());
        Assert.False(Active("NewSkinIcon"));
        Shoot(50);
        PlayUntilOver();
        // One flight at 50 degrees is expected to complete the baseball and NFL achievements but
        // not the basketball one.
        Assert.True(achievements.GetAchievementForSkin(SkinsManager.Instance.BaseballBall).IsComplete());
        Assert.True(achievements.GetAchievementForSkin(SkinsManager.Instance.NflBall).IsComplete());
        Assert.False(achievements.GetAchievementForSkin(SkinsManager.Instance.BasketBall).IsComplete());
        // The analytics event is sent before the game counts, so Ball.Baseball is not in it yet.
        Assert.Contains("SkinsUnlocked=3", LogLines("VoodooSauce: OnGameFinished")[0]);

        // After the restart, closing the discovery popup shows the badge. Once both new skins have
        // been clicked on the skins screen and that screen is closed, the badge goes off.
        Click("RestartButton");
        Click("CloseSkinsDiscoverButton");
        Assert.True(Active("NewSkinIcon"));
        Click("SkinsButton");
        Click("Ball.Baseball");
        Click("Ball.Nfl");
        Assert.True(Active("SelectBallButton"));
        Click("CloseSkinsButton");
        Assert.False(Active("NewSkinIcon"));
    }
}
