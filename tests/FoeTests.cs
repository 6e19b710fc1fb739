/*
 * Tests of the foes in the Main scene. Most tests start a new run, set the score and seed
 * UnityEngine.Random after one frame, and wait for the foe tagged Enemy_1. They then drive time
 * and touches through GameTest and read the foe's position, Animator flags and EnemyScript fields,
 * the hero's health, UiScript.score and the printed output. The last test instead loads
 * GameOverScene over saved high scores and checks the table after each score.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FoeTests : GameTest
{
    // The first foe of a game at this score, with UnityEngine.Random seeded.
    GameObject FirstFoe(int score, int seed)
    {
        // Launch clears every static of the game's assembly, so UiScript.score is 0 until it is
        // set below.
        Launch("Main");
        Do("wait 0.02");
        UiScript.score = score;
        Random.InitState(seed);
        WaitUntil(() => Foe(1));
        return Foe(1);
    }

    static float X(GameObject o) => o.transform.position.x;
    static bool On(GameObject o, string flag) => o.GetComponent<Animator>().bools.ContainsKey(flag);

    [Fact]
    public void FoesComeFasterAndOfMoreKindsAsTheScoreRises()
    {
        var foe = FirstFoe(600, 0);
        // 3.02 s is 151 frames of 0.02 s from the start of the run.
        Assert.Equal((3.02f, "Enemy_1"), (Time.time, foe.tag));
        Assert.Equal(10.667f, X(foe), 3);
        Assert.Contains(foe.name, new[] { "EnemyGo(Clone)", "EnemyRajput(Clone)", "EnemyHorse(Clone)" });
        // Each entry names the foe to wait for, the score set just before, and the expected
        // seconds since the previous foe. The last entry sets the score back to 0 and still
        // expects 1.6 s.
        var spawns = new[] { (2, 1200, 2.5f), (3, 1600, 2f), (4, 0, 1.6f) };
        foreach (var (n, score, gap) in spawns)
        {
            var before = Time.time;
            UiScript.score = score;
            WaitUntil(() => Foe(n));
            Assert.Equal(gap, Time.time - before, 3);
        }
    }

    [Fact]
    public void FoeRunsLeftActsInTheBandClearsItFurtherLeftAndIsDestroyedPastTheView()
    {
        var foe = FirstFoe(0, 0);
        Assert.Equal("EnemyGo(Clone)", foe.name);
        var x = X(foe);
        Do("wait 0.02");
        // 0.06 per frame of 0.02 s is a speed of 3 units per second.
        Assert.Equal(x - 0.06f, X(foe), 4);
        WaitUntil(() => X(foe) < -1);
        Assert.True(On(foe, "Attack"));
        WaitUntil(() => X(foe) <= -5);
        Do("wait 0.02");
        Assert.False(On(foe, "Attack"));
        // x is read every frame before the check, so once the destroyed foe tests false, x holds
        // its last position.
        WaitUntil(() => { x = X(foe); return !foe; });
        Assert.InRange(x, -9, -8.889f);
    }

    [Fact]
    public void FoesPickTheirMoveByKindValueAndScore()
    {
        // With seed 1 at score 250 the first foe jumps when it passes x = -1.1 and leaves the
        // ground faster than 7 units per second.
        var mughal = FirstFoe(250, 1);
        WaitUntil(() => X(mughal) < -1.1f);
        Assert.True(mughal.GetComponent<EnemyScript>().is_jump && On(mughal, "Jump"));
        Assert.True(mughal.GetComponent<Rigidbody2D>().velocity.y > 7);

        var thrower = FirstFoe(150, 0);
        WaitUntil(() => X(thrower) < -1.1f);
        Assert.True(thrower.GetComponent<EnemyScript>().is_scroll && On(thrower, "Scroll"));

        var rajput = FirstFoe(600, 3);
        var x = X(rajput);
        Do("wait 0.02");
        Assert.Equal(x - 0.1f, X(rajput), 4);
        Assert.Equal(("EnemyRajput(Clone)", 8.3f), (rajput.name, rajput.GetComponent<EnemyScript>().jumpforce));
        WaitUntil(() => X(rajput) < -1.1f);
        Assert.True(rajput.GetComponent<EnemyScript>().is_rajJump && On(rajput, "RajJump"));

        var rider = FirstFoe(1200, 1);
        Assert.Equal("EnemyHorse(Clone)", rider.name);
        WaitUntil(() => X(rider) < -1.1f);
        // The rider of seed 1 at score 1200 makes no jump in the same band.
        Assert.False(rider.GetComponent<EnemyScript>().is_jump || On(rider, "HorseJump"));
    }

    [Fact]
    public void FoeTouchingTheHeroTakesALifeAndTheFifthEndsTheGame()
    {
        Launch("Main");
        var player = Get<PlayerScript>("Lachit");
        // Nothing is pressed, so the first foe reaches the hero.
        WaitUntil(() => player.health < 5);
        Assert.Equal("sound: lifeGone", output.Last());
        Assert.False(Get<Image>("Canvas/Health1").enabled);
        Assert.True(Get<Image>("Canvas/Health2").enabled);
        Assert.True(On(player.gameObject, "Life"));
        // Five lives are lost within 20 s (1000 frames), then GameOverScene loads and no Enemy_1
        // is left.
        WaitUntil(() => output.Contains("scene GameOverScene"), 20);
        Assert.Equal(5, output.Count(l => l == "sound: lifeGone"));
        Assert.Null(Foe(1));
    }

    [Fact]
    public void StrikeKillsAFootFoeButNotARiderAndAScrollSparesAHeroInTheAir()
    {
        var foe = FirstFoe(0, 0);
        var player = Get<PlayerScript>("Lachit");
        WaitUntil(() => X(foe) < -2.6f);
        Do("tap", "wait 0.1");
        // A strike when the foe is past x = -2.6 adds 20 to a score of 0 and costs no life.
        Assert.Equal((20, 5, "sound: attackHit"), (UiScript.score, player.health, output.Last()));
        Assert.True(On(foe, "Killed") && On(foe, "IsHit") && On(foe, "DogFall"));

        var rider = FirstFoe(1200, 1);
        player = Get<PlayerScript>("Lachit");
        WaitUntil(() => X(rider) < -2.6f);
        Do("tap", "wait 0.1");
        // The same strike against the rider leaves the score at 1200 and the hero one life down.
        Assert.Equal((1200, 4), (UiScript.score, player.health));

        var thrower = FirstFoe(150, 0);
        player = Get<PlayerScript>("Lachit");
        // Jumping when the thrower reaches x = 0.65 keeps all five lives.
        WaitUntil(() => X(thrower) <= 0.65f);
        Do("up");
        WaitUntil(() => X(thrower) < -4);
        Assert.Equal(5, player.health);
    }

    [Fact]
    public void JumpingOverAFoeAndSlidingUnderAJumpingOneScore()
    {
        var foe = FirstFoe(0, 0);
        WaitUntil(() => X(foe) <= -1.7f);
        Do("up");
        WaitUntil(() => X(foe) < -4.5f);
        // Jumping over the foe scores 10.
        Assert.Equal((10, 5), (UiScript.score, Get<PlayerScript>("Lachit").health));

        foe = FirstFoe(250, 1);
        Do("down");
        WaitUntil(() => X(foe) < -4.5f);
        // Sliding under the jumping foe adds 20: 250 becomes 270.
        Assert.Equal((270, 5), (UiScript.score, Get<PlayerScript>("Lachit").health));
    }

    [Fact]
    public void ScoreRewardsBirdsAndLives()
    {
        Launch("Main");
        Do("wait 0.02");
        var ui = Get<UiScript>("UiManager");
        var player = Get<PlayerScript>("Lachit");
        (float, float)[] Birds()
        {
            // Find returns the first bird still named Bird(Clone). Renaming each one to seen makes
            // the next Find return another, and up to three are taken. The assignment's value is
            // never null, so TakeWhile only tests b.
            var birds = Enumerable.Range(0, 3).Select(_ => GameObject.Find("Bird(Clone)")).TakeWhile(b => b && (b.name = "seen") != null).ToArray();
            return birds.Select(b => ((float)System.Math.Round(b.transform.position.y, 3), b.GetComponent<Rigidbody2D>().velocity.x)).ToArray();
        }
        UiScript.score = 80;
        // A hit adds 20: 80 becomes 100, and one bird appears at y 3 moving left at 2.5.
        ui.incrementScore("Hit");
        Assert.Equal("100", Get<Text>("Canvas/ScoreImg/Score").text);
        Assert.Equal(new[] { (3f, -2.5f) }, Birds());
        UiScript.score = 190;
        // A jump adds 10: 190 becomes 200, and two birds are expected.
        ui.incrementScore("Jump");
        Assert.Equal(new[] { (3f, -2.5f), (4f, -3.5f) }, Birds());

        player.health = 3;
        Get<Image>("Canvas/Health1").enabled = Get<Image>("Canvas/Health2").enabled = false;
        UiScript.score = 980;
        // 980 + 20 = 1000 gives a fourth life and turns Health2 back on, but Health1 stays off.
        ui.incrementScore("Hit");
        Assert.Equal((4, false, true), (player.health, Get<Image>("Canvas/Health1").enabled, Get<Image>("Canvas/Health2").enabled));
        UiScript.score = 1990;
        // 1990 + 10 = 2000 gives the fifth life and turns Health1 on, with no bird this time.
        ui.incrementScore("Jump");
        Assert.Equal((5, true), (player.health, Get<Image>("Canvas/Health1").enabled));
        Assert.Empty(Birds());
    }

    [Fact]
    public void GameOverEntersTheLastScoreInTheHighScoreTableOnce()
    {
        int[] Table() => new[] { 1, 2, 3 }.Select(i => PlayerPrefs.GetInt("HighScore" + i)).ToArray();
        // Each case is a final score and the expected table. The repeated 250 leaves the table as
        // it was, 50 is too low to enter it, and 260 pushes 250 out of third place.
        foreach (var (score, table) in new[] { (250, new[] { 300, 250, 200 }), (250, new[] { 300, 250, 200 }), (400, new[] { 400, 300, 250 }), (50, new[] { 400, 300, 250 }), (260, new[] { 400, 300, 260 }) })
        {
            // The constructor deleted the saved file, so the table reads 0 only on the first case,
            // which writes the starting table; later runs read what the earlier runs saved.
            Launch("GameOverScene", Table()[0] == 0 ? "HighScore1=300\nHighScore2=200\nHighScore3=100" : null);
            UiScript.score = score;
            Do("wait 0.02");
            Assert.Equal(score.ToString(), Get<Text>("Canvas/Score").text);
            Assert.Equal(table, Table());
        }
    }
}
