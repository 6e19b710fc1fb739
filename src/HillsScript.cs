/*
 * Scrolls this layer's texture in step with elapsed time and sets global volume to 0 or 0.5 from
 * the saved VolumeState setting.
 */
using UnityEngine;

public class HillsScript : MonoBehaviour {

	public Renderer rend;
    public float speed = 0.5f;
	// Use this for initialization
	void Start () {
		// A missing VolumeState key reads as 0, so any nonzero saved value gives volume 0.5.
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
        Vector2 offset = new Vector2(Time.time * speed, 0);
        rend.material.mainTextureOffset = offset;
	}
}
