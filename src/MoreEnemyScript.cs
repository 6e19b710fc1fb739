/*
 * Spawns enemies on a self-rescheduling timer. Start queues the first MoreEnemy after 3 seconds.
 * Each MoreEnemy picks a prefab from a pool that depends on UiScript.score, places it, and calls
 * ScheduleNextEnemy, which shortens the delay as the score climbs and queues the next call. Clones
 * are tagged Enemy_1 to Enemy_9 in a cycle, the same sequence PlayerScript walks to find the enemy
 * it tracks. GameOver cancels the pending spawn and loads the game-over scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MoreEnemyScript : MonoBehaviour
{
    public GameObject EnemyGo;
    public GameObject EnemyDog;
    public GameObject EnemyHorse;
    public GameObject EnemyRajput;
    float EnemyInSecond = 3f;	//represents how quick next enemy comes
    private int reset;
    int enemyRoll;
    int tagInt;
    private void Start()
    {
        Invoke("MoreEnemy", EnemyInSecond);
    }
    private void MoreEnemy()
    {
        // Wraps the counter so tags run 1..9: the spawn after Enemy_9 gets Enemy_1.
        if (tagInt == 9)
        {
            tagInt = 0;
        }
        tagInt = tagInt + 1;
        GameObject clone;
        Vector3 start = Camera.main.ViewportToWorldPoint(new Vector3(0f, 0.30f, 1f));// left end of the spawn line
        Vector3 end = Camera.main.ViewportToWorldPoint(new Vector3(1.10f, 0.30f, 1f));// right end, past the view's edge

        // Integer Random.Range excludes the upper bound, so the roll is 1..399 and its remainder
        // picks the prefab. For example, roll 7 gives 7 % 4 == 3, a dog above 1000 points, and 7 %
        // 3 == 1, a Rajput between 501 and 1000.
        enemyRoll = UnityEngine.Random.Range(1, 400);
        if (UiScript.score > 1600)
        {
            if (enemyRoll % 4 == 3)
            {
                clone = Instantiate(EnemyDog);
            }
            else if (enemyRoll % 4 == 2)
            {
                clone = Instantiate(EnemyRajput);
            }
            else if (enemyRoll % 4 == 1)
            {
                clone = Instantiate(EnemyGo);
            }
            else
            {
                clone = Instantiate(EnemyHorse);
            }
        }
        else if (UiScript.score > 1000)
        {
            if (enemyRoll % 4 == 3)
            {
                clone = Instantiate(EnemyDog);
            }
            else if (enemyRoll % 4 == 2)
            {
                clone = Instantiate(EnemyRajput);
            }
            else if (enemyRoll % 4 == 1)
            {
                clone = Instantiate(EnemyGo);
            }
            else
            {
                clone = Instantiate(EnemyHorse);
            }
        }
        else if (UiScript.score > 500)
        {
            if (enemyRoll % 3 == 2)
            {
                clone = Instantiate(EnemyHorse);
            }
            else if (enemyRoll % 3 == 1)
            {
                clone = Instantiate(EnemyRajput);
            }
            else
            {
                clone = Instantiate(EnemyGo);
            }
        }
        else if (UiScript.score > 300)
        {
            if (enemyRoll % 2 == 0)
            {
                clone = Instantiate(EnemyGo);
            }
            else
            {
                clone = Instantiate(EnemyRajput);
            }
        }
        else
        {
            clone = Instantiate(EnemyGo);
        }
        string tagName = "Enemy_" + tagInt;
        clone.tag = tagName;
        // The spawn x is the right endpoint, 1.10 of the viewport width and so outside the view.
        // Both endpoints come from viewport y 0.30 at the same depth, so the random height is
        // drawn between their two y values.
        clone.transform.position = new Vector3(end.x, UnityEngine.Random.Range(start.y, end.y), end.z);
        ScheduleNextEnemy();
    }

    /// <summary>
    /// The delay is 3 s up to 500 points, 2.5 s above 500, 2 s above 1000 and 1.6 s above 1500. The
    /// field is only ever lowered here, so it keeps its last value if no branch matches.
    /// </summary>
    private void ScheduleNextEnemy()
    {
        if (UiScript.score > 1500)
        {
            EnemyInSecond = 1.6f;
        }
        else if (UiScript.score > 1000)
        {
            EnemyInSecond = 2f;
        }
        else if (UiScript.score > 500)
        {
            EnemyInSecond = 2.5f;
        }
        Invoke("MoreEnemy", EnemyInSecond);
    }

    public void GameOver()
    {
        CancelInvoke("MoreEnemy");
        SceneManager.LoadScene("GameOverScene");
    }
}
