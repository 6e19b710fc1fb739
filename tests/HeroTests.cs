/*
 * Tests of the hero's controls, the scrolling scenery and the arrow in the Main scene. Commands
 * move the game on while the tests count printed sounds, read the hero's position, did_i_hit and
 * box collider, each layer's texture offset, and the arrow's velocity and rotation.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class HeroTests : GameTest
{
    [Fact]
    public void TouchesJumpSlideAndStrikeOnlyWhenTheHeroIsFreeTo()
    {
        Launch("Main");
        Do("wait 0.1");
        var hero = GameObject.Find("Lachit");
        var player = hero.GetComponent<PlayerScript>();
        int Sounds(string clip) => output.Count(l => l == "sound: " + clip);

        // A jump plays JumpSnd once and lifts the hero above y = -2 within 0.3 s.
        Do("up", "wait 0.3");
        Assert.Equal(1, Sounds("JumpSnd"));
        Assert.True(hero.transform.position.y > -2);
        // In the air, neither a second up nor a tap acts.
        Do("up", "tap");
        Assert.Equal(1, Sounds("JumpSnd"));
        Assert.False(player.did_i_hit);
        Do("wait 1.2");
        // After 1.5 s the hero is back at y = -3.
        Assert.Equal(-3, hero.transform.position.y, 3);

        // During a strike an up is ignored.
        Do("tap", "up");
        Assert.True(player.did_i_hit);
        Assert.Equal(1, Sounds("JumpSnd"));
        Do("wait 0.3");
        Assert.False(player.did_i_hit);
        // A swipe of 50 also starts a strike.
        Game.Swipe(50);
        Assert.True(player.did_i_hit);
        Do("wait 0.3");

        // The back key resumes after the pause; the first tap after resuming starts no strike, and
        // the second one does.
        Do("click Pause", "wait 0.02", "back", "tap");
        Assert.False(player.did_i_hit);
        Do("tap");
        Assert.True(player.did_i_hit);
        Do("wait 0.3");

        // A slide disables the box collider and blocks strikes for between 0.7 and 0.8 s.
        Do("down");
        Assert.Equal(1, Sounds("SlideSnd"));
        var box = hero.GetComponent<BoxCollider2D>();
        Assert.False(box.enabled);
        Do("tap", "wait 0.7");
        Assert.False(player.did_i_hit);
        Assert.False(box.enabled);
        Do("wait 0.1");
        Assert.True(box.enabled);
    }

    [Fact]
    public void SceneryScrollsWithGameTimeAndStopsWhilePaused()
    {
        // The saved VolumeState of 0 sets the volume to 0, even though the test set it to 1 first.
        Launch("Main", "VolumeState=0");
        AudioListener.volume = 1;
        Do("wait 2");
        Assert.Equal(0, AudioListener.volume);
        // Each offset is game seconds × speed, such as 2 × 0.1 = 0.2 for Background.
        var layers = new[] { ("Background", 0.1f), ("Hills", 0.2f), ("Ghar", 0.4f), ("Clouds", 0.05f) };
        foreach (var (name, speed) in layers)
            Assert.Equal(2 * speed, Get<Renderer>(name).material.mainTextureOffset.x, 4);
        // One more frame runs before the pause takes hold, so the offsets stop at 2.02 × speed.
        Do("click Pause", "wait 1");
        foreach (var (name, speed) in layers)
            Assert.Equal(2.02f * speed, Get<Renderer>(name).material.mainTextureOffset.x, 4);
    }

    [Fact]
    public void ArrowFacesAlongItsFlightAndIsLoggedWhenItTouchesTheHero()
    {
        Launch("Main");
        Do("wait 0.5");
        var arrow = GameObject.Find("Arrow");
        var (v, q) = (arrow.GetComponent<Rigidbody2D>().velocity, arrow.transform.rotation);
        var speed = (float)Math.Sqrt(v.x * v.x + v.y * v.y);
        // A turn by θ about z is the quaternion (0, 0, sin θ/2, cos θ/2), so 1 − 2z² is cos θ and
        // 2wz is sin θ: the arrow points along its velocity.
        Assert.True(q.x == 0 && q.y == 0);
        Assert.Equal(v.x / speed, 1 - 2 * q.z * q.z, 3);
        Assert.Equal(v.y / speed, 2 * q.w * q.z, 3);
        Assert.DoesNotContain("log: arrow", output);
        Do("wait 0.7");
        // The arrow reaches the hero between 0.5 s and 1.2 s.
        Assert.Contains("log: arrow", output);
        Assert.Equal(10, arrow.layer);
    }
}
