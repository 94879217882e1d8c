/*
 * Scenario tests for the menu panels: shop, prize wheel, gift package, achievements, cash cards,
 * rank list, ATM and the no-video tip. Each test launches at the menu and opens a panel by
 * clicking its button. Rows are read through Item, from the scroll content of the top panel, and
 * tapped through Click, which waits a moment so that effects landing on the next frame, such as
 * rewarded videos, are in place before the asserts.
 */
using System;
using System.Globalization;
using Polymer;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// The list argument names a sub-list of the panel that has its own Scroll View; null reads the
    /// panel's own list. The index is the row's position under Content.
    /// </summary>
    private static GameObject Item(int index, string list = null)
    {
        string content = (list == null ? "" : list + "/") + "Scroll View/Viewport/Content";
        return UIManager.Instance.PeekUi().obj.transform.Find(content).GetChild(index).gameObject;
    }

    private static void Click(GameObject item, string child = "clickButton")
    {
        Host.Click(item.transform.Find(child).gameObject);
        // 0.04 seconds lets at least one frame run, so a reward queued by the ad stub is paid
        // before the caller checks.
        Game.Run("wait 0.04");
    }

    [Fact]
    public void ShopSelectsBuysWithNotesAndUnlocksByVideo()
    {
        Game.LaunchAtMenu();
        UserDataManager.Instance.ExchangeNote = 400;
        Game.Run("click shopButton");
        Assert.Equal("400", Game.TextOf("ExchangeRate/Text"));
        // 400 notes are not enough for skin 1. With 600 the buy leaves 100, so that skin costs
        // 500.
        Click(Item(1, "SkinShop"));
        Assert.Equal(400, UserDataManager.Instance.ExchangeNote);
        UserDataManager.Instance.ExchangeNote = 600;
        Click(Item(1, "SkinShop"));
        Assert.Equal("100", Game.TextOf("ExchangeRate/Text"));
        // A second click on an owned skin selects it, which moves the select icon from row 0 to
        // row 1.
        Click(Item(1, "SkinShop"));
        Assert.True(Game.Shown("SkinShop/Scroll View/Viewport/Content/skinShopItem/clickButton/selectText"));
        Assert.False(Item(0, "SkinShop").transform.Find("selectIcon").gameObject.activeSelf);
        Assert.True(Item(1, "SkinShop").transform.Find("selectIcon").gameObject.activeSelf);
        Click(Item(2, "SkinShop"));
        Assert.True(Item(2, "SkinShop").transform.Find("clickButton/selectText").gameObject.activeSelf);
        // Switching tabs rebuilds the lists. The trail list has four rows, with trail 0 selected.
        Game.Run("click effectButton", "click skinButton", "click effectButton");
        Assert.Equal(4, Item(0, "TrailShop").transform.parent.childCount);
        Assert.True(Item(0, "TrailShop").transform.Find("selectIcon").gameObject.activeSelf);
        Click(Item(2, "TrailShop"));
        Assert.True(((TrailDataObject)ScriptObjectManager.Instance.GetScriptObjectByName("TrailDataObject")).IsTrailUnlocked(2));
        // Trail 3 opens the check-in panel, and skin 4 opens the achievements panel, instead of
        // buying.
        Click(Item(3, "TrailShop"));
        Assert.Equal(UIType.UI_SIGN_PANEL, Game.Top);
        Game.Run("click signPanel/Bg/closeButton", "click shopButton");
        Click(Item(4, "SkinShop"));
        Assert.Equal(UIType.UI_ACHIEVEMENT, Game.Top);
    }

    [Fact]
    public void WheelSpinsForCashPaysThePrizeUnderThePointer()
    {
        Game.LaunchAtMenu();
        UserDataManager.Instance.Dollar = 50;
        Game.Run("click rotaryButton", "click DollarButton");
        // With only 50 dollars a paid spin does not start, and the balance stays at 50.
        Assert.Equal(50, UserDataManager.Instance.Dollar);
        UserDataManager.Instance.Dollar = 1000;
        // Close is clicked while the wheel is spinning, yet the wheel panel stays on top.
        Game.Run("click DollarButton", "click CloseButton");
        Assert.Equal(UIType.UI_ROTARY, Game.Top);
        Game.WaitUntil(() => !UIManager.Instance.PeekUi().obj.GetComponent<RotaryPanel>().startRotate);
        Transform wheel = UIManager.Instance.PeekUi().obj.transform.Find("rotary");
        // Finds the wheel item that sits highest once the spin stops. It must sit within 10 units
        // of x 0, under the pointer.
        int top = 1;
        for (int i = 2; i <= 6; i++)
        {
            if (wheel.Find("Item" + i).position.y > wheel.Find("Item" + top).position.y) top = i;
        }
        Assert.True(Mathf.Abs(wheel.Find("Item" + top).position.x) < 10);
        string[] prizes = { "+ 200", "+ 300", "", "+ 400", "+ 500", "+ 100" };
        Assert.Equal(prizes[top - 1], Game.TextOf("towLevelPanel/canvas/rewardNum"));
        int[] dollars = { 0, 300, 0, 0, 500, 100 };
        // 900 is 1000 minus the 100 a spin costs. The dollar gain for the item on top is read from
        // its own table, which does not always match the label.
        Assert.Equal(900 + dollars[top - 1], UserDataManager.Instance.Dollar);
        Assert.Equal(1, AchievementManager.Instance.TotalRotaryTime);
        Game.Run("click CloseButton");
        Assert.Equal(UIType.UI_MAIN, Game.Top);
    }

    [Fact]
    public void WheelGivesFreeSpinsByVideoAndShowsTheInterstitialTip()
    {
        Game.LaunchAtMenu();
        Game.Run("click rotaryButton");
        RotaryPanel wheel = UIManager.Instance.PeekUi().obj.GetComponent<RotaryPanel>();
        // With four rolls since the last interstitial, this video spin brings up the interstitial
        // tip.
        wheel.RollTimesAfterLastInsert = 4;
        Game.Run("click AdButton", "wait 0.1");
        Assert.True(wheel.startRotate);
        Assert.Equal("4/5 Days", Game.TextOf("AdButton/times"));
        Game.WaitUntil(() => Game.Top == UIType.UI_INSERT_AD_TIP);
        // The interstitial prints within 2.1 seconds of the tip. A second later the wheel is back
        // on top.
        Assert.Contains("ad: interstitial", Game.Run("wait 2.1"));
        Game.Run("wait 1");
        Assert.Equal(UIType.UI_ROTARY, Game.Top);
        // At 5 video spins today, the ad button plays no video.
        wheel.CurDayAdRotaryTime = 5;
        Assert.DoesNotContain("ad:", Game.Run("click AdButton"));
    }

    [Fact]
    public void GiftPackagePaysOnceThenLocksForTwoHours()
    {
        Game.LaunchAtMenu();
        // Set after launch so the timer text is read under en-US.
        CultureInfo.CurrentCulture = new CultureInfo("en-US");
        string output = Game.Run("click giftPackageButton", "click adButton", "wait 0.1");
        Assert.Contains("GetVirtualMonney(100, ", output);
        Assert.Equal(100, UserDataManager.Instance.Dollar);
        // A claim pays 100 dollars and starts a lock just under two hours long. Both the panel's
        // timer and the menu button show it, and a second click plays no video.
        Assert.StartsWith("01:59:", Game.TextOf("adButton/timingText"));
        Assert.StartsWith("01:59:", Game.TextOf("giftPackageButton/Text"));
        Assert.Contains("Image still", Game.Run("show giftPackageButton/Image"));
        Assert.DoesNotContain("ad:", Game.Run("click adButton"));
        // The lock holds after the device's region changed.
        Game.Launch(keepPrefs: true, culture: "de-DE");
        Game.Run("click giftPackageButton");
        Assert.StartsWith("01:59:", Game.TextOf("adButton/timingText"));
    }

    [Fact]
    public void AchievementsListInOrderClaimOnceAndGoToTheWheel()
    {
        Game.LaunchAtMenu();
        // Set high so the cash achievement is ready to claim. The first row still reads 0/3 for
        // winning three levels.
        AchievementManager.Instance.TotalGetCashNum = 1000;
        Game.Run("click achieveButton");
        Assert.Equal("Win 3 levels", Game.TextOf("AchieveUiItem/achieveDesc"));
        Assert.Equal("Mystery reward", Item(6).transform.Find("rewardNum").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal("0/3", Game.TextOf("AchieveUiItem/progressText"));
        // Claiming row 2 unlocks skin 5, shows it, and swaps its button for the claimed mark.
        Click(Item(2), "getButton");
        Assert.True(((SkinDataObject)ScriptObjectManager.Instance.GetScriptObjectByName("SkinDataObject")).IsSkinUnlocked(5));
        Assert.True(Game.Shown("towLevelPanel/Allcontain/canvas/skinImage"));
        Assert.True(Item(2).transform.Find("haveReceive").gameObject.activeSelf);
        Assert.False(Item(2).transform.Find("getButton").gameObject.activeSelf);
        // Row 1 sends the player to the wheel instead. Closing the wheel returns to achievements,
        // with row 2 still claimed.
        Click(Item(1), "getButton");
        Assert.Equal(UIType.UI_ROTARY, Game.Top);
        Game.Run("click CloseButton");
        Assert.Equal(UIType.UI_ACHIEVEMENT, Game.Top);
        Assert.False(Item(2).transform.Find("getButton").gameObject.activeSelf);
    }

    [Fact]
    public void CashCardsNeedTheFullPriceAndSendTheEmail()
    {
        Game.LaunchAtMenu();
        Game.Run("click cashCardButton");
        Assert.Equal("Google Play", Game.TextOf("CashCardUiItem/typeText"));
        // Row 0 and row 2 show their store type text; row 1 does not.
        Assert.False(Item(1).transform.Find("typeText").gameObject.activeSelf);
        Assert.True(Item(2).transform.Find("typeText").gameObject.activeSelf);
        Game.Run("click CashCardUiItem 2");
        // Card 2 costs 12,000. With 0 cash the panel shows the not-enough mark and hides the enter
        // button.
        Assert.Equal("Price: 12,000 cash", Game.TextOf("cardImage/price"));
        Assert.True(Game.Shown("cardImage/notEnough"));
        Assert.False(Game.Shown("enterButton"));
        UserDataManager.Instance.Dollar = 20000;
        // After the send, 20000 - 12000 leaves 8000 dollars. The tracked event carries the card
        // name and the typed email, and the panel's cash label reads 8000 with no separator.
        string output = Game.Run("click changeDesImage", "click CashCardUiItem 2", "click enterButton", "type InputField ann@example.org", "click sendButton");
        Assert.Contains("TkEvent(TK_EXCHANGE_CASH_CARD, Google Play10$ Email:ann@example.org)", output);
        Assert.Equal(8000, UserDataManager.Instance.Dollar);
        Assert.Equal("8000", Game.TextOf("CashCardPanel/Cash/Text"));
    }

    [Fact]
    public void RankListPutsThePlayerWhereTheDollarsReach()
    {
        Game.LaunchAtMenu();
        // With 6000 dollars the player's row is the seventh of ten, at rank 7, ahead of the next
        // listed player.
        UserDataManager.Instance.Dollar = 6000;
        Game.Run("click rankButton");
        Transform rows = Item(0).transform.parent;
        Assert.Equal(10, rows.childCount);
        Assert.Equal("Ann", rows.GetChild(6).Find("IDText").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal("7", rows.GetChild(6).Find("normalRnakNum/rankNum").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal("Minh", rows.GetChild(7).Find("IDText").GetComponent<UnityEngine.UI.Text>().text);
        // The third row shows the rank-3 badge.
        Assert.True(rows.GetChild(2).Find("rankNum3").gameObject.activeSelf);
    }

    [Fact]
    public void AtmOpensTheMoneyExchangePanel()
    {
        Game.LaunchAtMenu();
        Game.Run("click atmButton");
        Assert.Equal(UIType.UI_ATM, Game.Top);
        Assert.True(Game.Shown("Canvas/MoneyExchangePanel"));
    }

    [Fact]
    public void NoVideoReadyOpensTheTipThatClosesItself()
    {
        Game.LaunchAtMenu();
        // Cleared after init, so the rewarded video reports not ready.
        PolyBaseApi.rewardVideoReady = false;
        Game.Run("click giftPackageButton", "click adButton");
        Assert.Equal(UIType.UI_NO_AD_TIP, Game.Top);
        // The tip closes itself after about two seconds and leaves the gift panel on top, with no
        // dollars paid.
        Game.Run("wait 2.1");
        Assert.Equal(UIType.UI_GIFT_PACKAGE, Game.Top);
        Assert.Equal(0, UserDataManager.Instance.Dollar);
    }
}
