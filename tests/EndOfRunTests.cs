/*
 * Drives whole runs through the program's text commands and checks what follows a death: the
 * continue panel, its three ways to revive, the finish screen, pausing, retrying and the saved
 * best distance. Each test hands itself to a fresh start of the app. It then sets coins and saved
 * values before the run, so prices, buttons and counters can be checked against known numbers. The
 * Die helper pairs each death with one frame and an assert that the run has failed, so the checks
 * after it start from the panel being up.
 */
using UnityEngine;
using Xunit;
using static Play;

public class EndOfRunTests
{
    /// <summary>
    /// Looked up anew on each read, so it follows the player object after a scene reload.
    /// </summary>
    static playerMovement P { get { return Script<playerMovement>(); } }
    static bool Failed { get { return Script<gameLogic>().failed; } }

    /// <summary>
    /// Writes coins, idols, best distance and the slot 1 mission before playButton loads the level.
    /// Touching floor and piece0 puts the player on the first platform so the run is under way.
    /// </summary>
    static void Play1(int coins, int idols, int best = 0, int mission = 1)
    {
        ToMain();
        Coins = coins;
        PlayerPrefs.SetInt("objnum1", mission);
        PlayerPrefs.SetInt("idol", idols);
        PlayerPrefs.SetInt("bestrun", best);
        Run("call mainMenu playButton");
        Run("frames 10");
        Run("touch player floor");
        Run("touch player piece0");
    }

    /// <summary>
    /// One frame lets the death register; the test stops at once if the run was not marked lost.
    /// </summary>
    static void Die(string how)
    {
        Run(how);
        Run("frames 1");
        Assert.True(Failed);
    }

    [Fact]
    public void DeathsOfferTheContinuePanelAndItsWindowsReviveOrFinish()
    {
        if (Fresh()) return;
        // 6000 coins and 2 idols pay for one coin revive and one idol revive below. With mission 6
        // in slot 1, the revive counter read at the end reaches 3.
        Play1(6000, 2, 0, 6);
        Run("move player 31 -4.5");
        Run("frames 2");
        // Kept so the revive can be shown to land the player on a newer, higher platform.
        GameObject last = P.lastPlatform;
        Die("touch player spike1");
        Assert.True(P.continuePanel.activeSelf);
        // First death: a coin revive costs 1,500 and an idol revive 1.
        Assert.Equal("1,500", Text("revivePrice"));
        Assert.Equal("X 1", Text("idolPrice"));
        // The rewarded continue revives without spending, so coins stay at 6000 and the panel
        // closes.
        Run("call gameLogic playRewarded");
        Run("wait 1");
        Assert.False(Failed);
        Assert.False(P.continuePanel.activeSelf);
        Assert.Equal(6000, Coins);
        Assert.NotSame(last, P.lastPlatform);
        Assert.True(P.transform.position.y > last.transform.position.y);
        Assert.True(Find("shark").transform.position.x > 0);
        Run("wait 1");
        // About two seconds after the revive a spike does not end the run; 2.5 seconds later a
        // death counts again.
        Run("touch player spike1");
        Assert.False(Failed);
        Run("wait 2.5");
        Die("touch player dead");
        // Second death: the coin price has doubled to 3,000. Window 2 pays in idols, and the
        // doubled idol price of 2 leaves 0.
        Assert.Equal("3,000", Text("revivePrice"));
        Run("call continuePanel CloseWindow 2");
        Run("wait 4");
        Assert.Equal(0, PlayerPrefs.GetInt("idol"));
        Die("move player 20 -10");
        // Third death: window 1 pays the 6,000 in coins, leaving exactly 0.
        Assert.Equal("6,000", Text("revivePrice"));
        Run("call continuePanel CloseWindow 1");
        Run("wait 4");
        Assert.Equal(0, Coins);
        Die("move player 30 -10");
        // With no coins and no idols both pay buttons are disabled, so tapping one leaves the
        // panel open.
        Assert.False(P.payupbutton.interactable);
        Assert.False(P.idolbutton.interactable);
        Run("tap payupbutton");
        Run("frames 5");
        Assert.True(P.continuePanel.activeSelf);
        // Three revives were counted: rewarded, idols and coins. Window 0 then declines and leads
        // to the finish screen.
        Assert.Equal(3, PlayerPrefs.GetInt("objrevivercount"));
        Run("call continuePanel CloseWindow 0");
        Run("wait 1.5");
        Assert.True(Find("finishCan").activeSelf);
        NoErrors();
    }

    [Fact]
    public void FinishShowsTheRunAndPauseRetryAndHomeWork()
    {
        if (Fresh()) return;
        Play1(0, 0);
        Run("move player 40 -4.5");
        Run("frames 2");
        // The pause button method, the Escape key and the app-pause command each must stop time
        // and show the pause canvas. Resume must restore both.
        foreach (string pause in new[] { "call gameLogic PauseButton", "key Escape", "pause" })
        {
            Run(pause);
            Assert.Equal(0, Time.timeScale);
            Assert.True(Find("pauseCan").activeSelf);
            Run("call gameLogic resumeButton");
            Assert.Equal(1, Time.timeScale);
            Assert.True(Find("gameCan").activeSelf);
        }
        Die("touch player spike1");
        Run("call continuePanel CloseWindow 0");
        Run("frames 40");
        // The finish canvas is not yet found 40 frames after declining, but its texts are there
        // within a second more.
        Assert.Null(Find("finishCan"));
        Run("wait 1");
        Assert.Equal("40m", Text("distance"));
        Assert.Equal("40m", Text("bestDistance"));
        // The previous best was 0, so 40m is a new best: it is saved, shown in both fields, and
        // the new-best background sprite is used.
        Assert.Equal(40, PlayerPrefs.GetInt("bestrun"));
        gameLogic logic = Script<gameLogic>();
        Assert.Same(logic.newBestBack, logic.greatJobBack.sprite);
        Run("move player 40 -13");
        Run("wait 7");
        Assert.True(Find("shark").transform.position.y < -50);
        // Retry shows the loading canvas after one frame and reloads level1 with a game logic that
        // has not failed. Home reaches main within a frame.
        Run("call gameLogic RetryButton");
        Run("frames 1");
        Assert.True(Find("loadingCan").activeSelf);
        Run("frames 10");
        Assert.Equal("level1", Application.loadedLevelName);
        Assert.False(Failed);
        Run("call gameLogic HomeButton");
        Run("frames 1");
        Assert.Equal("main", Application.loadedLevelName);
        NoErrors();
    }

    [Fact]
    public void PricesDoubleUpToTheCapAndTheRewardedContinueComesOnlyFirst()
    {
        if (Fresh()) return;
        Play1(0, 1000);
        // The coin price starts at 1,500 and doubles each death up to a cap of 15,000. The idol
        // price doubles from 1 up to 100. All nine deaths revive with idols.
        string[] coins = { "1,500", "3,000", "6,000", "12,000", "15,000", "15,000", "15,000", "15,000", "15,000" };
        int[] idols = { 1, 2, 4, 8, 16, 32, 64, 100, 100 };
        for (int i = 0; i < coins.Length; i++)
        {
            Die("move player 20 -10");
            Assert.Equal(coins[i], Text("revivePrice"));
            Assert.Equal("X " + idols[i], Text("idolPrice"));
            // The rewarded continue is offered only on the first death; without it the idol button
            // shifts to x -80.
            Assert.Equal(i == 0, P.continueRewardedButton.activeSelf);
            Assert.Equal(i == 0 ? 0 : -80, P.idol.localPosition.x);
            Run("call continuePanel CloseWindow 2");
            Run("wait 4");
        }
        // The nine idol revives cost 1+2+4+8+16+32+64+100+100 = 327 idols, and the revive counter
        // stays 0 with mission 1 in slot 1.
        Assert.Equal(1000 - 327, PlayerPrefs.GetInt("idol"));
        Assert.Equal(0, PlayerPrefs.GetInt("objrevivercount"));
        NoErrors();
    }

    [Fact]
    public void NoRewardedContinueWithoutAnAdReady()
    {
        if (Fresh()) return;
        Play1(0, 0);
        // With no advertiser holding a rewarded video, even the first death opens the panel
        // without the rewarded button.
        AdsManager.remainingRewardedVideoAdvertisers.Clear();
        Die("touch player spike1");
        Assert.False(P.continueRewardedButton.activeSelf);
        Assert.Equal(-80, P.idol.localPosition.x);
        NoErrors();
    }

    [Fact]
    public void CoinsEarnedLeaveOutWhatARevivePaid()
    {
        if (Fresh()) return;
        Play1(2000, 0);
        // The fish adds 1 coin: 2000 + 1 - 1,500 for the coin revive = 501. The finish screen
        // later reports only the 1 coin from the fish, leaving out the 1,500 spent.
        Run("touch player fish");
        Die("touch player spike1");
        Run("call continuePanel CloseWindow 1");
        Run("wait 4");
        Assert.Equal(501, Coins);
        Die("touch player spike1");
        Run("call continuePanel CloseWindow 0");
        Run("wait 1.5");
        Assert.Equal("1", Text("coinsEarned"));
        NoErrors();
    }

    [Fact]
    public void BestDistanceIsKeptUnlessBeaten()
    {
        if (Fresh()) return;
        // The saved best is 50. Runs of 30m and of exactly 50m must neither replace it nor show
        // the new-best sprite, so a tie does not count as beaten.
        Play1(0, 0, 50);
        foreach (string x in new[] { "30", "50" })
        {
            Die("move player " + x + " -10");
            Run("call continuePanel CloseWindow 0");
            Run("wait 1.5");
            Assert.Equal(x + "m", Text("distance"));
            Assert.Equal("50m", Text("bestDistance"));
            Assert.Null(Script<gameLogic>().greatJobBack.sprite);
            // Retry reloads level1, and 12 frames let it settle before the next death.
            Run("call gameLogic RetryButton");
            Run("frames 12");
        }
        Assert.Equal(50, PlayerPrefs.GetInt("bestrun"));
        NoErrors();
    }

    [Fact]
    public void PauseIsIgnoredOnTheContinuePanelAndTheFinishScreen()
    {
        if (Fresh()) return;
        Play1(0, 0);
        Die("touch player spike1");
        // The first pass is on the continue panel, the second on the finish screen it leads to. In
        // both, Escape, pause and resume leave time at 1 and open no pause canvas.
        for (int i = 0; i < 2; i++)
        {
            Run("key Escape");
            Run("pause");
            Run("resume");
            Assert.Equal(1, Time.timeScale);
            Assert.Null(Find("pauseCan"));
            Run("call continuePanel CloseWindow 0");
            Run("wait 1.5");
        }
        Assert.True(Find("finishCan").activeSelf);
        NoErrors();
    }

    [Fact]
    public void AReviveAfterDyingInFlightStillGivesThreeUndeadSeconds()
    {
        if (Fresh()) return;
        Play1(1500, 0);
        // The player dies while flying high. After a coin revive costing exactly the 1,500 held
        // and 2 seconds, a fall to y -10, which kills in other tests, does not end the run.
        Run("call playerMovement Activatepilot");
        Run("move player 20 10");
        Die("touch player spike1");
        Run("call continuePanel CloseWindow 1");
        Run("wait 2");
        Run("move player 30 -10");
        Run("frames 1");
        Assert.False(Failed);
        NoErrors();
    }
}
