// The start: does the host's part and no more. It registers the scenes that the scripts load by name, building
// the objects that they look up, reference or tag (art, sound and video are blank placeholders), runs frames and
// feeds the touches and keys that the commands give.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public static class Game
{
    /// <summary>
    /// Reset comes first so a repeated Start begins on an empty world; the splash scene is then
    /// built and woken before any frame runs.
    /// </summary>
    public static void Start()
    {
        Engine.Reset();
        Engine.Scenes["Splash"] = SplashScene;
        Engine.Scenes["promo"] = PromoScene;
        // Both names build the same menu.
        Engine.Scenes["LachitScene"] = Engine.Scenes["Main_menu"] = MenuScene;
        Engine.Scenes["Main"] = MainScene;
        Engine.Scenes["GameOverScene"] = GameOverScene;
        // These build nothing: loading one only destroys every object not kept by
        // DontDestroyOnLoad.
        foreach (var blank in new[] { "about", "High_score", "Instruction", "about_us" }) Engine.Scenes[blank] = () => { };
        Engine.Load("Splash");
    }

    public static void Command(string line)
    {
        // A split count of two keeps the rest of the line whole, so "show Main Camera" looks up
        // "Main Camera".
        var words = line.Trim().Split(' ', 2);
        var arg = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            // Each frame adds 0.02 s times timeScale to game time, so seconds become frames at 50
            // a second: "wait 1.5" runs 75. A value that does not parse falls through to the help
            // line; a negative one runs no frames.
            case "wait" when float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds):
                Frames((int)Math.Round(seconds * 50));
                break;
            case "tap": Swipe(0); break;
            case "up": Swipe(300); break;
            case "down": Swipe(-300); break;
            case "back":
                Input.keysUp.Enqueue(KeyCode.Escape);
                Frames(1);
                break;
            case "click":
                // The bool test fails for a missing or destroyed Button; Press still does nothing
                // under a CanvasGroup that is not interactable.
                var button = GameObject.Find(arg)?.GetComponent<Button>();
                if (button) button.Press();
                else Engine.Print("no button " + arg);
                break;
            case "show": Show(arg); break;
            default: Engine.Print("commands: wait SECONDS, tap, up, down, back, click NAME, show NAME"); break;
        }
    }

    static void Frames(int count)
    {
        // Stops early once a script sets Engine.quit, which also ends the reading loop in Program.
        for (var i = 0; i < count && !Engine.quit; i++) Engine.Frame();
    }

    // A touch that begins at the middle of the screen and ends dy pixels higher a frame later.
    public static void Swipe(float dy)
    {
        // tap passes 0, so its touch ends where it began; up and down move it 300 pixels over two
        // frames, 0.04 s at timeScale 1.
        Input.touches.Enqueue(new Touch { phase = TouchPhase.Began, position = new Vector2(960, 540) });
        Input.touches.Enqueue(new Touch { phase = TouchPhase.Ended, position = new Vector2(960, 540 + dy) });
        Frames(2);
    }

    // The object's components and their public fields, as the engine's inspector shows them.
    static void Show(string name)
    {
        var o = GameObject.Find(name);
        if (!o)
        {
            Engine.Print("no object " + name);
            return;
        }
        Engine.Print($"{o.name}: tag {o.tag}, layer {o.layer}");
        foreach (var c in o.GetComponents<Component>())
        {
            // Only public fields, without the name that UnityEngine.Object declares and the header
            // line prints; a Transform lists position, rotation and its parent by name.
            var fields = c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => f.DeclaringType != typeof(UnityEngine.Object));
            Engine.Print($"  {c.GetType().Name}: " + string.Join(", ", fields.Select(f => f.Name + " " + Text(f.GetValue(c)))));
        }
    }

    /// <summary>
    /// Floats keep at most three decimals, so 0.1f prints as 0.1; a dictionary shows just its keys,
    /// so an Animator's bools prints like [Hit Slide].
    /// </summary>
    static string Text(object value) => value switch
    {
        null => "null",
        float f => f.ToString("0.###", CultureInfo.InvariantCulture),
        IDictionary d => "[" + string.Join(" ", d.Keys.Cast<object>()) + "]",
        _ => value.ToString()
    };

    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0)
    {
        // The constructor adds the object to the world along with its Transform.
        var o = new GameObject(name);
        o.transform.parent = parent;
        o.transform.position = new Vector3(x, y, 0);
        return o;
    }

    /// <summary>
    /// A bare named object standing for art or sound; it is not a GameObject, so it never enters
    /// the world.
    /// </summary>
    static T Asset<T>(string name) where T : UnityEngine.Object, new() => new T { name = name };

    static Button MakeButton(string name, Transform parent, Action onClick)
    {
        var o = Make(name, parent);
        // Added before the Button so that Button.image finds it.
        o.AddComponent<Image>();
        var button = o.AddComponent<Button>();
        button.onClick = onClick;
        return button;
    }

    static CanvasGroup Group(string name, Transform parent, params (string name, Action onClick)[] buttons)
    {
        // Setting the group's interactable to false disables every button under it, since Press
        // checks each parent.
        var group = Make(name, parent).AddComponent<CanvasGroup>();
        foreach (var b in buttons) MakeButton(b.name, group.transform, b.onClick);
        return group;
    }

    static void SplashScene()
    {
        // Engine.Load holds back Awake until the builder returns, so fields set after
        // AddComponent, such as splashImage, are in place when the scripts wake.
        Make("Splash").AddComponent<SOLSATO_script>().splashImage = Make("SplashImage").AddComponent<Image>();
    }

    static void PromoScene()
    {
        var o = Make("Promo");
        var promo = o.AddComponent<PromoScript>();
        promo.image = o.AddComponent<RawImage>();
        // prepareTime stays 0, so Prepare readies the clip at once; it then plays for 150 frames
        // at timeScale 1.
        promo.videoToPlay = new VideoClip { name = "promo", length = 3 };
    }

    static void MenuScene()
    {
        var canvas = Make("Canvas").transform;
        var menu = Make("Menu").AddComponent<Menu_script>();
        menu.volume_on = Asset<Sprite>("volume_on");
        menu.volume_off = Asset<Sprite>("volume_off");
        menu.layout = Make("Layout", canvas).AddComponent<Image>();
        // Each handler is a method of this menu instance, bound to it when the delegate is made.
        menu.b1 = MakeButton("Play", canvas, menu.play_game);
        menu.b2 = MakeButton("HighScore", canvas, menu.high_score);
        menu.b3 = MakeButton("About", canvas, menu.about);
        menu.b4 = MakeButton("Instruction", canvas, menu.onInstruction);
        menu.b5 = MakeButton("AboutUs", canvas, menu.onAboutUs);
        // One button fills both b6 and but_volume, so a change through either field shows in the
        // other.
        menu.b6 = menu.but_volume = MakeButton("Sound", canvas, menu.Click);
        menu.b7 = MakeButton("Quit", canvas, menu.doQuit);
        // Invite and Exit are not kept on the menu; only a click command reaches them.
        MakeButton("Invite", canvas, menu.inviteGame);
        MakeButton("Exit", canvas, menu.exit_game);
        menu.uiConfirmation = Group("Confirmation", canvas, ("Yes", menu.doConfirmQuitYes), ("No", menu.doConfirmQuitNo));
        var music = Make("bgMusic");
        // The clip is set before Load wakes the object, so playOnAwake plays it and prints its
        // sound line.
        music.AddComponent<AudioSource>().clip = Asset<AudioClip>("bgMusic");
        music.AddComponent<bgMusicScript>();
    }

    static void MainScene()
    {
        var camera = Make("Main Camera");
        // Camera.main finds the first object with this tag.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        var ground = Make("Ground", null, 0, -4);
        // Layer 8 gives the mask 1 << 8, which is 256, used by whatIsGround here and in Enemy.
        ground.layer = 8;
        ground.AddComponent<BoxCollider2D>().size = new Vector2(40, 2);
        Layer("Background").AddComponent<BackgrndScript>().speed = 0.1f;
        Layer("Hills").AddComponent<HillsScript>().speed = 0.2f;
        Layer("Ghar").AddComponent<GharScript>().speed = 0.4f;
        Layer("Clouds").AddComponent<cloudScript>().speed = 0.05f;

        var hero = Make("Lachit", null, -3.5f, -3);
        hero.tag = "PlayerTag";
        hero.AddComponent<Rigidbody2D>().gravityScale = 2;
        var box = hero.AddComponent<BoxCollider2D>();
        box.offset = new Vector2(0, 0.75f);
        box.size = new Vector2(0.6f, 1.5f);
        var circle = hero.AddComponent<CircleCollider2D>();
        circle.offset = new Vector2(0, 0.3f);
        circle.radius = 0.3f;
        var animator = hero.AddComponent<Animator>();
        // A state starts 0.2 s after its bool turns on; with length 1, Slide set at 1 s enters
        // LachitSlide at 1.2 s and reaches normalizedTime 1 at 2.2 s.
        animator.AddState("LachitHit", "Hit", 0.3f);
        animator.AddState("LachitSlide", "Slide", 1);
        animator.AddState("LachitLife", "Life", 0.5f);
        hero.AddComponent<AudioSource>();
        var player = hero.AddComponent<PlayerScript>();
        player.jumpforce = 600;
        player.anim = animator;
        player.groundCheck = hero.transform;
        player.whatIsGround = 1 << ground.layer;
        player.rain = Make("Rain").AddComponent<ParticleSystem>();
        player.lightning = Make("Lightning").AddComponent<ParticleSystem>();
        player.Screenlight = Make("Light").AddComponent<Light>();
        player.hitEnemySnd = Asset<AudioClip>("hitEnemySnd");
        player.JumpSnd = Asset<AudioClip>("JumpSnd");
        player.hitSolo = Asset<AudioClip>("hitSolo");
        player.SlideSnd = Asset<AudioClip>("SlideSnd");
        player.LifeGone = Asset<AudioClip>("LifeGone");
        player.RainSnd = Asset<AudioClip>("RainSnd");
        player.pause = Asset<Sprite>("pause");
        player.play = Asset<Sprite>("play");

        var swipe = Make("SwipeControl").AddComponent<SwipeControl>();
        swipe.player = hero;
        swipe.maxTime = 0.5f;
        swipe.minSwipeDist = 100;

        var canvas = Make("Canvas").transform;
        // Its path for click or show is Canvas/ScoreImg/Score.
        var score = Make("Score", Make("ScoreImg", canvas).transform);
        var text = score.AddComponent<Text>();
        var health = Enumerable.Range(1, 4).Select(i => Make("Health" + i, canvas).AddComponent<Image>()).ToArray();
        // Both UiScripts, on Score and on UiManager, share one Text and one set of four images.
        foreach (var o in new[] { score, Make("UiManager") })
        {
            var ui = o.AddComponent<UiScript>();
            ui.scoreText = text;
            (ui.health1, ui.health2, ui.health3, ui.health4) = (health[0], health[1], health[2], health[3]);
        }
        player.layout = Make("Layout", canvas).AddComponent<Image>();
        player.but_pause = MakeButton("Pause", canvas, player.onClickPause);
        player.uiPause = Group("PauseMenu", canvas, ("Return", player.onClickReturn), ("Restart", player.onClickRestart),
            ("Home", player.onClickHome), ("Quit", player.doQuit));
        player.uiConfirmation = Group("Confirmation", canvas, ("Yes", player.doConfirmQuitYes), ("No", player.doNo));

        var more = Make("MoreEnemy").AddComponent<MoreEnemyScript>();
        // Each enemy is a prefab, out of the world: it neither wakes nor runs until Instantiate
        // copies it.
        more.EnemyGo = Enemy("EnemyGo");
        more.EnemyDog = Enemy("EnemyDog");
        more.EnemyHorse = Enemy("EnemyHorse");
        more.EnemyRajput = Enemy("EnemyRajput");
        var bird = Make("Bird");
        bird.AddComponent<Rigidbody2D>().gravityScale = 0;
        // The bird leaves the world as a template the same way, for BirdSpawnScript to copy.
        Make("BirdSpawnner").AddComponent<BirdSpawnScript>().bird = Engine.Prefab(bird);

        var arrow = Make("Arrow", null, 4, -0.5f);
        arrow.tag = "ArrowTag";
        arrow.AddComponent<Rigidbody2D>().velocity = new Vector2(-9, 2);
        arrow.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.1f);
        arrow.AddComponent<ArrowShoot>();
    }

    static GameObject Layer(string name)
    {
        var o = Make(name);
        // Its Material's offset is what show prints for the Renderer.
        o.AddComponent<Renderer>();
        return o;
    }

    static GameObject Enemy(string name)
    {
        var o = Make(name);
        o.AddComponent<Rigidbody2D>();
        var box = o.AddComponent<BoxCollider2D>();
        box.offset = new Vector2(0, 0.7f);
        box.size = new Vector2(0.8f, 1.4f);
        o.AddComponent<Animator>();
        o.AddComponent<AudioSource>();
        var enemy = o.AddComponent<EnemyScript>();
        enemy.jumpforce = 8;
        enemy.groundCheck = o.transform;
        // Hard-coded to the ground's layer 8 in MainScene; the two must change together.
        enemy.whatIsGround = 1 << 8;
        enemy.lifeGone = Asset<AudioClip>("lifeGone");
        enemy.soloHit = Asset<AudioClip>("soloHit");
        enemy.attackHit = Asset<AudioClip>("attackHit");
        return Engine.Prefab(o);
    }

    static void GameOverScene()
    {
        // Its path is Canvas/Score, with the UiScript and the Text on one object.
        var score = Make("Score", Make("Canvas").transform);
        score.AddComponent<UiScript>().scoreText = score.AddComponent<Text>();
    }
}
