using System;
using System.IO;
using System.Reflection;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh game: the example's scenes on the stand-in's frame loop, started at the intro, with the
/// device's preferences and the game's static state as on a new install.
/// </summary>
public abstract class GameTest : IDisposable
{
    private readonly TextWriter console = Console.Out;
    private readonly StringWriter printed = new StringWriter();

    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        GameConstantLocal.SceneIndex.Previous = 0;
        GameConstantLocal.Items.SelectedItem = 0;
        GameConstantLocal.GameOverPossibility = 0;
        GameConstantLocal.RemainingTime = GameConstantLocal.HeadShots = GameConstantLocal.Kills = 0;
        GameConstantLocal.accuracyPercentage = 0;
        AdsManagerKG.rewardedVideoAvailability = AdsManagerKG.rewardedVideoCallBackReturned = AdsManagerKG.rewardedVideoCompleted = false;
        AndroidJavaObject.InstalledPackages.Clear();
        UnityEngine.Random.InitState(7);
        Console.SetOut(printed);
        Engine.SceneBuilder = Scenes.Build;
        Engine.Start(Scenes.Intro);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Assert.Empty(Engine.Exceptions);
    }

    protected string Printed { get { return printed.ToString(); } }

    protected static int Scene { get { return SceneManager.GetActiveScene().buildIndex; } }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands) Commands.Execute(command);
    }

    protected static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    protected static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }

    protected static string TextOf(string name)
    {
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    protected static T Field<T>(object script, string name)
    {
        return (T)script.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(script);
    }

    protected static TouchShooting Shooter { get { return Find<TouchShooting>(); } }

    protected static Transform Enemies { get { return GameObject.Find("EnemyParent").transform; } }

    protected static int HealthIcons { get { return GameObject.Find("HealthPack").transform.childCount; } }

    /// <summary>
    /// Past the intro into the level with the given weapon, its objective closed.
    /// </summary>
    protected static void PlayLevel(int level, int item)
    {
        PlayerPrefs.SetInt("CurrentLevel", level);
        PlayerPrefs.SetInt("CurrentItem", item);
        Do("wait 1", "load 4", "click _ObjectivevPanalOkButton");
    }

    /// <summary>
    /// Runs frames until the first enemy has stopped to attack and the camera faces it.
    /// </summary>
    protected static Transform AimedEnemy(float seconds = 15)
    {
        for (float t = 0; t < seconds; t += 0.1f)
        {
            if (EnemyInSight) return EnemyInSight;
            Do("wait 0.1");
        }
        throw new TimeoutException("No enemy stopped to attack in front of the camera");
    }

    /// <summary>
    /// The first enemy if it has stopped to attack and the camera faces it, else null.
    /// </summary>
    protected static Transform EnemyInSight
    {
        get
        {
            Transform first = Enemies.childCount > 0 ? Enemies.GetChild(0) : null;
            return first && first.GetComponent<AiSystem>().attacking && Aim(first) < 0.5f ? first : null;
        }
    }

    /// <summary>
    /// Degrees between the camera's view and the direction to the target.
    /// </summary>
    protected static float Aim(Transform target)
    {
        Transform camera = Shooter.transform;
        return Quaternion.Angle(camera.rotation, Quaternion.LookRotation(target.position - camera.position, Vector3.up));
    }

    protected static void ShootUntilTheLevelEnds()
    {
        ShootUntil(() => Scene != Scenes.Level);
    }

    /// <summary>
    /// Plays on as a player does, with the pad held: shoots each enemy that stops in front of the
    /// camera and reloads an empty clip, until <paramref name="done"/>.
    /// </summary>
    protected static void ShootUntil(Func<bool> done, float seconds = 120)
    {
        Do("click _PadTaped");
        for (float t = 0; t < seconds && !done(); t += 0.1f)
        {
            TouchShooting shooter = Shooter;
            if (shooter.shellCount == shooter.clipSize) Do("click ReloadButtonPressed");
            if (EnemyInSight) Do("tap");
            Do("wait 0.1");
        }
    }

    /// <summary>
    /// The results screen as a level leaves it, after the intro.
    /// </summary>
    protected static void ShowResults(int level, int possibility, int kills, int headshots, float accuracy)
    {
        Do("wait 1");
        PlayerPrefs.SetInt("CurrentLevel", level);
        GameConstantLocal.GameOverPossibility = possibility;
        GameConstantLocal.Kills = kills;
        GameConstantLocal.HeadShots = headshots;
        GameConstantLocal.accuracyPercentage = accuracy;
        GameConstantLocal.SceneIndex.Previous = Scenes.Level;
        SceneManager.LoadScene(Scenes.Results);
        Engine.Step();
        Engine.Step();
    }
}
