/*
 * Splash screen. On first launch it writes the defaults, sound on and three high scores of 0, and
 * chooses the promo scene; later launches go straight to the other scene. It then applies the
 * saved volume, fades the splash image out over 2.5 seconds, and loads the chosen scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SOLSATO_script : MonoBehaviour
{
    public Image splashImage;
    private int playedbefore;
    private string nextScene;


    IEnumerator Start()
    {
        // An unset key reads as 0, which marks a first launch.
        playedbefore = PlayerPrefs.GetInt("PlayedBefore");
        if (playedbefore == 0)
        {
            playedbefore = 1;
            PlayerPrefs.SetInt("PlayedBefore", playedbefore);
            PlayerPrefs.SetInt("VolumeState", 1);
            PlayerPrefs.SetInt("HighScore1", 0);
            PlayerPrefs.SetInt("HighScore2", 0);
            PlayerPrefs.SetInt("HighScore3", 0);
            nextScene = "promo";
        }
        else
        {
            nextScene = "LachitScene";
        }

        int volumeState = PlayerPrefs.GetInt("VolumeState");
        if (volumeState == 0)
        {
            AudioListener.volume = 0;
        }
        else
        {
            AudioListener.volume = 0.5f;
        }

        // Starting at alpha 2.5, a 2.5-second fade reaches 1 only after 1.5 s. The visible fade
        // therefore fills the last second, just before the scene load.
        splashImage.canvasRenderer.SetAlpha(2.5f);
        FadeOut();
        yield return new WaitForSeconds(2.5f);
        SceneManager.LoadScene(nextScene);
    }

    void FadeOut()
    {
        splashImage.CrossFadeAlpha(0, 2.5f, false);
    }
}
