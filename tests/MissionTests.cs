/*
 * Checks the three mission slots held in objnum1 to objnum3: the objectives window with its texts
 * and skip prices, paying missions at the end of a run, and how objectiveLogic.objLevelUp picks a
 * replacement. Pref reads with -1 as default, so a slot never written can be told from an empty
 * slot, which holds 0. Slots and counters such as objmeter are written before the menu or level
 * starts, so that one run completes a chosen mission.
 */
using UnityEngine;
using Xunit;
using static Play;

public class MissionTests
{
    static int Pref(string key) { return PlayerPrefs.GetInt(key, -1); }

    static void Slots(int a, int b, int c)
    {
        PlayerPrefs.SetInt("objnum1", a);
        PlayerPrefs.SetInt("objnum2", b);
        PlayerPrefs.SetInt("objnum3", c);
    }

    [Fact]
    public void ObjectivesWindowShowsPricesSkipsOrSendsToTheStore()
    {
        if (Fresh()) return;
        ToMain();
        // Slot 3 set to 0 is empty, with no text and no skip button.
        PlayerPrefs.SetInt("objnum3", 0);
        Run("call mainMenu Objectives");
        Run("frames 2");
        Assert.Equal("Run 100m in one run", Text("objText1"));
        Assert.Equal("Catch 20 fish in one run", Text("objText2"));
        Assert.Equal("", Text("objText3"));
        Assert.Equal("150", Text("skipPrice1"));
        Assert.Null(Find("skip3"));

        // With no coins, the skip opens the store and leaves the slot unwritten.
        Run("call objectiveMainScript skipButton 1");
        Run("frames 5");
        Assert.Null(Find("ObjCan"));
        Assert.NotNull(Find("storeCan"));
        Assert.Equal(-1, Pref("objnum1"));

        Run("call mainMenu moneydebug");
        // All three counters, set to 7, are reset to 0 by the paid skip below.
        foreach (string key in new[] { "objmeter", "objfishcount", "objrevivercount" }) PlayerPrefs.SetInt(key, 7);
        Run("call mainMenu Objectives");
        Run("frames 2");
        // Skipping slot 2 costs its shown 150; the slot gets mission 3, whose skip costs 300.
        Run("call objectiveMainScript skipButton 2");
        Assert.Equal(100000 - 150, Coins);
        Assert.Equal("Run 500m in total", Text("objText2"));
        Assert.Equal("300", Text("skipPrice2"));
        Assert.Equal(3, Pref("objnum2"));
        Assert.Equal(0, Pref("objmeter") + Pref("objfishcount") + Pref("objrevivercount"));

        // Escape on the objectives window goes back to the main canvas.
        Run("key Escape");
        Run("frames 1");
        Assert.Null(Find("ObjCan"));
        Assert.NotNull(Find("MainCan"));
        NoErrors();
    }

    [Fact]
    public void EndOfRunPaysTheCompletedMissionsAndReplacesThem()
    {
        if (Fresh()) return;
        ToLevel1();
        // 400m already run in total plus a 100m run completes slots 1 and 3, marked v1 and v3, for
        // 50 + 100 coins.
        PlayerPrefs.SetInt("objmeter", 400);
        Run("touch player floor");
        Run("touch player piece0");
        Run("move player 100 -4.5");
        Run("frames 2");
        Run("call playerMovement noThanks");
        Run("wait 1.1");
        // The total progress first shows 400 + 100 = 500/500; later the win screen replaces the
        // texts.
        Assert.Equal("500/500", Text("objProgress3"));
        Run("wait 4");
        Assert.Equal("YOU WIN!", Text("objheader"));
        Assert.Equal(50 + 100, Coins);
        Assert.Equal("50", Text("objProgress1"));
        Assert.Equal("100", Text("objProgress3"));
        Assert.NotNull(Find("v1"));
        Assert.Null(Find("v2"));
        Assert.NotNull(Find("v3"));
        // Completed slots 1 and 3 get missions 4 and 5, slot 2 stays unwritten, and the total
        // counter restarts at 0.
        Assert.Equal(new[] { 4, -1, 5 }, new[] { Pref("objnum1"), Pref("objnum2"), Pref("objnum3") });
        Assert.Equal(0, Pref("objmeter"));
        NoErrors();
    }

    [Fact]
    public void LevelUpDefersTypeClashesTakesDeferredFirstAndEmptiesTheLastSlot()
    {
        if (Fresh()) return;
        // Only the game start is needed, as objLevelUp is called directly.
        Start();
        Run("frames 1");

        // 7 (run in one) clashes with slot 2's mission 1: deferred, 8 taken.
        int[] slots = { 2, 1, 6 };
        // The first argument is the slot number, from 1; that slot's entry in the array is
        // replaced and saved.
        objectiveLogic.objLevelUp(1, slots);
        Assert.Equal(new[] { 8, 1, 6 }, slots);
        Assert.Equal(new[] { 7 }, objectiveLogic.notSelectedBecauseOfMultipleKinds);
        // The replaced mission is recorded as done.
        Assert.True(objectiveLogic.isDoneObj(2));

        // The deferred 7 comes before 9 once slot 2 frees the type.
        objectiveLogic.objLevelUp(2, slots);
        Assert.Equal(new[] { 8, 7, 6 }, slots);
        Assert.Empty(objectiveLogic.notSelectedBecauseOfMultipleKinds);
        Assert.Equal(7, Pref("objnum2"));

        // An empty slot blocks no type; a clash beside it is deferred all the same.
        slots = new[] { 6, 1, 0 };
        objectiveLogic.objLevelUp(1, slots);
        Assert.Equal(8, slots[0]);
        Assert.Equal(new[] { 7 }, objectiveLogic.notSelectedBecauseOfMultipleKinds);

        // Nothing above the last mission and the deferred 7 still clashes: the slot is emptied.
        slots = new[] { 16, 13, 18 };
        objectiveLogic.objLevelUp(1, slots);
        Assert.Equal(new[] { 0, 13, 18 }, slots);
        Assert.Equal(0, Pref("objnum1"));
        // Emptying a slot is logged.
        Assert.True(Logged("no found"));
        NoErrors();
    }

    [Fact]
    public void EachMissionTypesCounterCompletesItAtTheEndOfARun()
    {
        if (Fresh()) return;
        // Fish in total, power-ups in one run, continues.
        Slots(4, 5, 6);
        PlayerPrefs.SetInt("objfishcount", 50);
        PlayerPrefs.SetInt("objrevivercount", 1);
        ToLevel1();
        playerMovement player = Script<playerMovement>();
        player.PowerupCounter = 1;
        Run("call playerMovement noThanks");
        Run("wait 5");
        // Each slot moves on to its next mission and pays 100 + 100 + 150, and every counter is
        // reset.
        Assert.Equal(new[] { 7, 8, 9 }, new[] { Pref("objnum1"), Pref("objnum2"), Pref("objnum3") });
        Assert.Equal(100 + 100 + 150, Coins);
        Assert.Equal(0, Pref("objfishcount") + Pref("objrevivercount") + player.PowerupCounter);

        // Run in one, fish in one, run in total as the clown.
        Run("load level1");
        Run("frames 2");
        player = Script<playerMovement>();
        // 40 fish in this run, 100m saved in total and a 300m run complete the three missions now
        // in the slots.
        player.objFishCountOneGame = 40;
        PlayerPrefs.SetInt("objmeter", 100);
        Run("move player 300 -4.5");
        Run("call playerMovement noThanks");
        Run("wait 5");
        Assert.Equal(new[] { 10, 11, 12 }, new[] { Pref("objnum1"), Pref("objnum2"), Pref("objnum3") });
        // The second run adds 150 + 150 + 200 to the 350 already held.
        Assert.Equal(350 + 150 + 150 + 200, Coins);
        Assert.Equal(0, Pref("objmeter") + player.objFishCountOneGame);
        NoErrors();
    }

    [Fact]
    public void ARunCountsOnceForTwoRunTotalMissions()
    {
        if (Fresh()) return;
        // Replaces the mission table with two run-total missions of 500m and 1000m, placed in
        // slots 1 and 2.
        Serializer.Save("objectives", new OnePF.JSON("{\"types\": {\"RUN_TOTAL\": \"Run [Quantity]m in total[costume]\"}, \"costumes\": {\"ANY\": \"\"}, "
            + "\"objectives\": [{\"type\": \"RUN_TOTAL\", \"costume\": \"ANY\", \"reward\": 100, \"quantity\": 500, \"order\": 1}, "
            + "{\"type\": \"RUN_TOTAL\", \"costume\": \"ANY\", \"reward\": 200, \"quantity\": 1000, \"order\": 2}]}"));
        Slots(1, 2, 0);
        ToLevel1();
        Run("touch player floor");
        Run("touch player piece0");
        Run("move player 40 -4.5");
        Run("frames 2");
        Run("call playerMovement noThanks");
        Run("wait 1.1");
        // A 40m run adds 40 to objmeter once rather than once per mission, and slot 2 shows
        // 40/1000.
        Assert.Equal(40, Pref("objmeter"));
        Assert.Equal("40/1000", Text("objProgress2"));
        NoErrors();
    }
}
