/*
 * Checks sharing through EasyShare, whose calls to the Android plugin appear as log lines starting
 * with Plugin. The finish screen and the demo scene share a screenshot from the data folder, while
 * direct calls choose text or link sharing.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static Play;

public class ShareTests
{
    const string Plugin = "Android: easyshare.android.socialshare.ShareActivity.";

    [Fact]
    public void FinishScreenSharesAFreshScreenshotOnFacebook()
    {
        if (Fresh()) return;
        ToLevel1();
        Run("touch player spike1");
        Run("call playerMovement noThanks");
        Run("wait 1.5");
        // The share must delete a stale file at the screenshot path and write a new capture a few
        // frames later.
        string shot = Path.Combine(Application.persistentDataPath, "screenshot.png");
        File.WriteAllText(shot, "stale");
        Run("call gameLogic shareButton");
        Assert.False(File.Exists(shot));
        Run("frames 3");
        // The log gives the image as its base64 length, so the base64 length of the new file is
        // compared.
        int length = Convert.ToBase64String(File.ReadAllBytes(shot)).Length;
        Assert.True(Logged(Plugin + "FacebookImageSharing(<" + length + " chars>, \"hi\", \"http://google.com\")"));
        NoErrors();
    }

    [Fact]
    public void DemoSceneSharesOnEitherNetworkAndDrawsItsTextArea()
    {
        if (Fresh()) return;
        Start();
        Run("load demo");
        Run("frames 1");
        Assert.Equal("Click Here", Assert.Single(EngineHost.GuiTexts).Value);
        Rect box = EngineHost.GuiTexts[0].Key;
        Assert.Equal((860f, 50f, 200f, 30f), (box.x, box.y, box.width, box.height));
        // Seeded so the six shares repeat, and both networks are picked among them.
        UnityEngine.Random.InitState(1);
        for (int i = 0; i < 6; i++)
        {
            Run("call Example Share");
            Run("frames 2");
        }
        Assert.True(Logged(Plugin + "FacebookImageSharing("));
        Assert.EndsWith("TwitterImageSharing(\"" + Application.persistentDataPath + "/screenshot.png\", \"hi\", \"http://www.google.com\")",
            EngineHost.Lines.FindLast(l => l.Contains("Twitter")));
        NoErrors();
    }

    [Fact]
    public void ShareWithoutScreenshotSendsTextOrLink()
    {
        if (Fresh()) return;
        Start();
        MonoBehaviour anyScript = Script<Splash>();
        // An empty link gives text sharing and a non-empty one gives link sharing, on both
        // networks.
        EasyShare.shareOnFacebook(anyScript, "m", "", false);
        EasyShare.shareOnFacebook(anyScript, "m", "l", false);
        EasyShare.shareOnTwitter("m", "", false);
        EasyShare.shareOnTwitter("m", "l", false);
        Assert.Equal(new[]
        {
            Plugin + "FacebookTextSharingMethod(\"m\")", Plugin + "FacebookLinkSharing(\"m\", \"l\")",
            Plugin + "TwitterTextSharingMethod(\"m\")", Plugin + "TwitterLinkSharing(\"m\", \"l\")",
        }, EngineHost.Lines.FindAll(l => l.StartsWith(Plugin)));
        NoErrors();
    }
}
