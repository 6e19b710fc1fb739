using UnityEngine;

public class bgMusicScript : MonoBehaviour
{
    // Keeps the music playing across scene loads.
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void destroySound()
    {
        Destroy(gameObject);
    }
}
