/*
 * Startup scene: plays a full-screen movie, then after 0.2 scaled seconds instantiates the AdsMan
 * prefab, waits another 0.2 seconds, loads the main menu and starts menuSound, which is kept alive
 * across scene loads. The ad callbacks open the store page for GameConstantLocal.localAdId and
 * then take the same path to the menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;

public class ZalraTocript : MonoBehaviour
{

    public AudioSource menuSound;
    public GameObject AdsMan;
    public GameObject localAd;

    // Use this for initialization
    void Start()
    {
        // Reset because the waits below use scaled time and would stall at 0.
        Time.timeScale = 1;
        Handheld.PlayFullScreenMovie("zalrato.mp4", Color.black, FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.AspectFit);
        StartCoroutine(waiter(0.2f));
    }

    IEnumerator waiter(float wait)
    {
        yield return new WaitForSeconds(wait);

        Instantiate(AdsMan);
        yield return new WaitForSeconds(0.2f);

        SceneManager.LoadScene(GameConstantLocal.SceneIndex.MainMenu);

        // LoadScene completes on a later frame, so this object still runs to start the music.
        PlaySound();

    }

    public void OnClickAd()
    {
        Application.OpenURL("market://details?id=" + GameConstantLocal.localAdId);
        SceneManager.LoadScene(GameConstantLocal.SceneIndex.MainMenu);
        PlaySound();
    }

    public void OnClickInstall()
    {

        Application.OpenURL("market://details?id=" + GameConstantLocal.localAdId);
        SceneManager.LoadScene(GameConstantLocal.SceneIndex.MainMenu);
        PlaySound();
    }


    public void PlaySound()
    {
        menuSound.Play();
        // Keeps the sound's GameObject through the menu load; each call plays it again from the
        // start.
        DontDestroyOnLoad(menuSound);
    }


    public void OnCloseAd()
    {

        SceneManager.LoadScene(GameConstantLocal.SceneIndex.MainMenu);
        PlaySound();
    }


    /// <summary>
    /// Same launch-intent check as GamePlay.IsAppInstalled.
    /// </summary>
    public bool IsAppInstalled(string bundleID)
    {
        using AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        using AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
        using AndroidJavaObject packageManager = ca.Call<AndroidJavaObject>("getPackageManager");
        Debug.Log(" ********LaunchOtherApp ");
        AndroidJavaObject launchIntent = null;
        try
        {
            launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundleID);
        }
        catch (System.Exception e)
        {
            Debug.Log("exception" + e.Message);
        }

        if (launchIntent == null)
            return false;
        launchIntent.Dispose();
        return true;
    }

}
