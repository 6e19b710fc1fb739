/*
 * Keeps a running score, ranks it into three saved high scores, and uses score changes to spawn
 * birds and restore health. Start places the current score in the top three PlayerPrefs entries,
 * incrementScore runs on each player action and calls BirdSpawnScript and PlayerScript, and reset
 * sets the score back to zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiScript : MonoBehaviour
{
    static public int birdMode;
    /// <summary>
    /// Static, so it keeps its value when this component is recreated, and Start ranks whatever
    /// score it holds.
    /// </summary>
    static public int score=0;

    public Text scoreText;
    private int high1;
    private int high2;
    private int high3;
    private int level;
    private int health;
    public Image health2;
    public Image health3;
    public Image health4;
    public Image health1;
    private GameObject birdSpawner;
    private GameObject plyr;
    private bool isFly;
    private int prev_Score;
    private int noOfBirds;


    // Start is called before the first frame update
    void Start()
    {
        plyr= GameObject.Find("Lachit");
        birdSpawner= GameObject.Find("BirdSpawnner");
        scoreText.text = score.ToString();
        high1 = PlayerPrefs.GetInt("HighScore1", high1);
        high2 = PlayerPrefs.GetInt("HighScore2", high2);
        high3 = PlayerPrefs.GetInt("HighScore3", high3);

        // A score equal to any saved entry is skipped. A score below all three leaves level at 0,
        // so nothing is saved.
        if (score != high1 && score != high2 && score != high3)
        {
            if (score >= high1)
            {
                level = 1;
            }
            else if (score >= high2)
            {
                level = 2;
            }
            else if (score >= high3)
            {
                level = 3;
            }

            // Lower entries move down one place. With high scores 500, 300, 100 and a score of
            // 400, level is 2 and the list becomes 500, 400, 300.
            if (level == 1)
            {
                high3 = high2;
                high2 = high1;
                high1 = score;
                PlayerPrefs.SetInt("HighScore1", high1);
                PlayerPrefs.SetInt("HighScore2", high2);
                PlayerPrefs.SetInt("HighScore3", high3);
            }
            else if (level == 2)
            {
                high3 = high2;
                high2 = score;
                PlayerPrefs.SetInt("HighScore2", high2);
                PlayerPrefs.SetInt("HighScore3", high3);
            }
            else if (level == 3)
            {
                high3 = score;
                PlayerPrefs.SetInt("HighScore3", high3);
            }
        }
    }

    public void incrementScore(string player_move)
    {
        isFly = false;
        if(player_move == "Jump")
            score += 10;
        if(player_move == "Hit")
            score += 20;
        // Any other string adds nothing, but the display and the checks below still run.
        if (player_move == string.Empty)
            score += 100;
        scoreText.text = score.ToString();
        // Birds spawn only at exactly 100 and 200, or on every increment above 300 while
        // currIntensity is 2.
        if(score == 100)
        {
            noOfBirds = 1;
            isFly = true;
        } 
        else if(score == 200)
        {
            noOfBirds = 2;
            isFly = true;
        }
        else if(score > 300 && PlayerScript.currIntensity == 2)
        {
            isFly = true;
            noOfBirds = 2;
        }
        if(isFly)
        {
            // Raised before each spawn, so two birds get 2.5 and 3.5, and birdMode alternates 0,
            // 1.
            float velocity = 1.5f;
            for(int i=0;i<noOfBirds;i++)
            {
                velocity = velocity + 1;
                if(i%2 == 0)
                    birdMode = 0;
                else 
                    birdMode = 1;
                birdSpawner.GetComponent<BirdSpawnScript>().MoreBird(velocity);
            }
        }
        // prev_Score blocks another restore until the score has risen more than 100 since the last
        // one.
        if(score%1000 == 0 && score-prev_Score>100)
        {
            prev_Score = score;
            health = plyr.GetComponent<PlayerScript>().health;
            // Health is capped at 5. Each new value enables its matching icon, from health1 for 5
            // down to health4 for 2.
            if(health<=4)
            {
                health++;
                plyr.GetComponent<PlayerScript>().health = health;
                if(health==5)
                    health1.enabled = true;
                else if(health==4)
                    health2.enabled = true;
                else if(health==3)
                    health3.enabled = true;
                else if(health==2)
                    health4.enabled = true;
            }
        }
    }

    public void reset()
    {
        score = 0;
    }
}
