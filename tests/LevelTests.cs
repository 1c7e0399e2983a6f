/*
 * Plays real levels on the frame loop to check the level scene: its frozen start on the objective,
 * the HUD texts, the pause menu, the walk along the player's path with its stops for each wave,
 * and enemy spawning. Most tests go through PlayLevel, which saves the level and weapon before
 * loading scene 4 and closing the objective. They then use the shared helpers that wait for an
 * enemy in sight and shoot it.
 */
using System;
using System.Linq;
using System.Reflection;
using Example;
using SWS;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void LevelStartsFrozenOnItsObjectiveWithTheChosenWeaponAndSavedSettings()
    {
        // The settings must be saved before the load, since the level applies them at start. Item
        // 3 is expected to be the machine gun with a 30-round clip.
        PlayerPrefs.SetInt("CurrentLevel", 3);
        PlayerPrefs.SetInt("CurrentItem", 3);
        PlayerPrefs.SetFloat("SoundVolume", 0.5f);
        PlayerPrefs.SetFloat("Sensetivity", 0.8f);
        Do("wait 1", "load 4");
        Assert.Equal("Level 3", TextOf("Heading"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(TouchShooting.Weapon.machineGun, Shooter.weapon);
        Assert.Equal(30, Shooter.clipSize);
        Assert.False(GameObject.Find("MenuSound").GetComponent<AudioSource>().isPlaying);
        Assert.Equal(0.5f, AudioListener.volume);
        Assert.Equal(0.8f, Field<Slider>(Find<GamePlay>(), "Sensetivity").value);

        // Time scale 0 holds the level still while the objective shows, so the player must stay
        // put for a second and only move once OK closes the panel.
        Vector3 start = GameObject.Find("Player").transform.position;
        Do("wait 1");
        Assert.Equal(start, GameObject.Find("Player").transform.position);
        Do("click _ObjectivevPanalOkButton", "wait 1");
        Assert.False(Shown("MissionObjective"));
        Assert.NotEqual(start, GameObject.Find("Player").transform.position);
    }

    [Fact]
    public void HudFollowsKillsAmmoAndTheSecondsPlayed()
    {
        PlayLevel(1, 0);
        Do("click _PadTaped");
        AimedEnemy();
        // Three taps 0.3 s apart at the first enemy in sight are expected to kill it. The ammo
        // label then counts the rounds left in the clip.
        Do("tap", "wait 0.3", "tap", "wait 0.3", "tap", "wait 0.3");
        Assert.Equal("Killed: 1", TextOf("Kills"));
        Assert.Equal("Ammo: 4 / ∞", TextOf("Ammo"));
        // The Time text has the form "Time: 0 : s", so the third piece after splitting on ':' is
        // the seconds; for example, "Time: 0 : 5" gives 5. The 3 s spent paused must not count, so
        // after 2 s of play the seconds are exactly 2 higher.
        int played = int.Parse(TextOf("Time").Split(':')[2]);
        Do("click PauseButtonPressed", "wait 3", "click ResumeButtonPressed", "wait 2");
        Assert.Equal("Time: 0 : " + (played + 2), TextOf("Time"));
    }

    [Fact]
    public void PauseResumeRestartBackToMenuAndSensitivity()
    {
        PlayerPrefs.SetFloat("SoundVolume", 0.6f);
        PlayLevel(1, 0);
        Do("click PauseButtonPressed");
        Assert.True(Shown("PauseMenu"));
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(0, Time.timeScale);
        // The slider saves its value under the key's own spelling, Sensetivity.
        Do("slide 0.9");
        Assert.Equal(0.9f, PlayerPrefs.GetFloat("Sensetivity"));

        Do("click ResumeButtonPressed");
        Assert.False(Shown("PauseMenu"));
        Assert.Equal(0.6f, AudioListener.volume);
        Assert.Equal(1, Time.timeScale);

        // Restart must build a new GamePlay rather than reuse the old one, and must show the
        // objective again.
        GamePlay before = Find<GamePlay>();
        Do("click RestartButtonPressed", "wait 0.1");
        Assert.Equal(4, Scene);
        Assert.NotSame(before, Find<GamePlay>());
        Assert.True(Shown("MissionObjective"));

        // The restarted level sits frozen on its objective, so going back to the menu must set
        // time scale to 1 again and restart the menu music.
        Do("click Back_To_Main_Menu", "wait 0.04");
        Assert.Equal(1, Scene);
        Assert.Equal(1, Time.timeScale);
        Assert.True(GameObject.Find("MenuSound").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void PlayerWalksStopsForEachWaveAndClearsTheLevelAtThePathsEnd()
    {
        PlayLevel(1, 0);
        splineMove walk = GameObject.Find("Player").GetComponent<splineMove>();
        // At 2 s the player is still heading for point 0. At 3.5 s it has reached point 1, where a
        // wave of one enemy starts the encounter, and 2 s later the walk has stopped.
        Do("wait 2");
        Assert.Equal(0, walk.currentPoint);
        Assert.False(Shooter.encountering);

        Do("wait 1.5");
        Assert.Equal(1, walk.currentPoint);
        Assert.True(Shooter.encountering);
        Assert.Equal(1, Enemies.childCount);
        Do("wait 2");
        Assert.Equal(0, walk.speed);

        AimedEnemy();
        // Killing the single enemy ends the encounter and restores the walking speed set in
        // Scenes.
        Do("click _PadTaped", "tap", "wait 3");
        Assert.False(Shooter.encountering);
        Assert.Equal(Scenes.WalkSpeed, walk.speed);

        // Level 1 holds five enemies in all. Hitting every one gives 100 accuracy and
        // GameOverPossibility 1, the value a cleared level carries into the results (scene 5).
        ShootUntilTheLevelEnds();
        Assert.Equal(5, Scene);
        Assert.Equal(1, GameConstantLocal.GameOverPossibility);
        Assert.Equal(5, GameConstantLocal.Kills);
        Assert.Equal(100, GameConstantLocal.accuracyPercentage);
        Assert.True(Shown("BonusPanel"));
    }

    [Fact]
    public void APrefabWithoutAPathFollowerIsSkippedAndTheNextTakesItsSlotAndPath()
    {
        PlayLevel(1, 0);
        GamePlay level = Find<GamePlay>();
        GameObject[] enemy = Field<GameObject[]>(level, "EnemyPrefab");
        // The prefab array is replaced by reflection with one whose first entry has no splineMove.
        // Spawning three must still give three enemies, each on a different path.
        typeof(GamePlay).GetField("EnemyPrefab", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(level, new[] { new GameObject("Plain"), enemy[0] });
        level._CharacterSpawner(3, 0, 0);
        Do("wait 0.1");
        Assert.Equal(3, Enemies.childCount);
        Assert.Equal(3, level.characterCount);
        Assert.Equal(3, new[] { 0, 1, 2 }.Select(i => Enemies.GetChild(i).GetComponent<splineMove>().pathContainer).Distinct().Count());
    }

    [Fact]
    public void LevelSevenEndsAtItsPointSevenWithTheLevelCleared()
    {
        // Level 7's path ends at its own point seven, and reaching it must still count as a
        // cleared level.
        PlayLevel(7, 0);
        ShootUntilTheLevelEnds();
        Do("click OK_Button");
        Assert.Equal("Level Cleared", TextOf("Result"));
    }
}
