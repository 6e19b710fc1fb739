/*
 * Slides the attached texture horizontally as time passes, after setting global volume from the
 * saved VolumeState value.
 */
using UnityEngine;

public class cloudScript : MonoBehaviour {

	public Renderer rend;
    public float speed = 0.5f;
	// Use this for initialization
	void Start () {
		int volumeState = PlayerPrefs.GetInt("VolumeState");
        // PlayerPrefs returns 0 for an absent VolumeState key, so sound stays muted until a
        // nonzero value is saved.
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
        Vector2 offset = new Vector2(Time.time * speed, 0);
        rend.material.mainTextureOffset = offset;
	}
}
