/*
 * Scenario tests for the level flow. Each starts at the menu, most through Play, then drives
 * LevelManager either by console commands (send, click, wait) or by direct calls. The checks cover
 * the loaded level instances, the panel on top of the UI stack, the wallet and the counters.
 * Delayed steps are crossed by waiting game seconds. The win and fail panels are checked as absent
 * before the wait and present after it.
 */
using System;
using UnityEngine;
using Xunit;

public class LevelTests
{
    private static LevelManager Levels { get { return LevelManager.Instance; } }

    /// <summary>
    /// Leaves level 1 (LeveEnviron1) loaded under Levels, with no panel open.
    /// </summary>
    private static void Play()
    {
        Game.LaunchAtMenu();
        Game.Run("click playButton");
    }

    [Fact]
    public void PlayLoadsTheLevelWithABackgroundAndClosesTheMenu()
    {
        Game.LaunchAtMenu();
        // With 4 levels finished in total, the label reads "level 5": the total plus one.
        Levels.TotalFinishLevel = 4;
        Game.Run("click playButton");
        Assert.True(Game.Shown("Levels/LeveEnviron1(Clone)/PlayerBall"));
        Assert.StartsWith("bg", GameObject.Find("Quad").GetComponent<MeshRenderer>().material.mainTexture.name);
        Assert.Equal("level 5", Game.TextOf("Canvas/LevelText"));
        Assert.Null(UIManager.Instance.PeekUi());
        Assert.False(Game.Shown("MainUi"));
    }

    [Fact]
    public void WinAdvancesTheFrontierAndOpensTheWinPanelAfterTwoSeconds()
    {
        Play();
        // Set to 3 so the test can see a win put the fail streak back to 0.
        Levels.ContinueFailTime = 3;
        string output = Game.Run("send LevelManager FinishLevel");
        Assert.Contains("TkEvent(TK_WIN_GAME, )", output);
        Assert.Equal(1, Levels.HaveFinishMostLevel);
        Assert.Equal(0, Levels.ContinueFailTime);
        // The win panel must not appear before the two-second delay has passed.
        Assert.Null(UIManager.Instance.PeekUi());
        Game.Run("wait 2");
        Assert.Equal(UIType.UI_FINISH_LEVEL, Game.Top);
        // A win pays 100 dollars once the panel opens. The finished level's instance is gone by
        // then, and Next loads level 2.
        Assert.Equal(100, UserDataManager.Instance.Dollar);
        Assert.False(Game.Shown("Levels/LeveEnviron1(Clone)"));
        Game.Run("click nextButton");
        Assert.True(Game.Shown("Levels/LeveEnviron2(Clone)"));
        Assert.Null(UIManager.Instance.PeekUi());
    }

    [Fact]
    public void FinishLevelSendsReplaysToTheFrontierAndPicksAnotherLevelOnceAllAreWon()
    {
        Play();
        Levels.HaveFinishMostLevel = 2;
        // With the frontier at 2, finishing level 1 leaves the frontier at 2. The next CreateLevel
        // then loads level 3, not level 2.
        Levels.FinishLevel(false);
        Assert.Equal(2, Levels.HaveFinishMostLevel);
        Game.Run("send LevelManager CreateLevel");
        Assert.True(Game.Shown("Levels/LeveEnviron3(Clone)"));
        // Finishing level 3 sets HaveFinishAllLevel. After that, CreateLevel loads some level
        // other than 3.
        Levels.FinishLevel(false);
        Assert.True(Levels.HaveFinishAllLevel);
        Levels.CreateLevel();
        // A frame must run before the scene is checked for the old level instance.
        Game.Run("wait 0.1");
        Assert.False(Game.Shown("Levels/LeveEnviron3(Clone)"));
        // Two finishes have been counted, level 1 and then level 3.
        Assert.Equal(2, Levels.TotalFinishLevel);
    }

    [Fact]
    public void WinPanelDoublesTheRewardByVideoAndGoesHome()
    {
        Play();
        // The rewarded video pays on the following frame in the ad stub, so a short wait follows
        // the click. The doubled reward takes the dollars from 100 to 200.
        Game.Run("send LevelManager FinishLevel", "wait 2", "click doubleRewardButton", "wait 0.1");
        Assert.Equal(200, UserDataManager.Instance.Dollar);
        Assert.False(Game.Shown("doubleRewardButton"));
        // The "+ 200" label is filled in only after a further 2.5 seconds.
        Game.Run("wait 2.5");
        Assert.Equal("+ 200", Game.TextOf("Contains/getCoinNum"));
        Game.Run("click WinPanel/homeButton");
        Assert.Equal(UIType.UI_MAIN, Game.Top);
    }

    [Fact]
    public void EveryOtherGameShowsAnInterstitialAndTheFifthOpensTheRatingOnce()
    {
        Play();
        // With PlayTimes at 3, the next finish is the fourth game and shows no interstitial. The
        // fifth shows one and puts the rating panel on top.
        Levels.PlayTimes = 3;
        Assert.DoesNotContain("ad: interstitial", Game.Run("send LevelManager FinishLevel", "wait 2"));
        Assert.Equal(UIType.UI_FINISH_LEVEL, Game.Top);
        Assert.Contains("ad: interstitial", Game.Run("click nextButton", "send LevelManager FinishLevel", "wait 2"));
        Assert.Equal(UIType.UI_EVALUATE, Game.Top);
        // Clicking the rating panel's background prints a url line.
        Assert.Contains("url: ", Game.Run("click EvaluatePanel/Bg"));
        // The sixth finish opens the plain win panel, so the rating panel came up only once.
        Game.Run("click nextButton", "send LevelManager FinishLevel", "wait 2");
        Assert.Equal(UIType.UI_FINISH_LEVEL, Game.Top);
    }

    [Fact]
    public void LoseOpensGameOverAndRetryCountsAStartAgain()
    {
        Play();
        Levels.FailedThisLevel();
        Assert.Null(UIManager.Instance.PeekUi());
        // The fail sound is printed during the wait, and the game-over panel opens only after it.
        Assert.Contains("sound: failed", Game.Run("wait 2.1"));
        Assert.Equal(UIType.UI_GAME_OVER, Game.Top);
        // The skip button stays hidden on a first fail.
        Assert.False(Game.Shown("skipButton"));
        Assert.False(Game.Shown("Levels/LeveEnviron1(Clone)"));
        Game.Run("click againButton");
        Assert.True(Game.Shown("Levels/LeveEnviron1(Clone)"));
        // Retrying counts one start-again for achievements. The second fail then brings the streak
        // to the 2 checked at the end.
        Assert.Equal(1, AchievementManager.Instance.StartAgainTime);
        Game.Run("send LevelManager FailedThisLevel", "wait 2.1", "click GameOverPanel/Contains/shopButton");
        Assert.Equal(UIType.UI_SHOP, Game.Top);
        Game.Run("click ShopPanel/closeButton");
        Assert.Contains("url: ", Game.Run("click evaluateButton"));
        Game.Run("click GameOverPanel/homeButton");
        Assert.Equal(UIType.UI_MAIN, Game.Top);
        Assert.Equal(2, Levels.ContinueFailTime);
    }

    [Fact]
    public void FifthFailOnALevelOffersASkipByVideo()
    {
        Play();
        // These values make the next fail the fifth in a row on level 1, which shows the skip
        // button.
        Levels.LastFailLevel = 1;
        Levels.ContinueFailTime = 4;
        Game.Run("send LevelManager FailedThisLevel", "wait 2.1");
        Assert.True(Game.Shown("skipButton"));
        // Skipping by video raises the frontier to 1 and loads level 2 on the next frame.
        Game.Run("click skipButton", "wait 0.1");
        Assert.Null(UIManager.Instance.PeekUi());
        Assert.Equal(1, Levels.HaveFinishMostLevel);
        Assert.True(Game.Shown("Levels/LeveEnviron2(Clone)"));
        // No panel opens after the usual fail delay, so a skip starts no win or fail panel.
        Game.Run("wait 2.1");
        Assert.Null(UIManager.Instance.PeekUi());
    }

    [Fact]
    public void BoardsMoveToTheirTargetsAndStop()
    {
        Play();
        Transform level = GameObject.Find("Levels").transform.GetChild(0);
        Rigidbody ball = level.Find("PlayerBall").GetComponent<Rigidbody>();
        // Starts the three boards by command; the translate board is given PlayerBall as its
        // argument. Before the wait, HaveFinishAll reports False.
        Game.Run("send TranslateBoard SetStartTranslate PlayerBall", "send RotateBoard StartRotate", "send StartBoard SetStart");
        Assert.Equal("= False", Game.Run("send TranslateBoard HaveFinishAll").Trim());
        Game.Run("wait 4");
        // After 4 seconds each board has stopped at its target. The translate board sits at x 3
        // tilted 15°, the rotate board at 330°, and the start board at 20°. The ball falls at -1
        // on y with no sideways speed.
        Assert.Equal(3f, level.Find("TranslateBoard").position.x);
        Assert.Equal(0f, ball.velocity.x);
        Assert.Equal(-1f, ball.velocity.y);
        Assert.Equal(15f, level.Find("TranslateBoard").eulerAngles.z, 3);
        Assert.Equal("= True", Game.Run("send TranslateBoard HaveFinishAll").Trim());
        Assert.Equal(330f, level.Find("RotateBoard").eulerAngles.z, 3);
        Assert.False(level.Find("StartBoard").rotation != Quaternion.Euler(0, 0, 20));
    }
}
