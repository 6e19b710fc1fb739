/*
 * Drives one approaching foe. It slides left at a score-dependent speed and, inside a fixed
 * horizontal band near the hero, picks an attack, a scroll throw or a jump. Further left it clears
 * those animation flags, and past the camera's left edge it is destroyed. The random value from
 * Start fixes its choice. On touching the hero, the hero's did_i_hit flag decides the outcome: a
 * strike plays a fall or death animation and adds score through the UiManager, otherwise the
 * hero's health drops, a life icon is hidden, and at zero MoreEnemy's GameOver is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyScript : MonoBehaviour {
	private Animator anim;
	private Animator plyrAnim;
	private bool hit;
	private float speed;
	private float groundRadius = 0.2f;
	private GameObject moreEnemy;
	private GameObject plyr, ui_mgr;
	private Image health1, health2, health3, health4;
	private int health;
	public float jumpforce;
	Rigidbody2D rb;
	public LayerMask whatIsGround;
	public Transform groundCheck;
	public bool grounded;
	public bool is_jump;
	public bool is_banged;
	public bool is_scroll;
	public bool is_rajJump;
	public bool is_horseattck;
	bool is_jumpDeath, is_scrollDeath;
	bool is_playing;
	int value,rem_value;
	bool is_attack, is_rajput, is_mughal, is_horse, is_dog;
	public AudioClip lifeGone;
	public AudioClip soloHit;
	public AudioClip attackHit;
	AudioSource source;
	public bool isLifeGone;
	// Use this for initialization
	void Start () {
		ui_mgr = GameObject.Find("UiManager");
		plyr = GameObject.Find("Lachit");
		moreEnemy = GameObject.Find("MoreEnemy");

		health1 = GameObject.Find("Canvas/Health1").GetComponent<Image>();
		health2 = GameObject.Find("Canvas/Health2").GetComponent<Image>();
		health3 = GameObject.Find("Canvas/Health3").GetComponent<Image>();
		health4 = GameObject.Find("Canvas/Health4").GetComponent<Image>();
		plyrAnim = plyr.GetComponent<Animator>();
		speed = 3.0f;
		anim = GetComponent<Animator>();
		rb = GetComponent<Rigidbody2D>();
		// The integer Range excludes its top, so value is 1 to 254; its remainder by 2 or 3 later
		// picks the action, e.g. 9 throws a scroll at score 220 or more because 9%3 is 0.
		value = UnityEngine.Random.Range(1,255);
		// The kind comes from the prefab's clone name; any name not matched here is treated as a
		// rajput.
		if(gameObject.name == "EnemyGo(Clone)")
		{
			is_mughal = true;
		}
		else if(gameObject.name == "EnemyDog(Clone)")
		{
			is_dog = true;
		}
		else if(gameObject.name == "EnemyHorse(Clone)")
		{
			is_horse = true;
		}
		else
		{
			is_rajput = true;
		}

		// Tiers are tested highest first, so a score of 700 gives speed 5 and jumpforce 8.3.
		if(UiScript.score > 1600)
		{
			speed = 6;
			jumpforce = 8.0f;
		}
		else if(UiScript.score > 1000)
		{
			speed = 5.5f;
			jumpforce = 8.3f;
		}
		else if(UiScript.score > 500)
		{
			speed = 5.0f;
			jumpforce = 8.3f;
		}
		else if(UiScript.score > 300)
		{
			speed = 4.0f;
			jumpforce = 8.3f;
		}
		else
		{
			// At score 300 or below, speed stays 3 and jumpforce keeps its Inspector value, and
			// every kind is also flagged mughal, so it uses the mughal actions too.
			is_mughal = true;
		}

		if(is_rajput)
		{
			anim.SetBool("RajRun",true);
		}
		if(is_horse)
		{
			anim.SetBool("HorseRun",true);
		}
		if(is_dog)
		{
			anim.SetBool("Dog",true);
		}
	}
	/// <summary>
	/// Awake runs before Start and before any trigger, so source is ready when a contact sound
	/// plays.
	/// </summary>
	void Awake()
	{
		source = GetComponent<AudioSource>();
	}
	void FixedUpdate () {
		grounded = 	Physics2D.OverlapCircle(groundCheck.position,groundRadius,whatIsGround);
		// Every live foe runs this check, which clears the hero's Life flag once the LachitLife
		// state is at least halfway through.
		if(plyrAnim.GetCurrentAnimatorStateInfo(0).IsName("LachitLife"))
	 	{
			if(plyrAnim.GetCurrentAnimatorStateInfo(0).normalizedTime>=0.5f)
			{
					plyrAnim.SetBool("Life", false);
			}
		}
		// At the default 0.02 s fixed step this is about speed units per second; at speed 3 it
		// moves 0.06 per step.
		transform.position = new Vector3(transform.position.x - speed*0.02f, transform.position.y, transform.position.z);
		Vector3 worldLeft = Camera.main.ViewportToWorldPoint (Vector3.zero);
		if(transform.position.x < worldLeft.x)
		{
			Destroy(gameObject);
		} 
		// The band is 0.5 wide and a foe moves at most 0.12 per step, so it stays in the band for
		// several steps, and flags such as is_jump keep the jump to one.
		if(gameObject.transform.position.x<-1.0f && gameObject.transform.position.x>-1.5f)
 		{ // enemy is in range
				if(is_mughal)
				{
					// Below score 100 every mughal-flagged foe attacks; from 100 to 219 an even
					// value throws a scroll and an odd one attacks.
					if(UiScript.score < 100 && is_mughal)
					{
						anim.SetBool("Attack",true);
						is_attack = true;
					}
					else if(UiScript.score < 220)
					{
						if(value%2 == 0)
						{
							anim.SetBool("Scroll", true);//for a scroll attack
							is_scroll = true;
							is_scrollDeath = true;
						}
						else
						{
							anim.SetBool("Attack",true);
							is_attack = true;
						}
					}
					else if( UiScript.score >= 220)
					{ 
						if(value%3 == 0)
						{
							anim.SetBool("Scroll", true);//for a scroll attack
							is_scroll = true;
							is_scrollDeath = true;
						}
						else if(value%3 == 1)
						{
							anim.SetBool("Attack",true);
							is_attack = true;
						}
						else if(!is_jump)
						{
							// Upward velocity is set only while grounded, but the Jump animation
							// flag is set either way.
							if(grounded)
							{
								Vector2 vel = rb.velocity;
								vel.y = jumpforce;
								rb.velocity = vel;
								is_jump = true;
								is_jumpDeath = true;
							}
							anim.SetBool("Jump",true);
						}
					}
				}
				if(is_rajput)
				{
					// Together these conditions mean a rajput jumps only at score 550 or more with
					// an even value, and otherwise just runs past.
					if(UiScript.score > 400)
					{
						if(UiScript.score >= 550 && value%2 == 0)
						{
							if(!is_jump)
							{
								if(grounded)
								{
									Vector2 vel = rb.velocity;
									vel.y = jumpforce;
									rb.velocity = vel;
									is_jump = true;
								}
							}
							anim.SetBool("RajJump",true);
							is_rajJump = true;
						}
					}
				}

				if(is_horse)
				{
					if(UiScript.score > 800)
					{
						// A rider jumps only above score 1500 with an even value.
						if(UiScript.score > 1500 && value%2 == 0)
						{
							if(!is_jump)
							{
								if(grounded)
								{
									Vector2 vel = rb.velocity;
									vel.y = jumpforce;
									rb.velocity = vel;
									is_jump = true;
								}
							}
							anim.SetBool("HorseJump",true);
						}
					}
				}
		}
		else if(gameObject.transform.position.x <= -5.0f)
		{
			if(is_attack == true)
			{
				anim.SetBool("Attack",false); // attack of mughal exit
				is_attack = false;
			}
			if(grounded )
			{
				anim.SetBool("Jump",false);//for Jump exit
			}
			if(gameObject.transform.position.x <= -6.0f)
			{
				anim.SetBool("Scroll",false);//for a scroll attack exit
				is_scroll = false;
			}
			if(is_rajJump == true)
			{
				is_rajJump = false;
				anim.SetBool("RajJump",false);//rajput jump false
			}
		}
	}
	void OnTriggerEnter2D(Collider2D col)
	{
		
		// Any contact with the hero moves this foe to layer 10.
		if(col.tag == "PlayerTag")
		{
			gameObject.layer = 10;
			hit = plyr.GetComponent<PlayerScript>().did_i_hit;
			// A rider always takes the else branch, so contact with one costs a life even when
			// did_i_hit is set.
			if(hit == true && !is_horse)
			{
				source.PlayOneShot(attackHit, 0.5f);
				if(!is_rajput)
				{
					// A foe that jumped or threw a scroll plays Death and clears both flags; any
					// other foe gets Killed, IsHit and DogFall together.
					if(is_jumpDeath == true || is_scrollDeath == true)
					{
						anim.SetBool("Death",true);
						is_jumpDeath = is_scrollDeath = false;
					}
					else
					{
						anim.SetBool("Killed",true);
						anim.SetBool("IsHit",true);
						anim.SetBool("DogFall",true);
					}
				}
				else
				{
					anim.SetBool("RajFall",true);
				}
				ui_mgr.GetComponent<UiScript>().incrementScore("Hit");
				is_banged = false;
			}
			else 
			{// the player has been hit by the enemy
				// While this foe's scroll flag is set, a hero who is in the air is spared.
				if(is_scroll == true && !PlayerScript.grounded)
				{//if scrolls are coming and player is not grounded 
					//player does not die
				}
				else
				{
					isLifeGone = true;
					plyrAnim.SetBool("Life",true);
					is_banged = true;
					source.PlayOneShot(lifeGone, 0.5f);
					// PlayerScript holds the count, so it is read, decremented here and written
					// back.
					health = plyr.GetComponent<PlayerScript>().health;
					gameObject.layer = 10;
					health--;
					plyr.GetComponent<PlayerScript>().health = health;
					
					// Health 4 after the hit hides the first icon, 3 the second, and so on;
					// starting from 5, the fifth hit reaches 0, and any value outside 1 to 4 calls
					// GameOver.
					if(health == 4)
					{
						health1.enabled = false;
					}
					else if(health == 3)
					{
						health2.enabled = false;
					}
					else if(health == 2)
					{
						health3.enabled = false;
					}
					else if(health == 1)
					{
						health4.enabled = false;
					}
					else
					{
						moreEnemy.GetComponent<MoreEnemyScript>().GameOver();
					}
				}
			}	
		}
	}
}
