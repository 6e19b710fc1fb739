/*
 * Makes the renderer's texture drift horizontally with elapsed time and applies the stored
 * VolumeState value, as muted or half volume, to the listener.
 */
using UnityEngine;

public class GharScript : MonoBehaviour {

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
        // This uses Time.time rather than per-frame steps, so the offset after t seconds is t
        // times speed, e.g. 1.5 after 3 seconds at 0.5.
        Vector2 offset = new Vector2(Time.time * speed, 0);
        rend.material.mainTextureOffset = offset;
	}
}
