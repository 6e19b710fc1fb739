using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void SoundButtonFlipsTheSavedStateSpriteAndVolumeAndTheNextRunStartsFromIt()
    {
        Launch("LachitScene", "VolumeState=1");
        Do("wait 0.02");
        // A saved state of 1 shows volume_on and sets the volume to 0.5.
        Assert.Equal(("volume_on", 0.5f), (Get<Image>("Sound").overrideSprite.name, AudioListener.volume));
        Do("click Sound");
        Assert.Equal(("volume_off", 0f, 0), (Get<Image>("Sound").overrideSprite.name, AudioListener.volume, PlayerPrefs.GetInt("VolumeState")));

        // No prefs are passed, so this run reads the file the click above saved.
        Launch("LachitScene");
        Do("wait 0.02");
        Assert.Equal(("volume_off", 0f), (Get<Image>("Sound").overrideSprite.name, AudioListener.volume));
        Do("click Sound");
        Assert.Equal(("volume_on", 0.5f, 1), (Get<Image>("Sound").overrideSprite.name, AudioListener.volume, PlayerPrefs.GetInt("VolumeState")));
    }

    [Fact]
    public void QuitAsksForConfirmationAndOnlyTheShownButtonsClick()
    {
        Launch("Main_menu");
        var menu = Get<Menu_script>("Menu");
        var buttons = new[] { menu.b1, menu.b2, menu.b3, menu.b4, menu.b5, menu.b6, menu.b7 };
        var group = menu.uiConfirmation;
        // The confirmation is hidden at the start, so clicking Yes does not quit.
        Do("click Yes");
        Assert.False(Engine.quit);

        Do("click Quit");
        // Quit shows the confirmation and turns its layout on, and every menu button stops taking
        // clicks, Play included.
        Assert.Equal((1f, true, true, true), (group.alpha, group.interactable, group.blocksRaycasts, menu.layout.enabled));
        Assert.All(buttons, b => Assert.False(b.interactable));
        Do("click Play", "wait 0.02");
        Assert.DoesNotContain("scene Main", output);

        // No hides the group again and gives the seven buttons back.
        Do("click No");
        Assert.Equal((0f, false, false, false), (group.alpha, group.interactable, group.blocksRaycasts, menu.layout.enabled));
        Assert.All(buttons, b => Assert.True(b.interactable));
        Do("click Quit", "click Yes");
        Assert.Equal("quit", output.Last());

        Launch("Main_menu");
        // Exit quits at once, without asking.
        Do("click Exit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void MenuButtonsOpenTheirScenes()
    {
        // Each pair is a button and the scene its click loads after one frame.
        foreach (var (button, scene) in new[] { ("Play", "Main"), ("HighScore", "High_score"), ("About", "about"), ("Instruction", "Instruction"), ("AboutUs", "about_us") })
        {
            Launch("Main_menu");
            Do("click " + button, "wait 0.02");
            Assert.Equal("scene " + scene, output.Last());
        }
    }

    [Fact]
    public void InviteStartsASendIntentWithTheSubjectAndTextOnTheCurrentActivity()
    {
        Launch("Main_menu");
        Do("click Invite");
        Assert.StartsWith("android: com.unity3d.player.UnityPlayer.currentActivity.startActivity android.content.Intent setAction(android.content.Intent.ACTION_SEND) "
            + "setType(text/plain) putExtra(android.content.Intent.EXTRA_SUBJECT, ", output.Last());
        // The text is checked up to the id of the store link.
        Assert.Contains(") putExtra(android.content.Intent.EXTRA_TEXT, Let's enjoy the game here :  https://play.google.com/store/apps/details?id=", output.Last());
    }
}
