/*
 * Plays the assigned clip once into a RawImage, then loads the next scene. playVideo adds a
 * VideoPlayer and an AudioSource at run time, routes audio track 0 into that source, waits until
 * the player is prepared, then polls every frame until playback stops. Keeping the screen awake
 * and running in background keep the video going.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Video;

public class PromoScript : MonoBehaviour
{

    public RawImage image;
    public VideoClip videoToPlay;

    private VideoPlayer videoPlayer;
    private VideoSource videoSource;

    private AudioSource audioSource;

    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Application.runInBackground = true;
        StartCoroutine(playVideo());
    }

    IEnumerator playVideo()
    {
        videoPlayer = gameObject.AddComponent<VideoPlayer>();
        audioSource = gameObject.AddComponent<AudioSource>();

        videoPlayer.playOnAwake = false;
        audioSource.playOnAwake = false;
        audioSource.Pause();

        videoPlayer.source = VideoSource.VideoClip;
        videoPlayer.audioOutputMode = VideoAudioOutputMode.AudioSource;

        videoPlayer.EnableAudioTrack(0, true);
        videoPlayer.SetTargetAudioSource(0, audioSource);

        videoPlayer.clip = videoToPlay;
        videoPlayer.Prepare();

        // Preparation is polled once a second, so playback can start up to a second after it is
        // ready. The texture is read only after preparation.
        WaitForSeconds waitTime = new WaitForSeconds(1);
        while (!videoPlayer.isPrepared)
        {
            yield return waitTime;
        }
        image.texture = videoPlayer.texture;
        videoPlayer.Play();
        audioSource.Play();

        // The loop ends as soon as isPlaying is false, whether the clip finished or playback was
        // paused.
        while (videoPlayer.isPlaying)
        {
            yield return null;
        }
        SceneManager.LoadScene("LachitScene");
    }



}
