/*
 * Scrolls this renderer's texture sideways over time and applies the saved sound setting to the
 * global listener volume.
 */
using UnityEngine;

public class BackgrndScript : MonoBehaviour {

	public Renderer rend;
    public float speed = 0.5f;
	// Use this for initialization
	void Start () {
		int volumeState = PlayerPrefs.GetInt("VolumeState");
        if (volumeState == 0)
        {
            AudioListener.volume = 0.0f;
        }
        else
        {
            AudioListener.volume = 0.5f;
        }
		rend = GetComponent<Renderer>();
	}
	
	// Update is called once per frame
	void Update () {
		// The offset is taken from total elapsed time, so at speed 0.5 it is 5 after 10 seconds.
		Vector2 offset = new Vector2(Time.time * speed, 0);
        rend.material.mainTextureOffset = offset;
	}
}
