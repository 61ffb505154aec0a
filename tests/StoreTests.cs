/*
 * Checks the store: the skins screen with its snapping ball list, buying and selecting skins, the
 * no-ads purchase and restore, the GDPR button and MyAdsManager's callback. VoodooSauce declines
 * every purchase until a test sets Paid. A swipe places the content by hand between the list's
 * begin-drag and end-drag handlers, then runs half a second for the list to snap.
 */
using System;
using System.Collections.Generic;
using Data;
using UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class StoreTests : GameTest
{
    /// <summary>A swipe that lets the list go at content x with no speed left.</summary>
    private static void Swipe(UI.Skins.SkinsList list, float x)
    {
        list.OnBeginDrag(new PointerEventData());
        list.GetComponent<ScrollRect>().content.localPosition = new Vector3(x, 0, 0);
        list.OnEndDrag(new PointerEventData());
        EngineLoop.Run(0.5f);
    }

    private static string Preview => GameObject.Find("BallSkinContainer").transform.GetChild(0).name;

    [Fact]
    public void TheSkinsScreenPreviewsSelectsAndSellsSkins()
    {
        Click("SkinsButton");
        Assert.True(PopupManager.Instance.GetHasPopupDisplayed());
        // An open popup keeps a tap from firing the ball.
        Tap();
        Assert.Null(Find<PlayerManager>());

        // Content x is (7 - index) * 420, so 840 stands for index 5, the chicken ball. That skin
        // is not owned, so only Buy shows.
        Swipe(GameObject.Find("BallsList").GetComponent<UI.Skins.SkinsList>(), 420 * 2);
        Assert.Equal("ChickenBall(Clone)", Preview);
        Assert.True(Active("BuyBallButton"));
        Assert.False(Active("SelectBallButton"));

        Click("Ball.Baseball");
        Assert.Equal("BaseballBall(Clone)", Preview);
        // Unpaid, the purchase fails with PaymentDeclined, the preloader goes away and the
        // achievement stays incomplete. Once Paid is set, buying completes it and makes the skin
        // current.
        Click("BuyBallButton");
        Assert.Contains("Purchase of Ball.Baseball failed: PaymentDeclined", Log.ToString());
        Assert.False(Active("PurchasePopupPreloader"));
        Assert.False(AchievementsManager.Instance.GetAchievementForSkin(SkinsManager.Instance.BaseballBall).IsComplete());

        VoodooSauce.Paid = true;
        Click("BuyBallButton");
        Assert.True(AchievementsManager.Instance.GetAchievementForSkin(SkinsManager.Instance.BaseballBall).IsComplete());
        Assert.Equal("Ball.Baseball", Data.CurrentBallSkin);

        Click("Ball.Nfl");
        Click("Ball.Baseball");
        // The baseball is picked again and selected, and the next shot's ball must wear it.
        Click("SelectBallButton");
        Click("CloseSkinsButton");
        Assert.False(PopupManager.Instance.GetHasPopupDisplayed());
        Shoot(30);
        Assert.Equal("BaseballBall(Clone)", GameObject.Find("SkinContainer").transform.GetChild(0).name);
    }

    [Fact]
    public void TheSnappingListCentresTheItemClosestToWhereItStops()
    {
        Click("SkinsButton");
        var list = GameObject.Find("BallsList").GetComponent<UI.Skins.SkinsList>();
        var content = list.GetComponent<ScrollRect>().content;
        Assert.Equal(420 * 7, content.localPosition.x, 3); // the current skin, the first of 15, centred

        // Each release point is 209 short of halfway between items, so it snaps to the nearer
        // item: 2731 goes to index 0 and 1889 to index 3. Points far past either end stop at index
        // 0 or 14.
        foreach (var (x, expected) in new[] { (420 * 7 - 209f, 0), (420 * 4 + 209f, 3), (100000f, 0), (-100000f, 14) })
        {
            Swipe(list, x);
            Assert.Equal(SkinsManager.Instance.GetSkinsListForType(Skin.SkinType.Ball)[expected].gameObject.name + "(Clone)", Preview);
            Assert.Equal((7 - expected) * 420f, content.localPosition.x, 3);
        }
    }

    [Fact]
    public void TheNoAdsPurchaseIsRefusedUnpaidAndHidesItsButtonsWhenPaid()
    {
        // Unpaid, no-ads is declined and the purchase buttons stay, while restore only logs. With
        // no popup left open, a tap then fires the ball.
        Click("NoAdsButton");
        Assert.Contains("VoodooSauce: Purchase com.example.ballsjourney.iap.noads declined", Log.ToString());
        Assert.False(Active("PurchasePopupPreloader"));
        Assert.True(Active("PurchaseButtons"));
        Click("RestoreButton");
        Assert.Contains("VoodooSauce: RestorePurchases: nothing to restore", Log.ToString());
        Tap();
        Assert.NotNull(Find<PlayerManager>());

        VoodooSauce.Paid = true;
        Click("NoAdsButton");
        // Once paid, the no-ads purchase hides the purchase buttons.
        Assert.False(Active("PurchaseButtons"));
    }

    [Theory]
    [InlineData("1", true)]
    [InlineData(null, false)]
    public void TheGdprButtonShowsWhereGdprApplies(string applies, bool shown)
    {
        // GDPR_APPLIES "1" should show the button and null should hide it. The scene is reloaded
        // so it asks again with the new setting.
        Environment.SetEnvironmentVariable("GDPR_APPLIES", applies);
        Load();
        Assert.Equal(shown, Active("GDPRButton"));
        if (shown)
        {
            Click("GDPRButton");
            Assert.Contains("VoodooSauce: ShowGDPRSettings asked", Log.ToString());
        }
    }

    [Fact]
    public void MyAdsManagerAnswersTheCallbackForNumericAdTypesOnly()
    {
        var calls = new List<(eMyAdsTypes, bool)>();
        MyAdsManager.Instance.SetCallback((type, shown) => calls.Add((type, shown)));
        // Only numeric type strings reach the callback: "0" completes VIDEO, "1" rejects
        // INTERSTIAL, and "video" adds nothing.
        MyAdsManager.Instance.OnAdsCompleted("0");
        MyAdsManager.Instance.OnAdsRejected("1");
        MyAdsManager.Instance.OnAdsCompleted("video");
        Assert.Equal(new[] { (eMyAdsTypes.VIDEO, true), (eMyAdsTypes.INTERSTIAL, false) }, calls);
    }
}
