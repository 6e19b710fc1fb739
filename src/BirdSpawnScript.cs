using UnityEngine;

public class BirdSpawnScript : MonoBehaviour
{
    public GameObject bird;

    // Sends one bird from the right edge of the view across its upper part; UiScript.birdMode picks the height.
    public void MoreBird(float velocity)
    {
        float height = 0.8f;
        if (UiScript.birdMode == 1)
        {
            height = 0.9f;
        }
        GameObject clone = Instantiate(bird);
        clone.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(1.1f, height, 1f));
        clone.GetComponent<Rigidbody2D>().velocity = new Vector2(-velocity, 0);
    }
}
