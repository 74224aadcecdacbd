/*
 * Track tests run level 1 and call GenerateObsticale.BuildPlatform directly to check which pool
 * each new piece comes from, where it lands, and when water and power-ups appear. Other tests
 * cover jump physics, the sprite frame names set by animation and setter methods, the continue
 * panel and slide animators, and background tiles and bird alerts. Build moves the player first
 * and then builds, because the choice depends on how far the player has run. Placed then finds the
 * piece in a pool. Random.InitState is called before steps whose outcome depends on random picks,
 * so results repeat.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;
using Power = playerMovement.powerUps;

public class TrackTests
{
    static GenerateObsticale Track { get { return Script<GenerateObsticale>(); } }

    /// <summary>The player at x reaches a piece ending at pos: the next piece is built.</summary>
    static GameObject Build(float x, float pos)
    {
        // Returns playerMovement.lastPlatform, which the tests treat as the piece BuildPlatform
        // just chose.
        Run("move player " + x + " -4.5");
        Track.BuildPlatform(pos);
        return Script<playerMovement>().lastPlatform;
    }

    static GameObject Placed(GameObject[] pool, float pos)
    {
        // Single fails when no active pool member, or more than one, lies 6 to 9 units past pos.
        // It checks placement and that only one is there.
        return pool.Single(p => p.activeSelf && p.transform.position.x >= pos + 6 && p.transform.position.x <= pos + 9);
    }

    /// <summary>
    /// Requires exactly one direct child named spike1.
    /// </summary>
    static bool SpikeShown(GameObject piece) { return piece.transform.Cast<Transform>().Single(c => c.name == "spike1").gameObject.activeSelf; }

    [Fact]
    public void RunStartsOnTheFloorBuildsTheTrackPaysFishAndTheViewFollows()
    {
        if (Fresh()) return;
        ToLevel1();
        Assert.Equal(Objective.allObjectives[1].ToString(), Text("objStart1"));
        Rigidbody2D body = Find("player").rigidbody2D;
        Run("touch player floor");
        Run("frames 1");
        // Touching the floor sets horizontal speed to 12.
        Assert.Equal(12, body.velocity.x, 3);
        Run("hold 10");
        // Ten held frames push (125+120+…+80)×0.02 = 1025×0.02 = 20.5, the per-frame rule checked
        // in the held-jump test.
        Assert.Equal(20.5f, body.velocity.y, 3);
        // Seed 2 makes the piece built on touching piece0 be piece1c at x 17.
        UnityEngine.Random.InitState(2);
        Run("touch player piece0");
        GameObject next = Find("piece1c");
        Assert.Equal(17, next.transform.position.x);
        Run("move player 21 -4.4");
        Run("touch player fish");
        Run("move player 26 -2.4");
        Run("touch player fish");
        Run("touch player piece1c");
        Assert.InRange(Script<playerMovement>().lastPlatform.transform.position.x, 35, 38);
        Assert.NotSame(next, Script<playerMovement>().lastPlatform);
        Run("wait 1");
        Assert.Equal(51, Coins);
        Assert.Equal("51", Text("coins"));
        // Collected fish stay as inactive children of their piece in UnActiveFish rather than
        // being destroyed.
        List<GameObject> fish = next.GetComponent<PlatformScript>().UnActiveFish;
        Assert.Equal(2, fish.Count(f => !f.activeSelf && f.transform.parent == next.transform));
        GameObject first = Find("piece0");
        // At x 31, piece0 must be deactivated while piece1c stays active. The expected view puts
        // the camera 4.2 ahead of the player, the sky level with it and background1 at 24.8.
        Run("move player 31 -4.5");
        Run("frames 2");
        Assert.False(first.activeSelf);
        Assert.True(next.activeSelf);
        Assert.Equal("31", Text("counter"));
        Assert.Equal(35.2f, Find("Main Camera").transform.position.x, 3);
        Assert.Equal(31, Find("sky").transform.position.x, 3);
        Assert.Equal(24.8f, Find("background1").transform.position.x, 3);
        Assert.InRange(Find("shark").transform.position.x, -9, 21);
        NoErrors();
    }

    [Fact]
    public void SpriteFramesShowTheCostumesFrameAndTheSettersTheirOwn()
    {
        if (Fresh()) return;
        ToMain();
        Run("call buttonAnim Pos2");
        Assert.Equal("play2", Find("playButton").GetComponent<Image>().sprite.name);
        Run("call mainMenu playButton");
        Run("frames 10");
        playerMovement move = Script<playerMovement>();
        playerAnim anim = Script<playerAnim>();
        SpriteRenderer look = Find("player").GetComponent<SpriteRenderer>();
        foreach (Power p in Enum.GetValues(typeof(Power)))
        {
            move.currentPower = p;
            // Costume suffix is empty for reg, fly and water, otherwise the power name
            // capitalised, so ski with Run3 gives "runSki3".
            string costume = p is Power.reg or Power.fly or Power.water ? "" : p.ToString()[..1].ToUpper() + p.ToString()[1..];
            foreach (var (kind, n) in new[] { ("Run", 9), ("Jump", 5), ("Fly", 9), ("Flip", 9), ("Dead", 9) })
                for (int i = 1; i <= n; i++)
                {
                    string before = anim.lastfuction;
                    Run("call playerAnim " + kind + i);
                    // Dead frames ignore the costume, and Fly frames use "flyPilot" only under the
                    // fly power.
                    string frame = kind == "Dead" ? "dead" : kind == "Fly" ? (p == Power.fly ? "flyPilot" : "fly") : kind.ToLower() + costume;
                    Assert.Equal(frame + i, look.sprite.name);
                    // Dead frames leave lastfuction unchanged; every other frame records its own
                    // name.
                    Assert.Equal(kind == "Dead" ? before : kind + i, anim.lastfuction);
                }
        }
        move.currentPower = Power.reg;
        Run("call playerAnim Run3");
        Run("call playerAnim Dead2");
        // After Run3 then Dead2, ActivateClown must redraw the last non-dead frame, Run3, in the
        // clown costume.
        Run("call playerMovement ActivateClown");
        Assert.Equal("runClown3", look.sprite.name);

        GameObject Copy(GameObject prefab) { return (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(60, 9, 5), Quaternion.identity); }
        // Prefab copies are placed at (60, 9, 5) and given a frame before their setters are
        // called.
        GameObject[] holders = { Find("shark"), Find("spike1"), Script<objectiveLogic>().v[0], Copy(Track.prefabs[0]),
            Copy(move.Robotarm.GetComponent<RobotFireScript>().rocket), Copy(Script<Generatebird>().bird) };
        Run("frames 1");
        foreach (GameObject go in holders)
            foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
                foreach (MethodInfo setter in script.GetType().GetMethods().Where(m => m.Name.ToLower().StartsWith("pos")))
                {
                    setter.Invoke(script, null);
                    string n = setter.Name[3..];
                    object own = (script.GetType().GetField("pos" + n) ?? script.GetType().GetField("bird" + n)).GetValue(script);
                    Assert.Same(own, go.GetComponent<SpriteRenderer>()?.sprite ?? go.GetComponent<Image>().sprite);
                }

        // Dropping the player to y −10 opens the continue panel. EndFrame then pauses its animator
        // (speed 0), and after CloseWindow it plays backwards (−1).
        Run("move player 0 -10");
        Run("frames 30");
        Animator window = move.continuePanel.GetComponent<Animator>();
        Run("call continuePanel EndFrame");
        Assert.Equal(0, window.speed);
        Run("call continuePanel CloseWindow 0");
        Run("call continuePanel EndFrame");
        Assert.Equal(-1, window.speed);
        Run("wait 2");
        stopAnim slide = Script<stopAnim>();
        // A second Open must not turn the arrow past 180. Close brings the text rotation back to
        // 0.
        Run("call stopAnim Open");
        Run("call stopAnim Open");
        Assert.Equal(180, slide.arrowButton.eulerAngles.z);
        Assert.True(slide.GetComponent<Animator>().enabled);
        Run("call stopAnim StopAnimation");
        Assert.False(slide.GetComponent<Animator>().enabled);
        Run("call stopAnim Close");
        Assert.Equal(0, slide.arrowText.eulerAngles.z % 360);
        NoErrors();
    }

    [Fact]
    public void BuildPlatformNeverRepeatsWithinThreeForgetsOnAKindSwitchAndSkisWhileSkiing()
    {
        if (Fresh()) return;
        ToLevel1();
        // Each of 8 trials builds four level-1 pieces 30 units apart at player x 50, then one
        // level-2 piece at x 150.
        UnityEngine.Random.InitState(5);
        GenerateObsticale track = Track;
        List<int> picks = new List<int>();
        bool reusedAfterSwitch = false, reusedBack = false;
        int c = -1;
        float pos = 200;
        for (int trial = 0; trial < 8; trial++)
        {
            for (int i = 0; i < 4; i++, pos += 30)
            {
                picks.Add(Array.IndexOf(track.platformsLevel1, Build(50, pos)));
                Assert.Same(Placed(track.platformsLevel1, pos), Script<playerMovement>().lastPlatform);
                if (i == 0 && trial > 0) reusedBack |= picks[^1] == c;
                // No level-1 pick may equal either of the two before it.
                if (i > 0) Assert.NotEqual(picks[^1], picks[^2]);
                if (i > 1) Assert.NotEqual(picks[^1], picks[^3]);
            }
            c = Array.IndexOf(track.platformsLevel2, Build(150, pos += 30));
            // Indices from the two pools are compared directly. Once a level-2 pick equals a
            // recent level-1 index, and once the next level-1 pick equals the level-2 index, the
            // history is shown to be cleared on each switch.
            reusedAfterSwitch |= c == picks[^1] || c == picks[^2];
        }
        Assert.True(reusedAfterSwitch && reusedBack);
        Assert.DoesNotContain(-1, picks);
        // Under the ski power the next piece must come from the skis pool.
        Script<playerMovement>().currentPower = Power.ski;
        GameObject ski = Build(50, pos += 30);
        Assert.Same(Placed(track.skis, pos), ski);
        NoErrors();
    }

    [Fact]
    public void WaterComesInItsWindowAndALandingPlatformEndsIt()
    {
        if (Fresh()) return;
        ToLevel1();
        GenerateObsticale track = Track;
        // At x 500 a level-2 piece is built. At x 501 lastPlatform is unchanged and a water piece
        // without its spike is placed instead.
        GameObject land = Build(500, 500);
        Assert.Contains(land, track.platformsLevel2);
        Assert.Same(land, Build(501, 530));
        Assert.False(SpikeShown(Placed(track.waters, 530)));
        // At x 800 the water piece shows its spike, and at 801 a waterPlatform clone lands 6 to 9
        // past 590.
        Build(800, 560);
        Assert.True(SpikeShown(Placed(track.waters, 560)));
        Build(801, 590);
        GameObject landing = Find("waterPlatform(Clone)");
        Assert.InRange(landing.transform.position.x, 596, 599);
        Assert.Contains(Build(801, 620), track.platformsLevel2);
        // The next builds give level 2 at x 801, then level 3 at x 1401, then water again at 1402.
        // After one frame the earlier landing is destroyed, so Unity's null comparison is true.
        Assert.Contains(Build(1401, 650), track.platformsLevel3);
        Build(1402, 680);
        Placed(track.waters, 680);
        Run("frames 1");
        Assert.True(landing == null);
        NoErrors();
    }

    [Fact]
    public void APowerUpComesAtMostOncePer300UnitsAndNotWhileOneIsOn()
    {
        if (Fresh()) return;
        ToLevel1();
        GenerateObsticale track = Track;
        track.MoreDistanceForWater = 2000;
        // No power-up at x 300. At 301 with seed 0 one appears 4 to 6 past the piece's endPoint,
        // with y between −2.4 and −0.4.
        Build(300, 300);
        Assert.Null(track.currentPrefabClone);
        UnityEngine.Random.InitState(0);
        GameObject piece = Build(301, 330);
        GameObject first = track.currentPrefabClone;
        Assert.Contains(first.name, new[] { "power(Clone)", "clown(Clone)", "ski(Clone)", "pirate(Clone)" });
        Assert.InRange(first.transform.position.x - piece.GetComponent<PlatformScript>().endPoint.transform.position.x, 4, 6);
        Assert.InRange(first.transform.position.y, -2.4f, -0.4f);
        // x 600 is only 299 past 301, so no new power-up. x 602 is 301 past, so a new one is made.
        Build(600, 360);
        Assert.Same(first, track.currentPrefabClone);
        Build(602, 390);
        GameObject second = track.currentPrefabClone;
        Assert.NotSame(first, second);
        // While powerUpActive is true, even x 903 (301 past 602) must not replace the power-up.
        Script<playerMovement>().powerUpActive = true;
        Build(903, 420);
        Assert.Same(second, track.currentPrefabClone);
        NoErrors();
    }

    [Fact]
    public void HeldJumpPushesLessBy5EachFrameUpTo40FramesAndTheClownFrom135()
    {
        if (Fresh()) return;
        ToLevel1();
        Rigidbody2D body = Find("player").rigidbody2D;
        // Landing resets horizontal speed from 50 to 12 but keeps the vertical 3.
        body.velocity = new Vector2(50, 3);
        Run("touch player floor");
        Run("frames 1");
        Assert.Equal(12, body.velocity.x, 3);
        Assert.Equal(3, body.velocity.y, 3);
        for (int i = 0; i < 60; i++)
        {
            float before = body.velocity.y;
            Run("hold 1");
            if (i == 0) Run("part player floor");
            // Frame i adds max(125 − 5i, 0) × 0.02: 2.5 at i = 0, 0.1 at i = 24, 0 from i = 25.
            // Nothing is added after 40 frames, and leaving the floor after the first frame does
            // not stop the push.
            Assert.Equal(i < 40 ? Math.Max(125 - 5 * i, 0) * 0.02f : 0, body.velocity.y - before, 3);
        }
        Run("call playerMovement ActivateClown");
        Run("touch player floor");
        float start = body.velocity.y;
        Run("hold 1");
        // The clown pushes 135 × 0.02 = 2.7 on the first held frame.
        Assert.Equal(2.7f, body.velocity.y - start, 3);
        NoErrors();
    }

    [Fact]
    public void BackgroundTilesAndBirdAlertsSitAtTheViewEdgeOfAWideScreen()
    {
        if (Fresh()) return;
        ToLevel1();
        Transform far = Find("background2").transform;
        Run("move player 20 -4.5");
        Run("frames 2");
        // A second background2 tile is added between player x 20 and 22, 60 units after the first.
        // It is removed again by x 81.
        Assert.Equal(1, far.childCount);
        Run("move player 22 -4.5");
        Run("frames 2");
        Assert.Equal(2, far.childCount);
        Assert.Equal(far.GetChild(0).position.x + 60, far.GetChild(1).position.x, 3);
        GameObject bird = Script<Generatebird>().bird;
        UnityEngine.Object.Instantiate(bird, new Vector3(60, 0, 5), bird.transform.rotation);
        Run("frames 1");
        // With the player at 22 the camera is at 26.2. The alert must sit at 26.2 + 10 × 1920/1080
        // + 1 ≈ 44.98, one unit past the right edge of a 1920×1080 view.
        Assert.Equal(26.2f + 10 * 1920 / 1080f + 1, Find("alert(Clone)").transform.position.x, 3);
        Run("move player 55 -4.5");
        Run("frames 2");
        Assert.Equal(2, far.childCount);
        Run("move player 81 -4.5");
        Run("frames 2");
        Assert.Equal(1, far.childCount);
        // By x 81 the bird and its alert must both be gone.
        Assert.Null(Find("bird(Clone)"));
        Assert.Null(Find("alert(Clone)"));
        NoErrors();
    }
}
