/*
 * Exercises startup, name entry, daily check-in, settings and rating end to end through the Game
 * harness. Each test launches the game, drives it with text commands passed to Game.Run ("click",
 * "type", "send", "wait", "show") and then checks visible objects, texts, the top UI and captured
 * output. Launching with keepPrefs: true keeps PlayerPrefs from the previous launch, which is how
 * the tests check what survives a restart; culture sets the device's region.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartBuildsTheSceneShowsTheBannerAndOpensTheMenu()
    {
        Game.Launch();
        Assert.Contains("ad: banner", Game.Out.ToString());
        Assert.True(Game.Shown("Canvas/MainUi/AllContain/Buttons/playButton"));
        Assert.Equal(3, LevelManager.Instance.levelNum);
        Assert.NotEqual(string.Empty, PlayerPrefs.GetString("FIRST_DAY_LOGIN_TIME", string.Empty));
        // Sending Call_string GetName to GameManager is expected to go through the Java bridge on
        // the current activity, as the captured output shows.
        Assert.Contains("java: com.unity3d.player.UnityPlayer.currentActivity GetName()", Game.Run("send GameManager Call_string GetName"));
    }

    [Fact]
    public void NameEntryNeedsANameAndIsAskedOnlyOnce()
    {
        Game.Launch();
        Assert.True(Game.Shown("inputNameImage"));
        Assert.False(Game.Shown("logo/Particle System"));
        // Pressing ok with nothing typed must leave the name prompt open.
        Game.Run("click signPanel/Bg/closeButton", "click okButton");
        Assert.True(Game.Shown("inputNameImage"));
        string output = Game.Run("type InputField Ann", "click okButton");
        Assert.Contains("SetTkUserName(Ann)", output);
        Assert.False(Game.Shown("inputNameImage"));
        Assert.True(Game.Shown("logo/Particle System"));
        Assert.Equal("ID:Ann", Game.TextOf("AllContain/Name"));
        // After a restart that keeps prefs, the prompt stays hidden and the saved name is shown
        // again with its "ID:" prefix.
        Game.Launch(keepPrefs: true);
        Assert.False(Game.Shown("inputNameImage"));
        Assert.Equal("ID:Ann", Game.TextOf("AllContain/Name"));
    }

    [Fact]
    public void CheckInPaysDayOneOnceAndKeepsLaterDaysLocked()
    {
        // The en-US culture fixes the format used when the first login time is saved, so the later
        // en-GB launch reads it under a different region.
        Game.Launch(culture: "en-US");
        Assert.Equal(UIType.UI_SIGN_PANEL, Game.Top);
        Assert.Equal("1 Day", Game.TextOf("rewardItem1/Text"));
        Assert.False(Game.Shown("rewardItem2/getButton"));
        Game.Run("click rewardItem1/getButton");
        // Day one pays 100 ExchangeNote; reopening the panel through signButton must not pay it
        // again, which the next assert checks.
        Assert.Equal(100, UserDataManager.Instance.ExchangeNote);
        Game.Run("click signPanel/Bg/closeButton", "click signButton");
        Assert.Equal(100, UserDataManager.Instance.ExchangeNote);
        Assert.True(Game.Shown("rewardItem1/haveAcceptIcon"));
        Assert.False(Game.Shown("rewardItem1/getButton"));
        // Once a launch: back at the menu the panel does not open again.
        Game.Run("click signPanel/Bg/closeButton", "type InputField Ann", "click okButton", "click playButton", "send LevelManager FailedThisLevel", "wait 2.1", "click GameOverPanel/homeButton");
        Assert.Equal(UIType.UI_MAIN, Game.Top);
        // The device's region changed since the first day was saved.
        Game.Launch(keepPrefs: true, culture: "en-GB");
        Assert.Equal(UIType.UI_SIGN_PANEL, Game.Top);
        Assert.True(Game.Shown("rewardItem1/haveAcceptIcon"));
        Assert.False(Game.Shown("rewardItem2/getButton"));
        // Moving the first login nine days back, written in the invariant culture, makes the next
        // launch open the main menu instead of the panel.
        PlayerPrefs.SetString("FIRST_DAY_LOGIN_TIME", DateTime.Now.AddDays(-9).ToString(CultureInfo.InvariantCulture));
        Game.Launch(keepPrefs: true);
        Assert.Equal(UIType.UI_MAIN, Game.Top);
    }

    [Fact]
    public void CheckInPaysEachRewardByItsType()
    {
        Game.Launch();
        // Setting FIRST_DAY_TIME six days back before reopening the panel is what lets rewards 2
        // to 5 be claimed in this test.
        PlayerPrefs.SetString("FIRST_DAY_TIME", DateTime.Now.AddDays(-6).ToString());
        Game.Run("click signPanel/Bg/closeButton", "click signButton");
        string output = Game.Run("click rewardItem2/getButton", "click rewardItem3/getButton", "click rewardItem4/getButton", "click rewardItem5/getButton");
        // Each reward pays by its own type: Dollar, a virtual money call of 50, skin 4 and trail
        // 3.
        Assert.Equal(80, UserDataManager.Instance.Dollar);
        Assert.Contains("GetVirtualMonney(50, ", output);
        Assert.True(Game.Shown("rewardItem3/haveAcceptIcon"));
        var skins = (SkinDataObject)ScriptObjectManager.Instance.GetScriptObjectByName("SkinDataObject");
        var trails = (TrailDataObject)ScriptObjectManager.Instance.GetScriptObjectByName("TrailDataObject");
        Assert.True(skins.IsSkinUnlocked(4));
        Assert.True(trails.IsTrailUnlocked(3));
        // "show" output has the form "name = value"; splitting on '=' and trimming leaves the
        // icon's sprite name.
        Assert.Equal("skin4", Game.Run("show rewardItem4/skinIcon").Split('=')[1].Trim());
    }

    [Fact]
    public void SettingsMuteSoundStopVibrationAndChangeLanguage()
    {
        Game.LaunchAtMenu();
        Game.Run("click settingButton");
        Assert.Contains("ENGLISH sprite=yellowButton", Game.Run("show languageButtons"));
        Game.Run("click openVoice");
        Assert.Contains("Main Camera muted", Game.Run("show Main Camera"));
        Assert.DoesNotContain("sound:", Game.Run("click openVibrate"));
        // Game.During runs the action and returns what it printed, so a missing "vibrate" means
        // vibration is off.
        Assert.DoesNotContain("vibrate", Game.During(Util.ShakeMobile));
        Game.Run("click closeVoice", "click closeVibrate");
        Assert.Contains("Main Camera unmuted", Game.Run("show Main Camera"));
        Assert.Contains("vibrate", Game.During(Util.ShakeMobile));
        // Switching to French changes the panel and play button texts; the chosen language's
        // button turns yellow and the others green.
        Game.Run("click FRENCH");
        Assert.Equal("Paramètres", Game.TextOf("SettingPanel/title"));
        Assert.Equal("Jouer", Game.TextOf("playButton/playText"));
        string buttons = Game.Run("show languageButtons");
        Assert.Contains("FRENCH sprite=yellowButton", buttons);
        Assert.Contains("ENGLISH sprite=greenButton", buttons);
    }

    [Fact]
    public void RateButtonOpensTheStorePage()
    {
        Game.LaunchAtMenu();
        // The rate button must open the app's store page by URL.
        Assert.Contains("url: https://play.google.com/store/apps/details?id=", Game.Run("click evaluateButton"));
    }
}
