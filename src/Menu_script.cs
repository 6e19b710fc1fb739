/*
 * Drives the main menu. Start restores the saved "VolumeState" into the volume button's sprite and
 * into AudioListener.volume. The public methods are button handlers that change scenes, quit,
 * toggle and save the volume, or open an Android share sheet. doQuit and doConfirmQuitNo are
 * mirror images: one shows the confirmation CanvasGroup and the layout image and disables the
 * seven menu buttons, the other reverses all of it, so only one set of controls takes input at a
 * time.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Menu_script : MonoBehaviour
{
    public Sprite volume_on;
    public Sprite volume_off;
    public Button but_volume;
    private int volumeState;   //1 means unmute and 0 means mute
    public CanvasGroup uiConfirmation;
    public Button b1;
    public Button b2;
    public Button b3;
    public Button b4;
    public Button b5;
    public Button b6;
    public Button b7;
    public Image layout;
    // Use this for initialization
    void Start()
    {
        // GetInt returns 0 for an unset key, so a missing value starts the menu muted; any nonzero
        // value means sound on at half volume.
        volumeState = PlayerPrefs.GetInt("VolumeState");
        if (volumeState == 0)
        {
            but_volume.image.overrideSprite = volume_off;
            AudioListener.volume = 0;
        }
        else
        {
            but_volume.image.overrideSprite = volume_on;
            AudioListener.volume = 0.5f;
        }
    }
    /// <summary>
    /// Awake runs before Start, so the confirmation panel is hidden and the buttons are usable from
    /// the first frame.
    /// </summary>
    void Awake()
    {
        doConfirmQuitNo();
    }

    public void doConfirmQuitNo()
    {
        uiConfirmation.alpha = 0;
        uiConfirmation.interactable = false;
        uiConfirmation.blocksRaycasts = false;
        b1.interactable = true;
        b2.interactable = true;
        b3.interactable = true;
        b4.interactable = true;
        b5.interactable = true;
        b6.interactable = true;
        b7.interactable = true;
        layout.enabled = false;
    }

    public void doConfirmQuitYes()
    {
        Application.Quit();
    }

    /// <summary>
    /// The menu buttons are disabled first so clicks cannot reach the menu behind the visible
    /// panel.
    /// </summary>
    public void doQuit()
    {
        b1.interactable = false;
        b2.interactable = false;
        b3.interactable = false;
        b4.interactable = false;
        b5.interactable = false;
        b6.interactable = false;
        b7.interactable = false;
        uiConfirmation.alpha = 1;
        uiConfirmation.interactable = true;
        uiConfirmation.blocksRaycasts = true;
        layout.enabled = true;
    }

    public void play_game()
    {
        SceneManager.LoadScene("Main");
    }
    public void exit_game()
    {
        Application.Quit();
    }
    public void about()
    {
        SceneManager.LoadScene("about");
    }
    public void high_score()
    {
        SceneManager.LoadScene("High_score");
    }
    /// <summary>
    /// The toggle reads the stored value, not the field: 0 becomes 1 with volume 0.5, and any other
    /// value becomes 0 with volume 0.
    /// </summary>
    public void Click()
    {
        volumeState = PlayerPrefs.GetInt("VolumeState");
        if (volumeState == 0)
        {
            but_volume.image.overrideSprite = volume_on;
            PlayerPrefs.SetInt("VolumeState", 1);
            AudioListener.volume = 0.5f;
        }
        else
        {
            but_volume.image.overrideSprite = volume_off;
            PlayerPrefs.SetInt("VolumeState", 0);
            AudioListener.volume = 0;
        }
    }

    public void onInstruction()
    {
        SceneManager.LoadScene("Instruction");
    }

    public void onAboutUs()
    {
        SceneManager.LoadScene("about_us");
    }

    /// <summary>
    /// Builds an android.content.Intent with ACTION_SEND and type text/plain, adds the subject and
    /// text as extras, and starts it from Unity's current activity. This goes through the Java
    /// bridge, so it needs an Android player.
    /// </summary>
    public void inviteGame()
    {
        string subject = "Lachit The Warrior";
		string body = "Let's enjoy the game here :  https://play.google.com/store/apps/details?id=com.lachit.app&hl=en";
		
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		intentObject.Call<AndroidJavaObject>("setType", "text/plain");
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body);
		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call("startActivity", intentObject);
    }
}
