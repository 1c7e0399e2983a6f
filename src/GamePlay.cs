/*
 * Runs one shooting level. On Start it reads the saved level and weapon from PlayerPrefs, sets the
 * timer margin, the enemy and civilian counts and the gun's fire rate, reload time and clip size.
 * It then shows the mission objective panel with time paused and starts two coroutines that
 * restart themselves. The one-second loop counts elapsed time and starts the move to the next
 * scene once GameConstantLocal.GameOverPossibility leaves LevelInProcedure. The 0.2-second loop
 * refreshes the kill and ammo text and sets LifeEnd when health reaches zero. _CharacterSpawner
 * places prefabs on paths picked by LevelSet and then staggers enemy first-shot delays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using SWS;
using UnityEngine.UI;

public class GamePlay : MonoBehaviour
{
    /// <summary>
    /// Looked up by name in Start, stopped for the level and played again in Back_To_Main_Menu; it
    /// may be absent, so each use is null-checked.
    /// </summary>
    private GameObject MainMenuSound;

    /// <summary>
    /// Panels chosen by _ChangePanal; MissionObjective, PauseMenu and Loading are overlays on a
    /// shared background, while Main hides all of them.
    /// </summary>
    private enum UserInterfacePanal
    {
        MissionObjective,
        Main,
        PauseMenu,
        Loading,
    }

    [SerializeField] private GameObject MenuBackgroundImage;
    [SerializeField] private GameObject PauseMenuPanal;
    [SerializeField] private GameObject MissionObjectivePanal;
    [SerializeField] private GameObject LoadingPanal;
    [SerializeField] private Text MissionObjectiveHeading;
    [SerializeField] private Text MissionObjectiveBody;

    [SerializeField] private AudioSource ButtonClickSound;
    [SerializeField] private AudioSource GamePlaySound;
    [SerializeField] private Text TimeField;
    [SerializeField] private Image Niddle;
    [SerializeField] private Text EnemyInfoField;
    [SerializeField] private GameObject HealthInfoField;
    [SerializeField] private Text AmmoInfoField;
    [SerializeField] private GameObject HealthPack;
    [SerializeField] private Slider Sensetivity;

    /// <summary>
    /// Scaled seconds elapsed in the level, raised once per tick by _OneSecInfiniteCoroutine and
    /// shown by Check_Level_Competion_Status.
    /// </summary>
    private int TimeCounter;
    /// <summary>
    /// Zero-based child index of this level's path set: the saved level minus one, so level 1 uses
    /// child 0.
    /// </summary>
    [HideInInspector] public int LevelSet;
    /// <summary>
    /// Copied from touchShootingScript.maxHealth in Start, before playerScript's maximum is set to
    /// 100, so it holds the value the camera script had at that moment.
    /// </summary>
    private float MaxHealth;

    /// <summary>
    /// Next path child to assign. Each _CharacterSpawner call resets it to 0, and it advances only
    /// when a character gets a path, so the enemy, special and civilian batches take consecutive
    /// paths.
    /// </summary>
    private int pathIndex;

    [SerializeField] private GameObject Player;
    private TouchShooting touchShootingScript;
    [SerializeField] private GameObject EnemyParentObject;
    [SerializeField] private GameObject CivilianParentObject;

    [SerializeField] private GameObject[] EnemyPrefab;
    [SerializeField] private GameObject[] SpecialEnemyPrefab;
    [SerializeField] private GameObject[] CivilianPrefab;
    [SerializeField] private GameObject[] GunData;
    [HideInInspector] public int Enemies;
    [HideInInspector] public int Civilians;
    /// <summary>
    /// characterCount rises only for characters that received a path; enemyCount and civilianCount
    /// add the numbers requested in _CharacterSpawner, whether or not each one was placed.
    /// </summary>
    [HideInInspector] public int characterCount;
    [HideInInspector] public int enemyCount;
    [HideInInspector] public int civilianCount;
    private int Bullets;
    /// <summary>
    /// Seconds for the level band chosen in _CreateLevelDifficulty; it stays 0 above level 30.
    /// </summary>
    private int TimeMargin;

    private bool isPlayerSet;
    private float EnemyAimInaccuracy;
    private float EnemyGunDemage;

    private int EnemyHealth;

    private int CurrentItem;

    /// <summary>
    /// True for three scaled seconds after SetPlayerAttackValue_ starts.
    /// </summary>
    [HideInInspector] public bool PlayerAttack;

    private TouchShooting playerScript;
    public GameObject localAd;

    // Use this for initialization
    void Start()
    {
        // This banner call and every other ad call in this class run only while the "Ads" pref is
        // 0.
        if (PlayerPrefs.GetInt("Ads") == 0)
        {
            AdsManagerKG.HideBanner();
        }
        // The weapon settings and the spawner's path lookup both go through the TouchShooting on
        // the object named "Camera"; playerScript, the one on Player, gets the health reset and is
        // read for health.
        touchShootingScript = GameObject.Find("Camera").GetComponent<TouchShooting>();
        CurrentItem = PlayerPrefs.GetInt("CurrentItem", GameConstantLocal.GamePlayerPrefs.DefaultValues.Item.CurrentItem);

        //For Shooting Variables
        _SetLevelSet();

        MaxHealth = touchShootingScript.maxHealth;

        //Getting The Intances
        MainMenuSound = GameObject.Find("MenuSound");
        playerScript = Player.GetComponent<TouchShooting>();

        // Restores the saved volume; PauseButtonPressed sets it to 0 and ResumeButtonPressed reads
        // the pref again.
        AudioListener.volume = PlayerPrefs.GetFloat("SoundVolume", GameConstantLocal.GamePlayerPrefs.DefaultValues.Setting.SoundVolume);
        Sensetivity.value = PlayerPrefs.GetFloat("Sensetivity", GameConstantLocal.GamePlayerPrefs.DefaultValues.Setting.Sensetivity);

        //Calling User Interface Functions
        _CreateLevelDifficulty();
        // Staggers delays for enemies already under EnemyParentObject in the scene;
        // _CharacterSpawner repeats this after it spawns.
        _SetLevelDifficulty();
        // Opening the objective panel sets Time.timeScale to 0 through Mission_Objective_Status,
        // so the timer and the 0.2-second checks stay frozen until _ObjectivevPanalOkButton sets
        // it back to 1.
        _ChangePanal(UserInterfacePanal.MissionObjective);

        if (MainMenuSound)
        {
            MainMenuSound.GetComponent<AudioSource>().Stop();
        }
        GamePlaySound.Play();

        //For Initialization
        GameConstantLocal.GameOverPossibility = GameConstantLocal.GameOverPossibilities.LevelInProcedure;
        // These statics, with GameOverPossibility above, must be reset before the coroutines
        // start. StartCoroutine runs each loop's first pass at once, so a result left from the
        // previous level would start Move_On_Next_Scene immediately.
        GameConstantLocal.RemainingTime = 0;
        GameConstantLocal.HeadShots = 0;
        GameConstantLocal.Kills = 0;
        // Both are set to 100, so the health percentage starts at 100.
        playerScript.health = playerScript.maxHealth = 100;

        StartCoroutine(_OneSecInfiniteCoroutine());
        StartCoroutine(_PointTwoSecInfiniteCoroutine());

        // The item index picks the gun: 0 and 1 are pistols with clips of 7 and 9, 2 is a shotgun,
        // and 3 and 4 are machine guns with clips of 30 and 60. Any other index leaves the
        // TouchShooting values as they were.
        if (PlayerPrefs.GetInt("CurrentItem", GameConstantLocal.GamePlayerPrefs.DefaultValues.Item.CurrentItem) == 0)
        {
            touchShootingScript.weapon = TouchShooting.Weapon.pistol;
            touchShootingScript.fireRate = 0.2f;
            touchShootingScript.reloadTime = 2.27f;
            touchShootingScript.clipSize = 7;
        }
        else if (PlayerPrefs.GetInt("CurrentItem", GameConstantLocal.GamePlayerPrefs.DefaultValues.Item.CurrentItem) == 1)
        {
            touchShootingScript.weapon = TouchShooting.Weapon.pistol;
            touchShootingScript.fireRate = 0.1f;
            touchShootingScript.reloadTime = 2.27f;
            touchShootingScript.clipSize = 9;
        }
        else if (PlayerPrefs.GetInt("CurrentItem", GameConstantLocal.GamePlayerPrefs.DefaultValues.Item.CurrentItem) == 2)
        {
            touchShootingScript.weapon = TouchShooting.Weapon.shotGun;
            touchShootingScript.fireRate = 1.1f;
            touchShootingScript.reloadTime = 1.05f;
            touchShootingScript.clipSize = 7;
        }
        else if (PlayerPrefs.GetInt("CurrentItem", GameConstantLocal.GamePlayerPrefs.DefaultValues.Item.CurrentItem) == 3)
        {
            touchShootingScript.weapon = TouchShooting.Weapon.machineGun;
            touchShootingScript.fireRate = 0.12f;
            touchShootingScript.reloadTime = 2.47f;
            touchShootingScript.clipSize = 30;
        }
        else if (PlayerPrefs.GetInt("CurrentItem", GameConstantLocal.GamePlayerPrefs.DefaultValues.Item.CurrentItem) == 4)
        {
            touchShootingScript.weapon = TouchShooting.Weapon.machineGun;
            touchShootingScript.fireRate = 0.08f;
            touchShootingScript.reloadTime = 2.47f;
            touchShootingScript.clipSize = 60;
        }
    }

    /// <summary>
    /// Spawns the three groups one after another with shared path numbering. Each SpawnCharacters_
    /// call places all its characters before its first yield, so they exist when StartCoroutine
    /// returns and the next group continues from the same pathIndex. Example: 3 normal, 1 special
    /// and 2 civilians take paths 0–2, 3 and 4–5, and _SetLevelDifficulty then sees the new
    /// enemies.
    /// </summary>
    public void _CharacterSpawner(int NumberOfNormalEnemy, int NumberOfSpecialEnemy, int NumberOfCivilians)
    {
        pathIndex = 0;

        // Characters appear below the scene; the assigned path then moves them.
        Vector3 position = new Vector3(0, -100, 0);

        if (NumberOfNormalEnemy > 0)
        {
            StartCoroutine(SpawnCharacters_(EnemyPrefab, position, EnemyParentObject, NumberOfNormalEnemy, 0));
            enemyCount += NumberOfNormalEnemy;
        }
        if (NumberOfSpecialEnemy > 0)
        {
            StartCoroutine(SpawnCharacters_(SpecialEnemyPrefab, position, EnemyParentObject, NumberOfSpecialEnemy, 0));
            enemyCount += NumberOfSpecialEnemy;
        }   
        if (NumberOfCivilians > 0)
        {
            StartCoroutine(SpawnCharacters_(CivilianPrefab, position, CivilianParentObject, NumberOfCivilians, 0));
            civilianCount += NumberOfCivilians;
        }

        _SetLevelDifficulty();
    }

    /// <summary>
    /// Instantiates numberOfCharacters characters, cycling through the prefab array from a random
    /// start and wrapping to 0 at the end. With 3 prefabs and a start of 2 the order is 2, 0, 1, 2.
    /// The delay wait comes only after all spawning and just ends the coroutine.
    /// </summary>
    IEnumerator SpawnCharacters_(GameObject[] character, Vector3 position, GameObject parent, int numberOfCharacters, float delay)
    {
        int prefabIndex = Random.Range(0, character.Length);
        int misses = 0;
        for (int i = 0; i < numberOfCharacters; i++)
        {
            if (prefabIndex >= character.Length)
            {
                prefabIndex = 0;
            }
            GameObject Character = Instantiate(character[prefabIndex], position, Quaternion.identity, parent.transform);
            splineMove scriptForPathFollowing = Character.GetComponent<splineMove>();
            if (scriptForPathFollowing)
            {
                // Path pathIndex under the first child of enemyPathParent's child LevelSet; that
                // set needs at least pathIndex+1 children, or GetChild throws.
                scriptForPathFollowing.pathContainer = touchShootingScript.enemyPathParent.transform.GetChild(LevelSet).GetChild(0).GetChild(pathIndex).GetComponent<PathManager>();
                prefabIndex++;
                pathIndex++;
                characterCount++;
                misses = 0;
            }
            else
            {
                // A prefab without a path follower is skipped: the slot is tried again with the
                // next prefab, until every prefab has failed for it, and keeps its path.
                Destroy(Character);
                prefabIndex++;
                if (++misses < character.Length)
                {
                    // Example with 3 prefabs that all lack splineMove: the first slot tries all
                    // three, then is dropped. misses is not reset after that, so later slots get a
                    // single try each.
                    i--;
                }
            }
        }

        yield return new WaitForSeconds(delay);
    }

    /// <summary>
    /// Gives each child of EnemyParentObject a first-shot delay that grows with its position: a
    /// base of 2 s up to level 10, 1 s after that. Three enemies at level 3 get 2, 4 and 6 s. Root
    /// counts every child, so children without AiSystem still take a step.
    /// </summary>
    void _SetLevelDifficulty()
    {
        float StartingDelay = 1;
        if (PlayerPrefs.GetInt("CurrentLevel", GameConstantLocal.GamePlayerPrefs.DefaultValues.Level.CurrentLevel) <= 10)
        {
            StartingDelay = 2;
        }
        int Root = 1;

        foreach (Transform Enemy in EnemyParentObject.transform)
        {
            AiSystem EnemyScript = Enemy.GetComponent<AiSystem>();
            if (EnemyScript)
            {
                EnemyScript.ShootingScript.StartingDelay = StartingDelay * Root;
            }
            Root++;
        }
    }

    /// <summary>
    /// The timer margin falls by level band, from 60 s for levels up to 5 to 25 s for levels 26–30.
    /// Enemy and civilian counts are set per level for levels 1–25 only; other levels leave them as
    /// they were.
    /// </summary>
    void _CreateLevelDifficulty()
    {
        int CurrentLevel = PlayerPrefs.GetInt("CurrentLevel", GameConstantLocal.GamePlayerPrefs.DefaultValues.Level.CurrentLevel);

        //For Timer Bar
        if (CurrentLevel <= 5)
        {
            TimeMargin = 60;
        }
        else if (CurrentLevel <= 10)
        {
            TimeMargin = 55;
        }
        else if (CurrentLevel <= 15)
        {
            TimeMargin = 50;
        }
        else if (CurrentLevel <= 20)
        {
            TimeMargin = 45;
        }
        else if (CurrentLevel <= 25)
        {
            TimeMargin = 30;
        }
        else if (CurrentLevel <= 30)
        {
            TimeMargin = 25;
        }

        //For Character_Spawning;
        if (CurrentLevel == 1)
        {
            Enemies = 5;
            Civilians = 1;
        }
        else if (CurrentLevel == 2)
        {
            Enemies = 6;
            Civilians = 2;
        }
        else if (CurrentLevel == 3)
        {
            Enemies = 6;
            Civilians = 3;
        }
        else if (CurrentLevel == 4)
        {
            Enemies = 7;
            Civilians = 3;
        }
        else if (CurrentLevel == 5)
        {
            Enemies = 7;
            Civilians = 2;
        }
        else if (CurrentLevel == 6)
        {
            Enemies = 8;
            Civilians = 4;
        }
        else if (CurrentLevel == 7)
        {
            Enemies = 8;
            Civilians = 3;
        }
        else if (CurrentLevel == 8)
        {
            Enemies = 9;
            Civilians = 2;
        }
        else if (CurrentLevel == 9)
        {
            Enemies = 9;
            Civilians = 4;
        }
        else if (CurrentLevel == 10)
        {
            Enemies = 10;
            Civilians = 2;
        }
        else if (CurrentLevel == 11)
        {
            Enemies = 10;
            Civilians = 5;
        }
        else if (CurrentLevel == 12)
        {
            Enemies = 10;
            Civilians = 3;
        }
        else if (CurrentLevel == 13)
        {
            Enemies = 11;
            Civilians = 4;
        }
        else if (CurrentLevel == 14)
        {
            Enemies = 11;
            Civilians = 1;
        }
        else if (CurrentLevel == 15)
        {
            Enemies = 12;
            Civilians = 3;
        }
        else if (CurrentLevel == 16)
        {
            Enemies = 12;
            Civilians = 2;
        }
        else if (CurrentLevel == 17)
        {
            Enemies = 13;
            Civilians = 5;
        }
        else if (CurrentLevel == 18)
        {
            Enemies = 13;
            Civilians = 2;
        }
        else if (CurrentLevel == 19)
        {
            Enemies = 14;
            Civilians = 6;
        }
        else if (CurrentLevel == 20)
        {
            Enemies = 14;
            Civilians = 3;
        }
        else if (CurrentLevel == 21)
        {
            Enemies = 15;
            Civilians = 6;
        }
        else if (CurrentLevel == 22)
        {
            Enemies = 15;
            Civilians = 2;
        }
        else if (CurrentLevel == 23)
        {
            Enemies = 16;
            Civilians = 7;
        }
        else if (CurrentLevel == 24)
        {
            Enemies = 17;
            Civilians = 3;
        }
        else if (CurrentLevel == 25)
        {
            Enemies = 18;
            Civilians = 8;
        }
    }

    //For Shooting
    public IEnumerator SetPlayerAttackValue_()
    {

        // WaitForSeconds uses scaled time, so while the game is paused the flag stays true beyond
        // three real seconds.
        PlayerAttack = true;
        yield return new WaitForSeconds(3);
        PlayerAttack = false;
    }

    IEnumerator Move_On_Next_Scene()
    {
        // Accuracy is kills over shots fired as a rounded percentage: 6 kills from 8 shots gives
        // 75. With no shots fired, the float division yields NaN or infinity.
        GameConstantLocal.accuracyPercentage = Mathf.Round((float)GameConstantLocal.Kills / touchShootingScript.firedBullets * 100);
        // Recorded so the next scene can tell which scene it came from.
        GameConstantLocal.SceneIndex.Previous = SceneManager.GetActiveScene().buildIndex;

        yield return new WaitForSeconds(1);
        // Both branches load the next build index; the ad branch only adds the interstitial call
        // first.
        if (PlayerPrefs.GetInt("Ads") == 0)
        {
            AdsManagerKG.ShowVideoInterstitial();
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
        else
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
    }

    void Check_Level_Competion_Status()
    {
        //For Timer
        int Minute = 0;
        // Seconds are split into minutes only above 60, and nothing is zero-padded: 125 shows as
        // "Time: 2 : 5".
        int Second = TimeCounter;
        if (TimeCounter > 60)
        {
            Minute = TimeCounter / 60;
            Second = TimeCounter - (Minute * 60);
        }
        TimeField.text = "Time: " + Minute + " : " + Second;

        // Any value but LevelInProcedure ends the level. Set_Health_Status sets LifeEnd when health
        // reaches 0.
        if (GameConstantLocal.GameOverPossibility != GameConstantLocal.GameOverPossibilities.LevelInProcedure)
        {
            // While the state stays changed, each one-second tick starts another of these
            // coroutines; the first to finish its one-second wait loads the next scene.
            StartCoroutine(Move_On_Next_Scene());
        }
    }

    /// <summary>
    /// Runs first in Start because the spawner's path lookup depends on LevelSet.
    /// </summary>
    void _SetLevelSet()
    {
        int CurrentLevel = PlayerPrefs.GetInt("CurrentLevel", GameConstantLocal.GamePlayerPrefs.DefaultValues.Level.CurrentLevel);
        LevelSet = CurrentLevel;
        LevelSet--;
    }

    /// <summary>
    /// Sets timeScale to 1 before leaving, since a pause leaves it at 0 and that value carries into
    /// the next scene; it also restarts the menu music that Start stopped.
    /// </summary>
    public void Back_To_Main_Menu()
    {
        GameConstantLocal.SceneIndex.Previous = SceneManager.GetActiveScene().buildIndex;
        ButtonClickSound.Play();
        if (PlayerPrefs.GetInt("Ads") == 0)
        {
            AdsManagerKG.ShowVideoInterstitial();
            AdsManagerKG.ShowBanner();
        }
        Time.timeScale = 1;
        if (MainMenuSound)
        {
            MainMenuSound.GetComponent<AudioSource>().Play();
        }
        SceneManager.LoadScene(GameConstantLocal.SceneIndex.MainMenu);
    }

    public void PauseButtonPressed()
    {
        ButtonClickSound.Play();
        _ChangePanal(UserInterfacePanal.PauseMenu);
        // Muting and stopping scaled time also freeze the timer and status coroutines, which wait
        // in scaled seconds.
        AudioListener.volume = 0;
        Time.timeScale = 0;
    }

    public void ResumeButtonPressed()
    {
        ButtonClickSound.Play();
        _ChangePanal(UserInterfacePanal.Main);
        // Reads the saved pref instead of a value remembered at pause time.
        AudioListener.volume = PlayerPrefs.GetFloat("SoundVolume", GameConstantLocal.GamePlayerPrefs.DefaultValues.Setting.SoundVolume);
        Time.timeScale = 1;
    }

    public void RestartButtonPressed()
    {
        ButtonClickSound.Play();
        if (PlayerPrefs.GetInt("Ads") == 0)
        {
            AdsManagerKG.ShowStaticInterstitial();
            AdsManagerKG.HideBanner();
        }
        // timeScale is reset before the async load so the reloaded level does not start frozen.
        Time.timeScale = 1;
        _ChangePanal(UserInterfacePanal.Loading);
        SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex);
    }

    public void Set_Sensetivity()
    {
        // Stored under the same key that Start reads back into the slider.
        PlayerPrefs.SetFloat("Sensetivity", Sensetivity.value);
    }

    public void _ObjectivevPanalOkButton()
    {
        _ChangePanal(UserInterfacePanal.Main);
        // Closing the objective panel is what starts the clock that Mission_Objective_Status
        // froze.
        Time.timeScale = 1;
    }

    void Mission_Objective_Status()
    {
        int CurrentLevel = PlayerPrefs.GetInt("CurrentLevel", GameConstantLocal.GamePlayerPrefs.DefaultValues.Level.CurrentLevel);
        string MissionHeading = "Level " + CurrentLevel.ToString();
        string MissionBody = "Tap on the screen to shoot and kill all the enemies quickly. Don’t kill the civilians.";
        MissionObjectiveHeading.text = MissionHeading;
        MissionObjectiveBody.text = MissionBody;
        Time.timeScale = 0;
    }

    void Set_Health_Status()
    {
        EnemyInfoField.text = "Killed: " + GameConstantLocal.Kills;

        // Health over maximum as a percentage, clamped at 0. Health of -10 out of 100 gives -10,
        // clamped to 0, which sets LifeEnd; the next timer tick then ends the level.
        float PlayerHealthPercentage = (playerScript.health / playerScript.maxHealth) * 100;
        if (PlayerHealthPercentage < 0) PlayerHealthPercentage = 0;
        if (PlayerHealthPercentage == 0)
        {
            GameConstantLocal.GameOverPossibility = (int)GameConstantLocal.GameOverPossibilities.LevelFailed.LifeEnd;
        }
    }

    void _CheckAmmoInfo()
    {
        // Rounds left in the clip: a clip of 7 with 2 shells fired shows "Ammo: 5 / ∞".
        AmmoInfoField.text = "Ammo: " + (touchShootingScript.clipSize - touchShootingScript.shellCount) + " / ∞";
    }

    /// <summary>
    /// Each pass does its work, waits 0.2 scaled seconds and starts a fresh copy of itself. The
    /// loop lasts until this component stops running coroutines.
    /// </summary>
    IEnumerator _PointTwoSecInfiniteCoroutine()
    {
        Set_Health_Status();
        _CheckAmmoInfo();
        yield return new WaitForSeconds(0.2f);
        StartCoroutine(_PointTwoSecInfiniteCoroutine());
    }

    IEnumerator _OneSecInfiniteCoroutine()
    {
        Check_Level_Competion_Status();
        yield return new WaitForSeconds(1);
        // TimeCounter rises after the wait, so the first display shows 0.
        TimeCounter++;
        StartCoroutine(_OneSecInfiniteCoroutine());
    }

    void _ChangePanal(UserInterfacePanal Panal)
    {
        // Overlay choices switch on only their own panel, and Loading also hides the pause panel;
        // Main is the only choice that turns every overlay and the background off.
        if (Panal == UserInterfacePanal.Loading || Panal == UserInterfacePanal.MissionObjective || Panal == UserInterfacePanal.PauseMenu)
        {
            MenuBackgroundImage.SetActive(true);
            if (Panal == UserInterfacePanal.MissionObjective)
            {
                MissionObjectivePanal.SetActive(true);
                Mission_Objective_Status();
            }
            else if (Panal == UserInterfacePanal.PauseMenu)
            {
                PauseMenuPanal.SetActive(true);
            }
            else if (Panal == UserInterfacePanal.Loading)
            {
                PauseMenuPanal.SetActive(false);
                LoadingPanal.SetActive(true);
            }
        }
        else
        {
            MenuBackgroundImage.SetActive(false);
            MissionObjectivePanal.SetActive(false);
            PauseMenuPanal.SetActive(false);
            LoadingPanal.SetActive(false);
        }
    }


    public void OnClickAd()
    {
        // Opens the store page for GameConstantLocal.localAdId, then loads the next build index;
        // OnClickInstall does the same, and OnCloseAd only loads.
        Application.OpenURL("market://details?id=" + GameConstantLocal.localAdId);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void OnClickInstall()
    {

        Application.OpenURL("market://details?id=" + GameConstantLocal.localAdId);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void OnCloseAd()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    /// <summary>
    /// Asks Android's package manager for a launch intent; a null result or any exception, which is
    /// logged, counts as not installed. The using declarations release the Java objects when the
    /// method returns; the intent is released only when one was found.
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
