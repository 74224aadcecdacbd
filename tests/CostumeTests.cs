/*
 * Tests the player's costumes and power-ups in level1: how long each lasts, its speed, gravity and
 * collider, its music, the undead time after it, what it survives, and the mission counters it
 * updates. Level reloads level1 with the given saved ints and a fixed random seed, then starts the
 * run on the floor. Costume forces the track's spawner to produce one named power-up at the
 * player, and the player then touches it. The small properties read the player script, its body,
 * the camera's music clip and the sprite's alpha, which stays below 1 during undead time.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;
using Power = playerMovement.powerUps;

public class CostumeTests
{
    static playerMovement P { get { return Script<playerMovement>(); } }
    static Rigidbody2D Body { get { return Find("player").rigidbody2D; } }
    static string Music { get { return Camera.main.GetComponent<AudioSource>().clip.name; } }
    static float Alpha { get { return Find("player").GetComponent<SpriteRenderer>().color.a; } }
    /// <summary>
    /// Counts the live objects with this exact name, for example the "rocket(Clone)" objects
    /// spawned by the robot.
    /// </summary>
    static int Count(string name) { return EngineHost.Objects().Count(o => o.name == name); }

    /// <summary>Scene level1 (again) with these saved values, the run started on the floor.</summary>
    static void Level(params (string key, int value)[] prefs)
    {
        // Goes to the main screen only on the first call, when no playerMovement script exists
        // yet.
        if (!P) ToMain();
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
        // Seeding before the load makes the spawner's random choices repeat, which Costume relies
        // on.
        Random.InitState(1);
        Run("load level1");
        Run("frames 2");
        Run("touch player floor");
        Run("frames 2");
        Run("call playerAnim Run3");
    }

    /// <summary>The track's prefab spawner gives this power-up at the player, who takes it.</summary>
    static void Costume(string name)
    {
        GenerateObsticale track = Script<GenerateObsticale>();
        // Destroys the current clone and spawns a new one at the player until the spawner gives
        // name + "(Clone)". This loop only ends if the spawner eventually yields that prefab.
        do
        {
            Object.Destroy(track.currentPrefabClone);
            track.generatePrefab(Find("player").transform.position);
        } while (track.currentPrefabClone.name != name + "(Clone)");
        Run("touch player " + name + "(Clone)");
        Run("frames 1");
    }

    [Fact]
    public void PowerUpOnTheTrackPutsACostumeOnForTenSeconds()
    {
        if (Fresh()) return;
        Level();
        Run("touch player piece0");
        Run("frames 2");
        Run("move player 310 -4.5");
        // Touching the last platform at x 310 makes the spawner place the next prefab, which this
        // test expects to be a power-up.
        Run("touch player " + P.lastPlatform.name);
        GameObject power = Script<GenerateObsticale>().currentPrefabClone;
        string name = power.name;
        Run("touch player " + name);
        Run("frames 1");
        // Destroyed Unity objects compare as false, so this checks that the player consumed the
        // power-up.
        Assert.False(power);
        Assert.True(P.powerUpActive);
        Assert.Equal(name, P.currentPower + "(Clone)");
        Assert.True(P.bar.activeSelf);
        Assert.Equal("musicPowerup", Music);
        Run("wait 10");
        Assert.Equal(Power.reg, P.currentPower);
        Assert.False(P.bar.activeSelf);
        Assert.Equal("musicRegular", Music);
        NoErrors();
    }

    [Fact]
    public void BoostChooserGivesTheRobotAgainTenSecondsAfterItsThirtyEnd()
    {
        if (Fresh()) return;
        Level(("boostbuy", 1), ("clownunlock", 1), ("robotunlock", 1));
        GameObject panel = Find("chooshBoostPanel");
        Assert.True(Find("clownBtn").GetComponent<Button>().interactable);
        Assert.False(Find("skiBtn").GetComponent<Button>().interactable);
        Assert.NotNull(Find("robotBtn"));
        Assert.Null(Find("robotImg"));
        Run("wait 0.5");
        // The panel has slid into place at y 63 after half a second.
        Assert.Equal(63, panel.GetComponent<RectTransform>().anchoredPosition3D.y);
        // Tapping skiBtn does nothing, because ski is not unlocked and its button is not
        // interactable.
        Run("tap skiBtn");
        Assert.Equal(Power.reg, P.currentPower);
        Run("tap robotBtn");
        Assert.Equal(Power.robot, P.currentPower);
        Assert.Equal(2, Body.gravityScale);
        Assert.Equal(5.013716f, Find("player").GetComponent<BoxCollider2D>().size.y);
        Run("wait 0.5");
        Assert.Equal(3, Count("rocket(Clone)"));
        // Flying high to x 60 and then x 100 brings out one bird, which the robot removes on
        // contact.
        Run("move player 60 6");
        Run("frames 1");
        Run("move player 100 6");
        Run("frames 1");
        Assert.Equal(1, Count("bird(Clone)"));
        Run("touch player bird(Clone)");
        Run("frames 1");
        Assert.Equal(0, Count("bird(Clone)"));
        Run("wait 3");
        Assert.False(panel);
        Run("move player 100 -4.5");
        // The robot lasts 30 s: 0.5 + 3 + 26.6 s of waits plus a few frames is just past 30 s. The
        // 4 s undead time that follows has therefore run only slightly.
        Run("wait 26.6");
        Assert.Equal(Power.reg, P.currentPower);
        Assert.InRange(P.timer4undead, 3.7f, 4f);
        Assert.True(P.Reloadbar.activeSelf);
        Run("wait 9.7");
        Assert.Equal(Power.reg, P.currentPower);
        Run("wait 0.3");
        // The robot returns 10 s after it ended. At 9.7 s after the end it is still off; by 10.0 s
        // it is back.
        Assert.Equal(Power.robot, P.currentPower);
        Assert.False(GameManager.instance.logicScript.failed);
        NoErrors();
    }

    [Fact]
    public void DiveSwimsAndTheWaterPlatformCountsTheMetresUnderWater()
    {
        if (Fresh()) return;
        Level(("objnum3", 15));
        GameObject[] waters = Script<GenerateObsticale>().waters;
        Run("move player 790 -4.5");
        Run("move piece0 788 -6.4");
        Run("touch player piece0");
        Run("frames 2");
        GameObject water = waters.Single(w => w.activeSelf);
        Run("touch player " + water.name);
        Run("frames 2");
        Assert.True(P.ready2dive);
        // Going below the water line while ready2dive switches to the water costume.
        Run("move player 795 -10");
        Run("frames 2");
        Assert.Equal(Power.water, P.currentPower);
        Assert.Equal(2, Body.gravityScale);
        Assert.Equal(1.419836f, Find("player").GetComponent<BoxCollider2D>().size.y);
        Assert.Equal("musicWater", Music);
        Run("tap");
        // One tap in the water sets the upward speed to 9.
        Assert.Equal(9, Body.velocity.y, 3);
        Run("move player 805 -12");
        Run("touch player " + waters.Single(w => w.activeSelf && w != water).name);
        Run("move player 825 -12");
        Run("frames 1");
        Run("touch player waterPlatform(Clone)");
        Run("move player 835 -5");
        Run("wait 1.1");
        Assert.Equal(Power.reg, P.currentPower);
        Assert.Equal("musicRegular", Music);
        // 835 − 790 = 45 metres, measured from where the player stood at the first water piece to
        // where it left the water.
        Assert.Equal(45, PlayerPrefs.GetInt("objmeter")); // from the first water piece met
        NoErrors();
    }

    [Fact]
    public void CostumesEndWithTheirUndeadTimeAndCountForTheirOwnMissions()
    {
        if (Fresh()) return;
        Level(("objnum1", 9), ("objnum2", 10));
        Run("touch player piece0");
        // costume, speed, undead time after it, what the user does meanwhile
        foreach (var (name, speed, undead, act) in new[] {
            ("power", 9.6f, 2f, "touch player fish"), ("ski", 18f, 2f, "touch player fish"),
            ("clown", 12f, 0f, "move player 20 -4.5"), ("pirate", 12f, 0f, "move player 40 -4.5"), ("pilot", 12f, 5f, "frames 1") })
        {
            Costume(name);
            // Each costume sets its own run speed on the first frame: 9.6 for power, 18 for ski,
            // 12 for the rest.
            Assert.Equal(speed, Body.velocity.x, 3);
            Run(act);
            // Every costume lasts 10 s: it is still active at 9.9 s and gone by 10.1 s.
            Run("wait 9.9");
            Assert.True(P.powerUpActive);
            Run("wait 0.2");
            Assert.Equal(Power.reg, P.currentPower);
            // The sprite is translucent only while undead time runs. The timer has just started,
            // so it lies within 0.2 s of the costume's undead value.
            Assert.Equal(undead > 0, Alpha < 1);
            if (undead > 0) Assert.InRange(P.timer4undead, undead - 0.2f, undead);
            Run("wait " + undead);
            Assert.Equal(1, Alpha);
        }
        Assert.Equal(20, PlayerPrefs.GetInt("objmeter"));
        Assert.Equal(1, PlayerPrefs.GetInt("objfishcount"));
        Costume("pilot");
        // Touching the floor ends the pilot costume at once and starts its full 5 s undead time.
        Run("touch player floor");
        Assert.Equal(Power.reg, P.currentPower);
        Assert.Equal(5, P.timer4undead);
        NoErrors();
    }

    [Fact]
    public void SpikesAndTheWaterLineKillUnlessTheCostumeOrUndeadTimeProtects()
    {
        if (Fresh()) return;
        // costume ("undead": just after the knight's), what is hit, whether it kills
        foreach (var (costume, hit, kills) in new[] {
            ("", "player spike1", true), ("pirate", "player spike1", true), ("power", "player spike1", false),
            ("ski", "player spike1", false), ("clown", "player spike1", false), ("robot", "player spike1", false),
            ("undead", "player spike1", false), ("pirate", "bomb(Clone) spike1", false),
            ("", "water", true), ("undead", "water", false), ("robot", "water", false) })
        {
            // Each case reloads level1, so no costume, undead time or failure carries over from
            // the case before.
            Level();
            if (costume == "robot") Run("call playerMovement ChooseRobot");
            else if (costume == "undead") Costume("power");
            else if (costume != "") Costume(costume);
            // For the undead case, 10.1 s lets the power costume end so that only its undead time
            // protects the player.
            Run(costume == "undead" ? "wait 10.1" : "frames 1");
            Power before = P.currentPower;
            // Moving to y −9.1 crosses the water line; the other cases touch the named object
            // instead.
            if (hit == "water") Run("move player 0 -9.1");
            else Run("touch " + hit);
            Run("frames 1");
            // Moving back to the floor height gives a surviving player a frame in which failure
            // would show if it was only deferred.
            Run("move player 0 -4.5");
            Run("frames 1");
            Assert.Equal(kills, GameManager.instance.logicScript.failed);
            if (kills) continue;
            // Surviving the water throws the player up at speed 26; a survived spike is destroyed.
            if (hit == "water") Assert.Equal(26, Body.velocity.y, 3);
            else Assert.Null(Find("spike1"));
            // Ski and clown end on the hit and leave about 2 s of undead time. Every other
            // survivor keeps the costume it had.
            if (costume == "ski" || costume == "clown") Assert.InRange(P.timer4undead, 1.9f, 2f);
            else Assert.Equal(before, P.currentPower);
        }
        NoErrors();
    }
}
