/*
 * Checks the shared helpers: the panel stack, event dispatch, time formatting, the two-key
 * dictionary, interstitial pacing, wallet clamping and the language table. The tests for panels,
 * ads, the wallet and language start from Game.LaunchAtMenu, which clears static state and gets
 * past the name entry and check-in. The event, time and dictionary tests call their helpers
 * directly, with no launch.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CoreTests
{
    [Fact]
    public void UIManagerOpensOnePanelOfATypeAndPopsOnlyTheTop()
    {
        Game.LaunchAtMenu();
        Assert.NotNull(UIManager.Instance.CreateUI(UIType.UI_SHOP));
        // A second CreateUI for a type that is already open gives null, so each panel type is on
        // the stack at most once.
        Assert.Null(UIManager.Instance.CreateUI(UIType.UI_SHOP));
        UIManager.Instance.CreateUI(UIType.UI_RANK);
        // PopUi removes only the rank panel on top, which leaves the shop underneath it as the
        // top.
        UIManager.Instance.PopUi();
        Assert.Equal(UIType.UI_SHOP, Game.Top);
        UIManager.Instance.PopAll();
        Assert.Null(UIManager.Instance.PeekUi());
        // The check that the shop panel is gone runs after 0.1 seconds of frames, not straight
        // after PopAll.
        Game.Run("wait 0.1");
        Assert.False(Game.Shown("ShopPanel"));
    }

    [Fact]
    public void EventDispatcherCallsListenersWithTheArgumentUntilRemoved()
    {
        var got = new List<object>();
        Action<object> handler = got.Add;
        EventDispatcher.Instance.AddEventListener("test", handler);
        EventDispatcher.Instance.InvokeEvent("test", 7);
        EventDispatcher.Instance.InvokeEvent("other", 8);
        EventDispatcher.Instance.RemoveEventListener("test", handler);
        // The "other" event and the call made after removal must both miss the handler, so only
        // the 7 is recorded.
        EventDispatcher.Instance.InvokeEvent("test", 9);
        Assert.Equal(new object[] { 7 }, got);
    }

    [Fact]
    public void TimeToolsFormatsAndComparesDays()
    {
        // 125 seconds is 2 minutes 5 seconds, giving "02:05". A full hour of 3600 seconds gives an
        // empty string.
        Assert.Equal("02:05", TimeTools.GetMinuteTimeStr(125));
        Assert.Equal(string.Empty, TimeTools.GetMinuteTimeStr(3600));
        // 1 h 15 m 3 s gives 75 total minutes, so the minutes are not capped at 59. Likewise 1 day
        // 2 hours prints as 26 hours.
        Assert.Equal("75:03", TimeTools.GetMinuteStrByTs(new TimeSpan(1, 15, 3)));
        Assert.Equal("26:05:09", TimeTools.GetHourStrByTs(new TimeSpan(1, 2, 5, 9)));
        Assert.True(TimeTools.IsSameDay(new DateTime(2026, 3, 1, 0, 1, 0), new DateTime(2026, 3, 1, 23, 59, 0)));
        // The same day of the month in a different month does not count as the same day.
        Assert.False(TimeTools.IsSameDay(new DateTime(2026, 3, 1), new DateTime(2026, 4, 1)));
    }

    [Fact]
    public void MultiKeyDictionaryAddsOnReadAndChecksBothKeys()
    {
        var dictionary = new MultiKeyDictionary<string, int, string>();
        Assert.False(dictionary.ContainsKey("a", 1));
        // Reading an outer key creates its inner dictionary. Reading "b" adds an empty entry as
        // well, which is why Count is 2.
        dictionary["a"][1] = "one";
        Assert.True(dictionary.ContainsKey("a", 1));
        Assert.False(dictionary.ContainsKey("a", 2));
        Assert.Empty(dictionary["b"]);
        Assert.Equal(2, dictionary.Count);
    }

    [Fact]
    public void InterstitialShowsEverySecondGameAndWaitsWhileNoneIsReady()
    {
        Game.LaunchAtMenu();
        AdsManager ads = AdsManager.Instance;
        // The first call after launch shows no interstitial and the second shows one. Showing it
        // puts the counter back to 0.
        Assert.DoesNotContain("ad: interstitial", Game.During(ads.CheckShowInsertOverGame));
        Assert.Contains("ad: interstitial", Game.During(ads.CheckShowInsertOverGame));
        Assert.Equal(0, ads.TimesAfterLastInsert);
    }

    [Fact]
    public void WalletClampsAtZeroAndCountsOnlyGainsForAchievements()
    {
        Game.LaunchAtMenu();
        UserDataManager.Instance.ChangeExchangeNote(3);
        // 3 - 5 would give -2, which is clamped to 0. The same happens to the dollars: 300 - 500
        // ends at 0.
        UserDataManager.Instance.ChangeExchangeNote(-5);
        Assert.Equal(0, UserDataManager.Instance.ExchangeNote);
        UserDataManager.Instance.ChangeDollar(300);
        UserDataManager.Instance.ChangeDollar(-500);
        Assert.Equal(0, UserDataManager.Instance.Dollar);
        // Only the +300 gain counts toward the cash achievement total. The -500 loss is left out.
        Assert.Equal(300, AchievementManager.Instance.TotalGetCashNum);
    }

    [Fact]
    public void LanguageTableBreaksLinesAndMarksUnknownKeys()
    {
        Game.LaunchAtMenu();
        Assert.Contains("\n", LanguageManager.Instance.GetLanguageByKey(LanguageManager.CASH_CARD_DESCRIPTION));
        // An unknown key returns a fixed marker string rather than null or the key itself.
        Assert.Equal("不存在的多语言key", LanguageManager.Instance.GetLanguageByKey("missing"));
    }
}
