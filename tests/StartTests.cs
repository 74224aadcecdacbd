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
        Run("call Splash loadMainScreen");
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
            Objective mission = Objective.allObjectives[item.ToInt("order")];
            Assert.Equal(item.ToString("type"), mission._Type.ToString());
            Assert.Equal(item.ToString("costume"), mission._Costume.ToString());
            Assert.Equal(item.ToInt("reward"), mission.Reward);
            Assert.Equal(item.ToInt("quantity"), mission.Quantity);
            string text = doc.ToJSON("types").ToString(item.ToString("type")).Replace("[Quantity]", item.ToInt("quantity").ToString())
                .Replace("[costume]", doc.ToJSON("costumes").ToString(item.ToString("costume")));
            Assert.Equal(text, mission.ToString());
        }
        Assert.Equal(all.Length + 1, Objective.allObjectives.Count);
        Assert.Equal("", Objective.allObjectives[0].ToString());
        Assert.Equal(0, Objective.allObjectives[0].Reward);
    }
}
