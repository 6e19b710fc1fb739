/*
 * Controls the runner during play. Start fetches components, resets the score display and applies
 * the saved volume. Update runs the day-night light cycle with its rain and lightning, and applies
 * pause toggles. FixedUpdate checks ground contact, tracks one tagged enemy at a time and awards
 * points through UiScript when that enemy is jumped over or slid under. Jump, Hit and slide are
 * the input entry points that SwipeControl calls, while the do* and onClick* methods switch the
 * pause and quit CanvasGroups. isPauseClicked is a static that makes SwipeControl ignore the tap
 * that pressed pause.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerScript : MonoBehaviour
{

    public CanvasGroup uiConfirmation;  //ui for back button default
    public CanvasGroup uiPause;			//ui for pause menu

    private Rigidbody2D rb;					//creates a reference to the player's Rigidbody2D

    public float jumpforce;					//specifies the force of jumping

    private GameObject arrowPref;			//reference to arrow prefab

    public int health = 5;

    public Sprite pause;
    public Sprite play;
    public Button but_pause;

    public static bool grounded = false;	//check player in on ground or not

    public ParticleSystem rain;
    public ParticleSystem lightning;

    ParticleSystem.EmissionModule emissionModule;
    ParticleSystem.EmissionModule emissionModuleLighting;
    public Light Screenlight;

    public Animator anim;	//access to take animation

    private Animator anim_enemy;
    public bool did_i_hit;
    public bool did_i_slide;

    public Transform groundCheck;
    float groundRadius = 0.2f;	//check runner touches ground or not
    public LayerMask whatIsGround;


    private GameObject ui_mgr;
    private GameObject clone;
    private GameObject music;

    private float coll_width;
    private BoxCollider2D coll;
    private CircleCollider2D cir_coll;
    /// <summary>
    /// Number of the enemy tag being tracked, 1..9, kept in step with MoreEnemyScript's counter.
    /// </summary>
    public int tagInt;
    private bool in_air;

    public AudioClip hitEnemySnd;
    public AudioClip JumpSnd;
    public AudioClip hitSolo;
    public AudioClip SlideSnd;
    public AudioClip LifeGone;
    public AudioClip RainSnd;

    private bool is_enmy_jump;
    private bool is_banged; //check enemy is banged with runner
    private bool enmy_grounded;

    private int volumeState;
    AudioSource source;
    /// <summary>
    /// True while no enemy is tracked; it starts true so the first physics step begins searching.
    /// </summary>
    private bool isDestroy = true;

    private bool isPausePressed;
    private bool isPaused;
    public static bool isPauseClicked;

    private float time;

    /*******DAYNIGHT Conversion******/
    private float maxIntensity = 3f;
    /// <summary>
    /// Never assigned, so it stays 0 and is the floor for dimming.
    /// </summary>
    private float minIntensity;
    private float intensity;
    public static float currIntensity;
    private float count;
    public static bool isDay;
    private bool changeDay;

    private bool slided;
    public Image layout;  //for back button default

    private bool isJumpOverEnemy;
    private float score;
    private float tmp;
    private string tagName;

    GameObject newArrow;

    void Awake()
    {
        music = GameObject.Find("bgMusic");
        source = GetComponent<AudioSource>();
        doConfirmQuitNo();
    }

    /// <summary>
    /// Restores the in-play state: both panels and the layout image are hidden and the pause icon
    /// is shown.
    /// </summary>
    public void doConfirmQuitNo()
    {
        uiConfirmation.alpha = 0;
        uiConfirmation.interactable = false;
        uiConfirmation.blocksRaycasts = false;

        uiPause.alpha = 0;
        uiPause.interactable = false;
        uiPause.blocksRaycasts = false;
        layout.enabled = false;

        but_pause.image.overrideSprite = pause;
    }

    /// <summary>
    /// Backs out of the quit confirmation to the pause menu rather than to play, so the game stays
    /// paused.
    /// </summary>
    public void doNo()
    {
        uiConfirmation.alpha = 0;
        uiConfirmation.interactable = false;
        uiConfirmation.blocksRaycasts = false;

        uiPause.alpha = 1;
        uiPause.interactable = true;
        uiPause.blocksRaycasts = true;
        layout.enabled = false;

        but_pause.image.overrideSprite = play;
    }

    public void doConfirmQuitYes()
    {
        Application.Quit();
    }

    public void doQuit()
    {
        uiPause.alpha = 0;
        uiPause.interactable = false;
        uiPause.blocksRaycasts = false;

        uiConfirmation.alpha = 1;
        uiConfirmation.interactable = true;
        uiConfirmation.blocksRaycasts = true;
    }

    /// <summary>
    /// The pause button stays disabled while the panel is open; Update enables it again when time
    /// scale returns to 1.
    /// </summary>
    public void doPause()
    {
        uiPause.alpha = 1;
        uiPause.interactable = true;
        uiPause.blocksRaycasts = true;
        but_pause.interactable = false;
    }

    void Start()
    {


        // The score object must exist at this hierarchy path and carry a UiScript, or this call
        // throws.
        GameObject scoreRef = GameObject.Find("Canvas/ScoreImg/Score");
        scoreRef.GetComponent<UiScript>().reset();
        ui_mgr = GameObject.Find("UiManager");

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        rb = GetComponent<Rigidbody2D>();				//sets our reference variable to the player's actual Rigidbody2D
        anim = GetComponent<Animator>();				//sets our reference variable to the player's actual Animator
        coll = this.gameObject.GetComponent<BoxCollider2D>();		//gets collider reference for player

        volumeState = PlayerPrefs.GetInt("VolumeState");
        if (volumeState == 0)
        {
            AudioListener.volume = 0;
        }
        else
        {
            AudioListener.volume = 0.5f;
        }
        /*******DAYNIGHT Conversion******/
        emissionModule = rain.emission;
        emissionModuleLighting = lightning.emission;
        // Time scale survives scene loads, so restarting from the pause menu would otherwise stay
        // frozen. The level starts fully lit at intensity 3 with lightning emission off.
        Time.timeScale = 1;
        intensity = maxIntensity;
        isDay = true;
        emissionModuleLighting.rateOverTime = new ParticleSystem.MinMaxCurve(0f);
        /*******ARROW Effect******/
        arrowPref = GameObject.Find("Arrow");


    }

    // Update is called once per frame
    void Update()
    {

        // A cycle starts whenever the score is a multiple of 700, including 0. Intensity then
        // falls 0.05 every 100th frame from 3 until it is at or below 0.05, about 60 steps or
        // 6,000 frames. It then rises 0.05 per 100 frames until it reaches 2.05, about 40 steps,
        // which ends the cycle. Later cycles start from that level, and the timing is counted in
        // frames.
        if (UiScript.score % 700 == 0 && !changeDay)
        {
            changeDay = true;
        }
        if (changeDay)
        {
            count = count + 1;
            if (isDay && count % 100 == 0 && intensity >= minIntensity)
            {
                intensity = intensity - 0.05f;
                if (intensity <= 0.05f)
                {
                    isDay = false;
                    count = 0;
                }
            }
            if (!isDay && count % 100 == 0 && intensity <= maxIntensity)
            {
                intensity = intensity + 0.05f;
                if (intensity >= 2.05f)
                {
                    isDay = true;
                    count = 0;
                    changeDay = false;
                }
            }
        }
        Screenlight.intensity = intensity;
        currIntensity = intensity;

        // Weather changes only while intensity is in 0..1. While dimming, rain grows: 10/s below
        // 1.1, 50 below 0.5, 100 with lightning below 0.3, and 500 below 0.1; lightning emission
        // is set to 1. While brightening it eases off: 100 with lightning above 0.3, 50 with
        // lightning above 0.5, 10 above 0.7, and off above 0.9.
        if (intensity >= 0 && intensity <= 1)
        {
            if (isDay)
            {
                emissionModuleLighting.rateOverTime = new ParticleSystem.MinMaxCurve(1f);
                if (intensity < 0.1f)
                {
                    lightning.Play();
                    emissionModule.rateOverTime = new ParticleSystem.MinMaxCurve(500f);
                }
                else if (intensity < 0.3f)
                {
                    lightning.Play();
                    emissionModule.rateOverTime = new ParticleSystem.MinMaxCurve(100f);
                }
                else if (intensity < 0.5f)
                {
                    emissionModule.rateOverTime = new ParticleSystem.MinMaxCurve(50f);
                }
                else if (intensity < 1.1f)
                {
                    emissionModule.rateOverTime = new ParticleSystem.MinMaxCurve(10f);//enable rain
                }
            }

            else
            {
                if (intensity > 1)
                {
                    intensity = 0;
                }
                else if (intensity > 0.9f)
                {
                    emissionModule.rateOverTime = new ParticleSystem.MinMaxCurve(0f);//disable rain
                }
                else if (intensity > 0.7f)
                {
                    emissionModule.rateOverTime = new ParticleSystem.MinMaxCurve(10f);
                }
                else if (intensity > 0.5f)
                {
                    lightning.Play();
                    emissionModule.rateOverTime = new ParticleSystem.MinMaxCurve(50f);
                }
                else if (intensity > 0.3f)
                {
                    lightning.Play();
                    emissionModule.rateOverTime = new ParticleSystem.MinMaxCurve(100f);
                }
            }
        }
        // Escape, which is also the Android back button, goes through the same toggle as the
        // on-screen pause button.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            onClickPause();
        }

        // The time scale is flipped here, on the frame after the click. On resume the pause button
        // is enabled again.
        if (isPausePressed)
        {
            if (Time.timeScale == 1)
            {
                Time.timeScale = 0;
            }
            else
            {
                Time.timeScale = 1;
                but_pause.interactable = true;
            }
            isPausePressed = false;
        }
    }

    void FixedUpdate()
    {
        grounded = Physics2D.OverlapCircle(groundCheck.position, groundRadius, whatIsGround);	//gets the player to check if on the ground or overlapping it
        // While no enemy is tracked, each physics step tries the next tag once. If no object
        // carries that tag, the counter steps back so the same tag is tried again next step. For
        // example, after Enemy_3 is released, Enemy_4 is looked for until MoreEnemyScript spawns
        // it.
        if (isDestroy)
        {
            /********ENEMY TAG SEARCH***********/
            if (tagInt == 9)
            {
                tagInt = 0;
            }
            tagInt = tagInt + 1;
            tagName = "Enemy_" + tagInt;
            clone = GameObject.FindWithTag(tagName);
            if (clone != null)
            {
                this.isDestroy = false;
            }
            else
            {
                tagInt = tagInt - 1;
            }
        }
        if (clone != null)
        {
            // The tracked clone must carry an EnemyScript; its flags are re-read every physics
            // step.
            is_banged = clone.GetComponent<EnemyScript>().is_banged;
            enmy_grounded = clone.GetComponent<EnemyScript>().grounded;

            /*******ENEMY JUMPED BELOW RUNNER***********/
            if (grounded == false)
            {
                in_air = true;
            }
            // Any step spent off the ground marks a jump. If the enemy's x is then left of the
            // runner's left box edge (runner x minus half the collider width), the enemy's
            // isLifeGone is cleared and the jump-over is flagged for scoring.
            if (in_air == true)
            {
                coll_width = coll.size.x;
                if (clone.transform.position.x < this.gameObject.transform.position.x - (coll_width / 2))
                {
                    clone.GetComponent<EnemyScript>().isLifeGone = false;
                    isJumpOverEnemy = true;
                }
                in_air = false;
            }

            anim.SetBool("Ground", grounded);				//asks if the player is on the ground and checks the 'Jump' bool condition if true/false

            /*******ENEMY AND RUNNER COLLISION BY SLIDE***********/
            if (did_i_slide == true)
            {
                // The enemy's jump flag is latched once it is seen. While the enemy is still right
                // of the runner's left edge, slided records whether it is jumping and unbanged.
                // Once it passes that edge with slided set, "Hit" points are awarded and tracking
                // is released.
                if (!is_enmy_jump)
                {
                    is_enmy_jump = clone.GetComponent<EnemyScript>().is_jump;
                }
                if (clone != null)
                {
                    coll_width = coll.size.x;
                    if (clone.transform.position.x > this.gameObject.transform.position.x - (coll_width / 2))
                    {
                        if ((is_enmy_jump && !is_banged) == true)//running forwarded and jumping both 
                        {
                            slided = true;
                        }
                        else
                        {
                            slided = false;
                        }
                    }
                    if (slided)
                    {
                        if (clone.transform.position.x < this.gameObject.transform.position.x - (coll_width / 2) && (is_enmy_jump && !is_banged) == true)
                        {
                            ui_mgr.GetComponent<UiScript>().incrementScore("Hit");
                            did_i_slide = false;
                            slided = false;
                            isDestroy = true;
                            is_enmy_jump = false;
                        }
                    }
                }
            }

            /*******ENEMY AND RUNNER COLLISION BY HIT***********/
            if (!is_banged && isJumpOverEnemy)
            {
                // A flagged jump-over scores "Jump" points only if the enemy has not banged into
                // the runner. The enemy's isLifeGone is then set back to true.
                if (clone.transform.position.x < this.gameObject.transform.position.x - (coll_width / 2))
                {
                    ui_mgr.GetComponent<UiScript>().incrementScore("Jump");
                    isJumpOverEnemy = false;
                    clone.GetComponent<EnemyScript>().isLifeGone = true;
                }
            }
            // Tracking ends once the enemy is past the runner's left edge, but during a slide the
            // enemy must also be grounded. Setting isDestroy restarts the tag search for the next
            // enemy.
            if (did_i_slide == true)
            {
                if (clone.transform.position.x < this.gameObject.transform.position.x - (coll_width / 2) && enmy_grounded)
                {
                    isDestroy = true;
                    did_i_slide = false;
                    is_enmy_jump = false;
                }
            }
            else if (clone.transform.position.x < this.gameObject.transform.position.x - (coll_width / 2))
            {
                isDestroy = true;
                did_i_slide = false;
                is_enmy_jump = false;
            }


        }

        if (did_i_hit == true)
        {
            // The Hit flag is cleared once the animator is in the hit state, so one tap plays the
            // animation once.
            if (anim.GetCurrentAnimatorStateInfo(0).IsName("LachitHit"))
            {
                did_i_hit = false;
                anim.SetBool("Hit", did_i_hit);
            }

        }
        // The slide ends at 60% of the slide clip's normalized time, and the box collider that
        // slide() disabled is re-enabled.
        if (anim.GetCurrentAnimatorStateInfo(0).IsName("LachitSlide"))
        {
            if (anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.6f)
            {
                anim.SetBool("Slide", false);
                this.gameObject.GetComponent<BoxCollider2D>().enabled = true;
            }
        }

    }

    /// <summary>
    /// newArrow holds the last arrow trigger that touched the runner.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "ArrowTag")
        {
            newArrow = col.gameObject;
            newArrow.layer = 10;
            Debug.Log("arrow");
        }
    }

    /// <summary>
    /// Jumping works only from the ground and never during a slide or hit. The force is added once
    /// on y, then the jump sound plays at half volume.
    /// </summary>
    public void Jump()
    {   // if the player is on the ground
        if (did_i_slide == false && did_i_hit == false)
        {
            if (grounded == true)
            {
                rb.AddForce(new Vector2(0, jumpforce));	//adds to the y axis
                source.PlayOneShot(JumpSnd, 0.5f);
            }
        }
    }

    /// <summary>
    /// Ignored in the air or mid-slide; FixedUpdate clears the flag when the animation starts.
    /// </summary>
    public void Hit()
    {
        if (grounded == true && did_i_slide == false)
        {
            did_i_hit = true;
            anim.SetBool("Hit", did_i_hit);
        }
    }



    /// <summary>
    /// With the box collider disabled, enemies pass through the runner while it slides; FixedUpdate
    /// restores the collider at 60% of the animation.
    /// </summary>
    public void slide()
    {
        if (grounded == true && did_i_hit == false)
        {
            this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            did_i_slide = true;
            anim.SetBool("Slide", did_i_slide);
            source.PlayOneShot(SlideSnd, 0.5f);
        }
    }

    /// <summary>
    /// Alternates paused and playing on each call: it shows the pause panel or hides everything,
    /// swaps the icon, and has Update flip the time scale. isPauseClicked marks the tap so
    /// SwipeControl does not treat it as a hit.
    /// </summary>
    public void onClickPause()
    {
        layout.enabled = true;
        isPausePressed = true;
        isPauseClicked = true;
        if (!isPaused)
        {
            but_pause.image.overrideSprite = play;
            isPaused = true;
            doPause();
        }
        else
        {
            but_pause.image.overrideSprite = pause;
            isPaused = false;
            this.doConfirmQuitNo();
        }
    }

    /// <summary>
    /// Looks up the music object again if the reference was lost, then calls its destroySound
    /// before loading the menu scene.
    /// </summary>
    public void onClickHome()
    {
        if (music == null)//if BGM music already destroied
        {
            music = GameObject.Find("bgMusic");
        }
        music.GetComponent<bgMusicScript>().destroySound();
        SceneManager.LoadScene("Main_menu");
    }

    /// <summary>
    /// Reloading the scene also runs Start again, which resets the time scale to 1.
    /// </summary>
    public void onClickRestart()
    {
        SceneManager.LoadScene("Main");
    }
    /// <summary>
    /// isPaused is true at this point, so after the panels are hidden the toggle takes its resume
    /// branch, and Update sets time scale back to 1.
    /// </summary>
    public void onClickReturn()
    {
        this.doConfirmQuitNo();
        this.onClickPause();

    }


}
