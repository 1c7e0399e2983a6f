/*
 * Checks the intro (scene 0): the movie call, the ads object, the hand-off to the menu with its
 * music, the local ad buttons in the intro and in a level, and the installed-app check against
 * AndroidJavaObject.InstalledPackages.
 */
using UnityEngine;
using Xunit;

public class IntroTests : GameTest
{
    [Fact]
    public void IntroPlaysTheMovieCreatesTheAdsAndOpensTheMenuWithItsMusic()
    {
        // Printed holds the captured console output, so the movie call shows up as text. By 0.5 s
        // the menu (scene 1) must be active.
        Do("wait 0.3");
        Assert.Contains("PlayFullScreenMovie: zalrato.mp4", Printed);
        Assert.NotNull(Find<AdsManagerKG>());
        Assert.Equal(0, Scene);

        Do("wait 0.2");
        Assert.Equal(1, Scene);
        Assert.True(GameObject.Find("MenuSound").GetComponent<AudioSource>().isPlaying);
    }

    [Theory]
    [InlineData(0, "OnClickAd", true, 1)]
    [InlineData(0, "OnClickInstall", true, 1)]
    [InlineData(0, "OnCloseAd", false, 1)]
    [InlineData(4, "OnClickAd", true, 5)]
    [InlineData(4, "OnClickInstall", true, 5)]
    [InlineData(4, "OnCloseAd", false, 5)]
    public void LocalAdButtonsOpenTheStorePageAndLoadTheNextScene(int scene, string button, bool opensStore, int next)
    {
        // Scene 4 needs a level in play first. Each button loads the scene one above the current
        // one, and only Close does so without opening the store page.
        if (scene == 4) PlayLevel(1, 0);
        Do("click " + button, "wait 0.04");
        Assert.Equal(opensStore, Printed.Contains("OpenURL: market://details?id=" + GameConstantLocal.localAdId));
        Assert.Equal(next, Scene);
    }

    [Fact]
    public void AppInstalledCheckAsksTheDevicesPackageManager()
    {
        // Both scripts must answer from the same package list, so one added package is found and
        // any other is not.
        AndroidJavaObject.InstalledPackages.Add("com.example.installed");
        ZalraTocript intro = Find<ZalraTocript>();
        Assert.True(intro.IsAppInstalled("com.example.installed"));
        Assert.False(intro.IsAppInstalled("com.example.missing"));

        PlayLevel(1, 0);
        GamePlay level = Find<GamePlay>();
        Assert.True(level.IsAppInstalled("com.example.installed"));
        Assert.False(level.IsAppInstalled("com.example.missing"));
    }
}
