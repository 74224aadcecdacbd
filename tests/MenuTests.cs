/*
 * Tests the main menu: the daily bonus and its reminder notification, the sound toggles, the saved
 * mission lists and the Escape key. State is read through PlayerPrefs, scene objects and the
 * engine's log lines. Two tests end with Play.Again, which runs a second method as another start
 * of the app that keeps the data folder. That way, what pause or quit wrote is read back by a new
 * start.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class MenuTests
{
    /// <summary>
    /// Counts the log lines that hold part, so a repeated message can be told from a single one,
    /// which Logged cannot do.
    /// </summary>
    static int Count(string part) { return EngineHost.Lines.Count(l => l.Contains(part)); }
    static bool Shown(GameObject toggle) { return toggle.activeSelf; }
    /// <summary>
    /// Volume of the menu music source on the main camera.
    /// </summary>
    static float MusicVolume { get { return Find("Main Camera").GetComponent<AudioSource>().volume; } }

    [Fact]
    public void DailyBonusPaysOnceAndTheReminderFollowsIt()
    {
        if (Fresh()) return;
        ToMain();
        // A fresh data folder has no bonus time saved, so the bonus is ready.
        Assert.Equal("COLLECT", Text("bonusTimer"));
        Run("call mainMenu Bonus");
        Run("frames 1");
        Assert.Equal(1000, Coins);
        Assert.Equal("1000", Text("RewardAmountText"));
        // bonustime holds DateTime.ToBinary as a string. Converting it back and subtracting now
        // must give just under 24 hours.
        double ahead = (DateTime.FromBinary(long.Parse(PlayerPrefs.GetString("bonustime", "0"))) - DateTime.Now).TotalHours;
        Assert.InRange(ahead, 23.99, 24);
        Assert.StartsWith("23:59:", Text("bonusTimer"));
        // A second claim within those 24 hours pays nothing.
        Run("call mainMenu Bonus");
        Assert.Equal(1000, Coins);
        // Pausing logs a scheduled reminder, resuming cancels it, and quitting schedules it again.
        // The log is cleared in between so the quit message cannot be mistaken for the pause one.
        Run("pause");
        Assert.True(Logged("Notification: reminder 1 in 8639"));
        EngineHost.Lines.Clear();
        Run("resume");
        Assert.True(Logged("cancel reminder 1"));
        Run("quit");
        Assert.True(Logged("Notification: reminder 1 in 8639"));
        NoErrors();
    }

    [Fact]
    public void BonusTimeIsReadAtStartAndOnResume()
    {
        if (Fresh()) return;
        // Saved one hour ahead before the menu starts, so the timer shows 0:59 and the bonus pays
        // nothing.
        PlayerPrefs.SetString("bonustime", DateTime.Now.AddHours(1).ToBinary().ToString());
        ToMain();
        Assert.StartsWith("0:59:", Text("bonusTimer"));
        Run("call mainMenu Bonus");
        Assert.Equal(0, Coins);
        // The GameObject converts to false when it is not found.
        Assert.False(Find("RewardPanel"));
        // Moved into the past while the menu runs; the pause and resume make the menu read it
        // again, giving COLLECT.
        PlayerPrefs.SetString("bonustime", DateTime.Now.AddHours(-1).ToBinary().ToString());
        Run("pause");
        Run("resume");
        Run("frames 1");
        Assert.Equal("COLLECT", Text("bonusTimer"));
        EngineHost.Lines.Clear();
        Run("pause");
        Run("quit");
        // With the bonus ready, pause and quit schedule no reminder.
        Assert.False(Logged("Notification: reminder 1 in"));
        Run("call mainMenu Bonus");
        Assert.Equal(1000, Coins);
        NoErrors();
    }

    [Fact]
    public void SoundSettingsAreSavedAndSetTheMenuMusic()
    {
        if (Fresh()) return;
        ToMain();
        mainMenu menu = Script<mainMenu>();
        // With default volumes the off buttons show. Tapping them saves 0 for both and mutes the
        // menu music.
        Run("tap settingsButton");
        Assert.True(Shown(menu.effectsoff) && Shown(menu.musicoff));
        Assert.False(Shown(menu.effectson) || Shown(menu.musicon));
        Run("tap effectsoff");
        Run("tap musicoff");
        // Each GetFloat default is the opposite of the expected value, so the assert passes only
        // if a value was saved.
        Assert.Equal(0f, PlayerPrefs.GetFloat("audiovul", 1));
        Assert.Equal(0f, PlayerPrefs.GetFloat("musicvul", 1));
        Assert.Equal(0f, MusicVolume);
        Assert.True(Shown(menu.effectson) && Shown(menu.musicon));
        Assert.False(Shown(menu.effectsoff) || Shown(menu.musicoff));
        Run("call mainMenu EffectsOn");
        Run("call mainMenu MusicOn");
        // On saves effects at 1 and music at 0.8, and the menu music takes 0.8 at once.
        Assert.Equal(1f, PlayerPrefs.GetFloat("audiovul", 0));
        Assert.Equal(0.8f, PlayerPrefs.GetFloat("musicvul", 0));
        Assert.Equal(0.8f, MusicVolume);
        Assert.True(Shown(menu.effectsoff) && Shown(menu.musicoff));
        NoErrors();
    }

    [Fact]
    public void TogglesShownFollowTheSavedVolumes()
    {
        if (Fresh()) return;
        // Saved before the start so the menu applies them as it loads.
        PlayerPrefs.SetFloat("audiovul", 0);
        PlayerPrefs.SetFloat("musicvul", 0);
        ToMain();
        Assert.Equal(0f, MusicVolume);
        mainMenu menu = Script<mainMenu>();
        Run("call mainMenu openMusicPanel");
        Assert.True(Shown(menu.effectson) && Shown(menu.musicon));
        Assert.False(Shown(menu.effectsoff) || Shown(menu.musicoff));
        // With nonzero volumes, here 0.5 and 0.3, the reloaded main scene shows the off buttons
        // and the music takes 0.3.
        PlayerPrefs.SetFloat("audiovul", 0.5f);
        PlayerPrefs.SetFloat("musicvul", 0.3f);
        Run("load main");
        Run("frames 1");
        Assert.Equal(0.3f, MusicVolume);
        menu = Script<mainMenu>();
        Run("call mainMenu openMusicPanel");
        Assert.True(Shown(menu.effectsoff) && Shown(menu.musicoff));
        Assert.False(Shown(menu.effectson) || Shown(menu.musicon));
        NoErrors();
    }

    [Fact]
    public void MissionListsAreSavedOnPauseAndReadAtTheNextStart()
    {
        if (Fresh()) return;
        ToMain();
        // Enough coins that each of the five skips of slot 1 is paid.
        Coins = 100000;
        Run("call mainMenu Objectives");
        Run("frames 2");
        for (int i = 0; i < 5; i++) Run("call objectiveMainScript skipButton 1");
        // Pause writes conflictObjectives, whose XML lists mission 8.
        Run("pause");
        Assert.Contains("<int>8</int>", File.ReadAllText(Application.persistentDataPath + "/conflictObjectives"));
        NoErrors();
        Play.Again(typeof(MenuTests), nameof(NextStartPicksTheDeferredMission));
    }

    void NextStartPicksTheDeferredMission()
    {
        ToMain();
        // The missions finished by the skips are read back at this start.
        Assert.Equal(new[] { 1, 4, 5, 6, 7 }, objectiveLogic.doneObjs);
        Run("call mainMenu Objectives");
        Run("frames 2");
        // Slot 2 takes mission 8, the one listed in the saved file.
        Run("call objectiveMainScript skipButton 2");
        Assert.Equal(8, PlayerPrefs.GetInt("objnum2", 0));
        NoErrors();
    }

    [Fact]
    public void MissionListsAreSavedOnQuitAndReadOnResume()
    {
        if (Fresh()) return;
        ToMain();
        objectiveLogic.doneObjs.Add(3);
        objectiveLogic.notSelectedBecauseOfMultipleKinds.Add(9);
        // Pause saves both lists. Replacing them with empty ones and then resuming shows they are
        // read back from what was saved.
        Run("pause");
        objectiveLogic.doneObjs = new System.Collections.Generic.List<int>();
        objectiveLogic.notSelectedBecauseOfMultipleKinds = new System.Collections.Generic.List<int>();
        Run("resume");
        Assert.Equal(new[] { 3 }, objectiveLogic.doneObjs);
        Assert.Equal(new[] { 9 }, objectiveLogic.notSelectedBecauseOfMultipleKinds);
        objectiveLogic.doneObjs.Add(5);
        // Quit saves again, now with 5 added to the done list.
        Run("quit");
        NoErrors();
        Play.Again(typeof(MenuTests), nameof(NextStartReadsTheQuitCopy));
    }

    void NextStartReadsTheQuitCopy()
    {
        // conflictObjectives is made unreadable before the start. The done list still comes back
        // as 3 and 5, and the deferred list starts empty.
        File.WriteAllText(Application.persistentDataPath + "/conflictObjectives", "not xml");
        ToMain();
        Assert.Equal(new[] { 3, 5 }, objectiveLogic.doneObjs);
        Assert.Empty(objectiveLogic.notSelectedBecauseOfMultipleKinds);
        NoErrors();
    }

    [Fact]
    public void EscapeShowsTheExitDialogOnlyWithNoWindowOpen()
    {
        if (Fresh()) return;
        ToMain();
        // The exit dialog only shows up in the log, so Count tells how many times it appeared.
        Run("key Escape");
        Assert.Equal(1, Count("exit dialog shown"));
        // While the store, the objectives window or a store opened by a skip is up, Escape closes
        // that window instead of showing the dialog.
        Run("call mainMenu StoreButton");
        Run("frames 2");
        Run("key Escape");
        Assert.False(Find("storeCan"));
        Run("call mainMenu Objectives");
        Run("frames 2");
        Run("key Escape");
        Assert.False(Find("ObjCan"));
        Run("call mainMenu Objectives");
        Run("frames 2");
        // Skipping slot 1 with no coins opens the store.
        Run("tap skip1");
        Run("frames 5");
        Run("key Escape");
        Assert.False(Find("storeCan"));
        Assert.Equal(1, Count("exit dialog shown"));
        Run("key Escape");
        Assert.Equal(2, Count("exit dialog shown"));
        NoErrors();
    }

    [Fact]
    public void DebugHelpersAddCoinsAndSendTheReminder()
    {
        if (Fresh()) return;
        ToMain();
        Coins = 5;
        Run("call mainMenu moneydebug");
        // moneydebug adds 100000 to the coins held.
        Assert.Equal(100005, Coins);
        Run("call mainMenu notifdebug");
        Assert.True(Logged("Notification: reminder 2 in 0 s"));
        NoErrors();
    }
}
