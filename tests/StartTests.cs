/*
 * Tests check that the bundled missions are registered at start, that the splash scene stays until
 * ObjectiveLoader.FinishLoad is set before the main scene opens, and that a saved missions
 * document is used instead of the bundled resource. Each test returns without asserting when
 * Fresh() reports true, then calls Start before reading Objective.allObjectives.
 */
using UnityEngine;
using Xunit;
using static Play;

public class StartTests
{
    [Fact]
    public void SplashLoadsTheMissionsAndOpensTheMenu()
    {
        if (Fresh()) return;
        Start();
        Run("frames 1");
        Assert.True(Objective.allObjectives.Count > 3);
        Assert.False(ObjectiveLoader.FinishLoad); // the day's ads config fetch is out
        Run("call Splash loadMainScreen");
        // Polls one frame at a time for up to 900 frames; while loading is unfinished the scene
        // must still be "splash", so moving on before FinishLoad fails the test.
        for (int i = 0; i < 900 && !ObjectiveLoader.FinishLoad; i++)
        {
            Assert.Equal("splash", Application.loadedLevelName);
            Run("frames 1");
        }
        // After loading finishes, one more second must be enough for the main scene and its bonus
        // timer label.
        Run("wait 1");
        Assert.Equal("main", Application.loadedLevelName);
        Assert.Equal("COLLECT", Text("bonusTimer"));
        NoErrors();
    }

    [Fact]
    public void EveryBundledMissionIsRegisteredWithItsTemplateFilled()
    {
        if (Fresh()) return;
        Start();
        OnePF.JSON doc = new OnePF.JSON(((TextAsset)Resources.Load("Objectives")).text);
        OnePF.JSON[] all = doc.ToArray<OnePF.JSON>("objectives");
        foreach (OnePF.JSON item in all)
        {
            // Missions are looked up by their "order" value, so each bundled order must be a valid
            // index into allObjectives.
            Objective mission = Objective.allObjectives[item.ToInt("order")];
            Assert.Equal(item.ToString("type"), mission._Type.ToString());
            Assert.Equal(item.ToString("costume"), mission._Costume.ToString());
            Assert.Equal(item.ToInt("reward"), mission.Reward);
            Assert.Equal(item.ToInt("quantity"), mission.Quantity);
            // Expected text comes from the "types" template for the mission's type, with
            // "[Quantity]" replaced by the quantity and "[costume]" by the phrase from "costumes".
            string text = doc.ToJSON("types").ToString(item.ToString("type")).Replace("[Quantity]", item.ToInt("quantity").ToString())
                .Replace("[costume]", doc.ToJSON("costumes").ToString(item.ToString("costume")));
            Assert.Equal(text, mission.ToString());
        }
        // Slot 0 is a placeholder with empty text and zero reward, so the count is one more than
        // the bundled missions.
        Assert.Equal(all.Length + 1, Objective.allObjectives.Count);
        Assert.Equal("", Objective.allObjectives[0].ToString());
        Assert.Equal(0, Objective.allObjectives[0].Reward);
    }

    [Fact]
    public void ASavedMissionsDocumentComesBeforeTheBundledOne()
    {
        if (Fresh()) return;
        // Type and costume are lower case here while the template keys are upper case, and
        // "Continue [Quantity] times[costume]" with quantity 2 and " as the pirate" must give
        // "Continue 2 times as the pirate".
        Serializer.Save("objectives", new OnePF.JSON("{\"types\": {\"REVIVER\": \"Continue [Quantity] times[costume]\"}, "
            + "\"costumes\": {\"PIRATE\": \" as the pirate\"}, \"objectives\": [{\"type\": \"reviver\", \"costume\": \"pirate\", "
            + "\"reward\": 7, \"quantity\": 2, \"order\": 1}]}"));
        Start();
        // Only the saved mission plus the placeholder exist, and FinishLoad is true straight after
        // Start, with no splash step.
        Assert.Equal(2, Objective.allObjectives.Count);
        Assert.Equal("Continue 2 times as the pirate", Objective.allObjectives[1].ToString());
        Assert.True(ObjectiveLoader.FinishLoad);
        NoErrors();
    }
}
