/*
 * Tests of the in-game pause menu, restart, home, quit and the day-and-night cycle in Main.
 * StartGame runs 0.1 s and keeps the hero's PlayerScript, and AssertPaused compares the time
 * scale, the pause button's sprite and the pause group with one expected state. Other checks read
 * foe positions, texture offsets, printed lines, and the light and particle rates.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PauseTests : GameTest
{
    PlayerScript player;

    void StartGame()
    {
        Launch("Main");
        Do("wait 0.1");
        player = Get<PlayerScript>("Lachit");
    }

    void AssertPaused(bool paused)
    {
        Assert.Equal((paused ? 0 : 1, paused ? "play" : "pause"), (Time.timeScale, player.but_pause.image.overrideSprite.name));
        // Paused means a time scale of 0, the play sprite, the pause group shown and taking clicks
        // with its layout on, and the pause button itself taking no clicks.
        Assert.Equal((paused ? 1 : 0, paused, paused, !paused), (player.uiPause.alpha, player.uiPause.interactable, player.layout.enabled, player.but_pause.interactable));
    }

    [Fact]
    public void PauseButtonOrBackKeyStopsGameTimeAndBackOrReturnRestartsIt()
    {
        StartGame();
        Do("wait 3");
        var foe = Foe(1);
        Do("click Pause", "wait 0.02");
        AssertPaused(true);
        var (time, x, offset) = (Time.time, foe.transform.position.x, Get<Renderer>("Hills").material.mainTextureOffset.x);
        // The pause button is disabled while paused, so this click does nothing. Three seconds
        // later game time, the foe, the hills and spawning have all stayed still.
        Do("click Pause", "wait 3");
        Assert.Equal((time, x, offset), (Time.time, foe.transform.position.x, Get<Renderer>("Hills").material.mainTextureOffset.x));
        Assert.Null(Foe(2));
        AssertPaused(true);
        // The back key flips between paused and running, and Return resumes.
        Do("back");
        AssertPaused(false);
        Do("back");
        AssertPaused(true);
        Do("click Return", "wait 0.02");
        AssertPaused(false);
    }

    [Fact]
    public void RestartOpensTheGameAfreshWithScoreZeroAndTimeRunning()
    {
        StartGame();
        UiScript.score = 50;
        Do("click Pause", "wait 0.02", "click Restart", "wait 0.02");
        Assert.Equal("scene Main", output.Last());
        // The old scene's hero is destroyed, so it tests false.
        Assert.False(player);
        Do("wait 0.02");
        // The new scene starts at score 0, with time running and a score text of 0.
        Assert.Equal((0, 1f, "0"), (UiScript.score, Time.timeScale, Get<Text>("Canvas/ScoreImg/Score").text));
    }

    [Fact]
    public void HomeDestroysTheMenuMusicAndTheMenuBringsItsOwn()
    {
        Launch("Main_menu");
        Do("click Play", "wait 0.02");
        var music = GameObject.Find("bgMusic");
        Assert.True(music);
        player = Get<PlayerScript>("Lachit");
        Do("wait 0.02", "click Pause", "wait 0.02", "click Home", "wait 0.02");
        // Home loads Main_menu, whose music starts playing.
        Assert.Equal(new[] { "scene Main_menu", "sound: bgMusic" }, output.TakeLast(2));
        Assert.False(music);
        GameObject.Find("bgMusic").name = "seen";
        // After the first bgMusic is renamed no other is found: the scene holds only one, and the
        // one from the game is destroyed.
        Assert.Null(GameObject.Find("bgMusic"));
    }

    [Fact]
    public void QuitInTheGameSwapsThePauseMenuForTheConfirmation()
    {
        StartGame();
        // Quit from the pause menu hides the pause group and shows the confirmation.
        Do("click Pause", "wait 0.02", "click Quit");
        Assert.Equal((0f, 1f, true), (player.uiPause.alpha, player.uiConfirmation.alpha, player.uiConfirmation.interactable));
        Do("click No");
        Assert.Equal((1f, true, 0f, false), (player.uiPause.alpha, player.uiPause.interactable, player.uiConfirmation.alpha, player.uiConfirmation.interactable));
        // No has hidden the confirmation, so Yes is ignored until Quit shows it again.
        Do("click Yes");
        Assert.False(Engine.quit);
        Do("click Quit", "click Yes");
        Assert.Equal("quit", output.Last());
    }

    [Fact]
    public void LightFallsToNightAndClimbsBackWhileRainAndLightningFollowIt()
    {
        StartGame();
        Object.Destroy(GameObject.Find("MoreEnemy"));
        var (light, rain, lightning) = (Get<Light>("Light"), Get<ParticleSystem>("Rain"), Get<ParticleSystem>("Lightning"));
        // After 1.92 s the intensity is 2.95, and neither rain nor lightning emits.
        Do("wait 1.92");
        Assert.Equal(2.95f, light.intensity, 4);
        Assert.Equal((0f, 0f), (rain.emissionRate, lightning.emissionRate));
        // The intensity has to fall below each level within 150 s (7500 frames). The rain then
        // emits at the paired rate and the lightning at 1, but the lightning plays only below 0.3
        // and 0.1.
        foreach (var (below, rate) in new[] { (0.5f, 50f), (0.3f, 100f), (0.1f, 500f) })
        {
            WaitUntil(() => light.intensity < below, 150);
            Assert.Equal((rate, 1f, below < 0.5f), (rain.emissionRate, lightning.emissionRate, lightning.isPlaying));
        }
        WaitUntil(() => !PlayerScript.isDay, 10);
        // As the intensity climbs, the rain eases from 50 to 10 to 0.
        foreach (var (above, rate) in new[] { (0.5f, 50f), (0.7f, 10f), (0.9f, 0f) })
        {
            WaitUntil(() => light.intensity > above, 50);
            Assert.Equal(rate, rain.emissionRate);
        }
        WaitUntil(() => PlayerScript.isDay, 50);
        // Day returns at 2.05, and currIntensity holds that same value.
        Assert.Equal(2.05f, light.intensity, 3);
        Assert.Equal(light.intensity, PlayerScript.currIntensity);
    }
}
