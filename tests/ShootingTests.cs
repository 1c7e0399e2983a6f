/*
 * Fires weapons in level 1 with tap, hold and release commands and checks the rules for shots, the
 * clip, reloading, spread and the player's health. shellCount counts the shells fired from the
 * current clip, so it rises with each shot and returns to 0 after a reload.
 */
using System;
using SWS;
using UnityEngine;
using Xunit;

public class ShootingTests : GameTest
{
    [Fact]
    public void TapsShootOnlyWithThePadWithinFireRateAndClipAndAnEmptyClipWaitsForTheReload()
    {
        PlayLevel(1, 0);
        AimedEnemy();
        // A tap before the pad is pressed must fire nothing.
        Do("tap", "wait 0.3");
        Assert.Equal(0, Shooter.shellCount);

        // Two taps in the same frame give one shell, because the second falls inside the fire-rate
        // gap; that one shot kills the aimed enemy.
        Do("click _PadTaped", "tap", "tap", "wait 0.3");
        Assert.Equal(1, Shooter.shellCount);
        Assert.Equal(1, GameConstantLocal.Kills);
        // Eight taps in all leave the count at 7, the clip size, so the last tap is refused and
        // the reload button starts animating.
        for (int i = 0; i < 7; i++) Do("tap", "wait 0.3");
        Assert.Equal(7, Shooter.shellCount);
        Assert.True(GameObject.Find("ReloadButton").GetComponent<Animator>().enabled);

        // A tap 2 s into the reload still fires nothing. By 0.4 s later the clip is ready again,
        // and a tap counts 1.
        Do("click ReloadButtonPressed", "wait 2", "tap");
        Assert.Equal(7, Shooter.shellCount);
        Do("wait 0.4", "tap", "wait 0.3");
        Assert.Equal(1, Shooter.shellCount);

        Do("tap 1", "wait 2.4");
        Assert.Equal(0, Shooter.shellCount);
    }

    [Theory]
    [InlineData(0, 1, 1)]
    [InlineData(3, 7, 9)]
    public void TheMachineGunFiresWhileHeldAndThePistolNeedsANewPress(int item, int fewest, int most)
    {
        // Holding for a second fires a single pistol shell, while the machine gun (item 3) keeps
        // firing and gives 7 to 9 shells.
        PlayLevel(1, item);
        Do("click _PadTaped", "hold", "wait 1", "release", "wait 0.5");
        Assert.InRange(Shooter.shellCount, fewest, most);
    }

    [Theory]
    [InlineData(0, 1)]
    [InlineData(2, 7)]
    public void TheShotgunCastsSeveralRaysForOneShell(int item, int hits)
    {
        // One shotgun shell (item 2) leaves seven Blood clones, against one for the pistol.
        PlayLevel(1, item);
        AimedEnemy();
        Do("click _PadTaped", "tap");
        Assert.Equal(1, Shooter.shellCount);
        Assert.Equal(hits, Array.FindAll(UnityEngine.Object.FindObjectsOfType<Transform>(), t => t.name == "Blood(Clone)").Length);
    }

    [Fact]
    public void ReloadIsRefusedWithAFullClipOrWhileReloading()
    {
        PlayLevel(1, 0);
        AudioSource weapon = GameObject.Find("WeaponSound").GetComponent<AudioSource>();
        // With a full clip the reload is refused, so the weapon sound keeps the pistol's fire
        // clip.
        Do("click ReloadButtonPressed", "wait 0.1");
        Assert.Equal("PistolFire", weapon.clip.name);

        // A second reload press during the first must not start another reload. The clip is ready
        // 2.4 s after the first press, and then a tap fires one shell.
        Do("click _PadTaped", "tap", "wait 0.3", "tap", "click ReloadButtonPressed", "wait 1", "click ReloadButtonPressed", "wait 1.4");
        Assert.Equal(0, Shooter.shellCount);
        Do("tap", "wait 1.2");
        Assert.Equal(1, Shooter.shellCount);
    }

    [Fact]
    public void EnemyBurstsTakeHealthIconsUntilThePlayerIsKilled()
    {
        PlayLevel(1, 0);
        AimedEnemy();
        Assert.Equal(5, HealthIcons);
        // Waits up to 90 s for enemy bursts to kill the player. Death clears all five health
        // icons, leaves health at 0 and lowers the camera to y -1.4.
        for (float t = 0; t < 90 && !Shooter.dead; t += 0.1f) Do("wait 0.1");
        Assert.Equal(0, HealthIcons);
        Assert.Equal(0, Shooter.health);
        Assert.Equal(-1.4f, Shooter.transform.localPosition.y, 3);

        // 2.5 s after death the results scene reports "You are killed".
        Do("wait 2.5");
        Assert.Equal(5, Scene);
        Assert.Equal("You are killed", TextOf("Result"));
    }

    [Fact]
    public void AHitFlaggedOnThePlayerCosts15WithTheHitSoundAndAtZeroTheDeathSoundStopsThePlayer()
    {
        PlayLevel(1, 0);
        HealthDamage body = GameObject.Find("Player").GetComponent<HealthDamage>();
        AudioSource voice = GameObject.Find("PlayerSound").GetComponent<AudioSource>();
        // Damaged is a flag the body clears on the next frame, taking 15 health each time: 100
        // becomes 85, and five more hits leave 10.
        body.Damaged = true;
        Do("wait 0.04");
        Assert.Equal(85, Shooter.health);
        Assert.False(body.Damaged);
        Assert.Equal("Hit", voice.clip.name);
        Assert.True(voice.isPlaying);

        for (int i = 0; i < 5; i++)
        {
            body.Damaged = true;
            Do("wait 0.04");
        }
        Assert.Equal(10, Shooter.health);
        // After 1.6 s, one more hit at 10 health ends at 0. The death sound then plays and the
        // player's walk speed drops to 0.
        Do("wait 1.6");
        body.Damaged = true;
        Do("wait 0.04");
        Assert.Equal(0, Shooter.health);
        Assert.Equal("Death", voice.clip.name);
        Assert.True(voice.isPlaying);
        Assert.Equal(0, GameObject.Find("Player").GetComponent<splineMove>().speed);
    }
}
