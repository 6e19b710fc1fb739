/*
 * Tests of the first scenes of a run. One drives the splash from an empty settings file through to
 * promo, then starts a second run over the saved file. The other plays the promo scene, with and
 * without a slow video preparation, and checks the printed lines and the RawImage texture.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void SplashSavesSettingsOnFirstLaunchFadesAndOpensPromoThenTheMenuOnTheNextRun()
    {
        Launch();
        Do("wait 1.25");
        // After 1.25 s the splash image's alpha is between 1.2 and 1.3.
        Assert.InRange(Get<Image>("SplashImage").canvasRenderer.GetAlpha(), 1.2f, 1.3f);
        Do("wait 1.25");
        Assert.Equal("scene Splash", output.Last());
        Do("wait 0.04");
        Assert.Equal("scene promo", output.Last());
        // The first run saves these five settings in this order and sets the volume to 0.5.
        Assert.Equal(new[] { "PlayedBefore=1", "VolumeState=1", "HighScore1=0", "HighScore2=0", "HighScore3=0" }, File.ReadAllLines("PlayerPrefs.txt"));
        Assert.Equal(0.5f, AudioListener.volume);

        output.Clear();
        Launch();
        Do("wait 2.54");
        // With PlayedBefore saved, the splash leads to LachitScene and its music instead of promo.
        Assert.Equal(new[] { "scene Splash", "scene LachitScene", "sound: bgMusic" }, output);
    }

    [Fact]
    public void PromoPlaysTheClipWithItsSoundIntoTheImageThenOpensTheMenu()
    {
        Launch("promo");
        Do("wait 0.04");
        // Past the first two lines, the video starts, then its sound.
        Assert.Equal(new[] { "video: promo", "sound: Promo" }, output.Skip(2));
        var texture = Get<RawImage>("Promo").texture;
        // The RawImage shows the video player's texture.
        Assert.True(texture && texture == Get<VideoPlayer>("Promo").texture);
        Do("wait 2.9");
        // By 2.94 s no scene has loaded, and by 3.04 s LachitScene has.
        Assert.Equal("sound: Promo", output.Last());
        Do("wait 0.1");
        Assert.Equal("scene LachitScene", output[4]);

        output.Clear();
        Launch("promo");
        // With 1.5 s of preparation the video has not started at 1.5 s but has by 2.04 s.
        Get<PromoScript>("Promo").videoToPlay.prepareTime = 1.5f;
        Do("wait 1.5");
        Assert.DoesNotContain("video: promo", output);
        Do("wait 0.54");
        Assert.Contains("video: promo", output);
        Assert.True(Get<RawImage>("Promo").texture);
    }
}
