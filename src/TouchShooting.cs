/*
 * Runs the player's shooting and its stop-and-fight walk. Touches or clicks become raycast shots
 * from this object's Camera, while an SWS.splineMove on mainBody walks a waypoint path that halts
 * for scripted encounters. LateUpdate runs, in this order, the health and level-end checks,
 * CheckLevelEncounters, turning toward enemies or back to the default heading, and then either
 * taking a hit or firing, reloading and dying. An encounter passes from _StartEncounter to
 * CheckLevelForSpawning and then to the EncounterChecker_ polling loop, which uses up direction
 * points until it sets correctingDefaultRotation. Coroutines time the cooldown, reload, sounds,
 * footsteps and reload prompt through shared flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sits on the object that owns the shooting Camera, while mainBody is a separate object carrying
/// the HealthDamage flag and the path mover. Encounter state lives in encountering, spawned,
/// encoutercount and correctingDefaultRotation. LateUpdate, _StartEncounter, CheckLevelForSpawning
/// and EncounterChecker_ all read and write these fields, so a change to one of those methods
/// usually means checking the others.
/// </summary>
public class TouchShooting : MonoBehaviour
{

    //==================================================================//
    #region Sounds
    //==================================================================//
    [SerializeField] private AudioClip walkSound; //walking sound
    /// <summary>
    /// Hit_ plays this on PlayersoundSource for a non-fatal hit.
    /// </summary>
    [SerializeField] private AudioClip hitSound; //player got hit
    /// <summary>
    /// Played in place of hitSound when a hit takes health to zero. Hit_ does not swap the walk
    /// clip back afterwards, so it stays the source's clip.
    /// </summary>
    [SerializeField] private AudioClip deathSound; //when player is dead

    /// <summary>
    /// Each weapon has a fire clip and a reload clip. WeaponsoundSource holds one clip at a time,
    /// so Start loads the fire clip, and Reload swaps in the reload clip and then back.
    /// </summary>
    [SerializeField] private AudioClip pistolFireSound; //fire sound for weapns
    [SerializeField] private AudioClip pistolReloadSound;
    [SerializeField] private AudioClip shotgunFireSound;
    [SerializeField] private AudioClip shotgunReloadSound;
    [SerializeField] private AudioClip machinegunFireSound;
    [SerializeField] private AudioClip machinegunReloadSound;

    /// <summary>
    /// One source serves both firing and reloading. A shot only calls Play, relying on whichever
    /// clip Start or Reload last set.
    /// </summary>
    [SerializeField] private AudioSource WeaponsoundSource; //fire sound for weapns
    /// <summary>
    /// Footsteps, hit and death sounds all share this source. Whichever coroutine set its clip last
    /// decides what Walk_ replays every half second.
    /// </summary>
    [SerializeField] private AudioSource PlayersoundSource; //walking sound player

    #endregion

    #region Gun_Properties
    /// <summary>
    /// Picks the fire and reload clips and the firing pattern. Only machineGun fires while the
    /// button is held, and only shotGun casts more than one ray per shot.
    /// </summary>
    public enum Weapon
    {
        pistol,
        shotGun,
        machineGun
    }

    /// <summary>
    /// Firing reads this on every shot, so a change alters the pattern at once. The fire clip is
    /// only set in Start and at the end of Reload, so a changed sound takes effect at the next
    /// reload.
    /// </summary>
    public Weapon weapon; //current gun
    //==================================================================//


    //==================================================================//


    //==================================================================//
    public float fireSpreading = 0.5f; //shotgun firespread 
    /// <summary>
    /// Seconds that FireRateCalulator_ blocks further shots. With 0.1, a held machine gun fires at
    /// most about ten times per second, and never more than once per frame.
    /// </summary>
    public float fireRate = 0.1f; //bullet rate
    public float damagePower = 500.0f; //how much damage 
    /// <summary>
    /// Rays cast per shotgun shot. The first goes exactly through the touch point, and each later
    /// ray gets a fresh random offset. Other weapons leave the loop after one ray, whatever this
    /// value is.
    /// </summary>
    public int bulletsPerShell = 7; //fire amount per tap
    /// <summary>
    /// Shots per clip. shellCount counts trigger pulls, not rays, so a shotgun shot of 7 rays uses
    /// one of the 7.
    /// </summary>
    public int clipSize = 7; //size of ammozin
    /// <summary>
    /// Seconds Reload waits between starting the reload clip and refilling the clip. Firing is
    /// blocked for the whole wait.
    /// </summary>
    public float reloadTime = 0.5f; //after amozin finishes how long to reload
    //==================================================================//
    #endregion

    //==================================================================//
    [SerializeField]
    private GameObject mainBody;
    /// <summary>
    /// LateUpdate treats this component's Damaged flag on mainBody as one hit: it takes 15 health
    /// and clears the flag.
    /// </summary>
    private HealthDamage damageScript;
    /// <summary>
    /// shellCount counts shots since the last reload, from 0 up to clipSize. Firing needs it below
    /// clipSize, and Reload sets it back to 0.
    /// </summary>
    [HideInInspector]
    public int shellCount;
    /// <summary>
    /// firedBullets rises by one per shot and is never reset in this class.
    /// </summary>
    [HideInInspector]
    public int firedBullets;

    /// <summary>
    /// Stays true for the whole Reload coroutine. It blocks firing and also blocks a second reload
    /// from starting.
    /// </summary>
    private bool reloading = false;
    /// <summary>
    /// Camera on this same object, used to turn the touch position into firing rays.
    /// </summary>
    private Camera mainCam;
    private Ray firingRay;
    /// <summary>
    /// Set by _PadTaped and cleared by _PadUntaped. While it is false, no shot fires and the
    /// empty-clip reload prompt does not start.
    /// </summary>
    private bool padTouch = false;
    /// <summary>
    /// Cleared for fireRate seconds after each shot by FireRateCalulator_.
    /// </summary>
    private bool firingAllowed = true;//recoil mode
    /// <summary>
    /// True from _StartEncounter until LateUpdate finishes the turn back to defaultPlayerRotaion.
    /// While it is true, LateUpdate steers the view, and a second _StartEncounter(true) is ignored.
    /// </summary>
    public bool encountering;
    /// <summary>
    /// dead is set when the view is lowered on death, so the drop happens only once.
    /// </summary>
    [HideInInspector]
    public bool dead;

    [SerializeField]
    private float startingRotationSpeed = 1.2f;
    /// <summary>
    /// Ceiling for rotationSpeed during encounters. rotationSpeed grows by 2 per second from 0, so
    /// with 7.0 the full turn rate is reached after about 3.5 seconds.
    /// </summary>
    [SerializeField]
    private float finalRotationSpeed = 7.0f;

    #region Health
    public float maxHealth = 100.0f;
    /// <summary>
    /// health starts at 100 and loses 15 per flagged hit in LateUpdate, clamped at 0. It is also
    /// forced to 0 whenever HealthPack has no children.
    /// </summary>
    [HideInInspector]
    public float health = 100.0f;
    #endregion


    #region HitEffect
    /// <summary>
    /// Spawned where a ray hits an object that has HealthDamage, and destroyed after 2 seconds.
    /// </summary>
    [SerializeField]
    private GameObject bloodPrefab;
    [SerializeField]
    private GameObject hitEffectParent;
    [SerializeField]
    private GameObject hitEffectPrefab;
    #endregion


    #region Reference_To_Parents
    //==================================================================//
    [SerializeField]
    private GameObject EnemyParent;
    /// <summary>
    /// The children of EnemyParent and CivilianParent are only counted. A waypoint's further wave
    /// waits until both are empty. A consumed direction point is kept 2 more seconds while
    /// civilians remain, and EnemyParent's first child is the turn target.
    /// </summary>
    [SerializeField]
    private GameObject CivilianParent;
    /// <summary>
    /// Holds one child per LevelSet, each of which holds groups of direction points, one group per
    /// encounter. Only group 0 and its point 0 are ever read, so points and groups are used up by
    /// destroying them.
    /// </summary>
    [SerializeField]
    private GameObject directionSetParent;
    /// <summary>
    /// The point the view turns toward when no enemy is present. LateUpdate skips turning while it
    /// is null or destroyed, since a destroyed Unity object tests as false.
    /// </summary>
    [SerializeField]
    private GameObject currentDirentionPoint;
    /// <summary>
    /// Multiplied by Time.deltaTime to give the Lerp factor. It is reset to 0 whenever a wave is
    /// checked for, the enemy count changes or the return turn begins, so each new turn starts
    /// gently.
    /// </summary>
    private float rotationSpeed;

    [SerializeField]
    private GameObject pathParent;
    /// <summary>
    /// Its child at LevelSet holds enemy path groups. LateUpdate destroys group 0 once it has no
    /// children, so the next group becomes group 0.
    /// </summary>
    public GameObject enemyPathParent;
    /// <summary>
    /// Its child at LevelSet supplies the PathManager the player follows, assigned once in Start.
    /// </summary>
    public GameObject playerPathParent;

    /// <summary>
    /// Parent of the tap markers. Earlier markers are destroyed when a new shot fires, so they do
    /// not pile up before their own 1 second timeout.
    /// </summary>
    [SerializeField]
    private GameObject bulletShotParent;
    /// <summary>
    /// Instantiated at the screen-space touch position with no rotation, then destroyed after 1
    /// second.
    /// </summary>
    [SerializeField]
    private GameObject tapPrefab;

    #endregion
    //==================================================================//


    private bool hitSoundPlaying = false;//for player damage
    private bool hitShoundAllowed = true;//allowed to player hit sound
    private int previousPlayerPoint = -1;
    /// <summary>
    /// The splineMove on mainBody. Its currentPoint and waypoints drive the level-end and encounter
    /// checks, and its speed is saved, set to 0 and restored around each encounter.
    /// </summary>
    [HideInInspector]
    public SWS.splineMove playerMovementScript;


    /// <summary>
    /// Helper object moved to mainBody every encounter frame and aimed with LookAt. Its rotation
    /// then becomes the target this object turns toward.
    /// </summary>
    private GameObject tempDirectionObj;
    /// <summary>
    /// Path speed recorded when an encounter starts and restored when it ends.
    /// </summary>
    private float defaultMovementSpeed;
    /// <summary>
    /// Set to identity at the start of each encounter. The closing turn lerps localRotation back to
    /// it.
    /// </summary>
    private Quaternion defaultPlayerRotaion;
    /// <summary>
    /// correctingDefaultRotation is set by EncounterChecker_ after the last direction point. It
    /// switches LateUpdate from turning toward targets to turning back, and it is cleared together
    /// with encountering.
    /// </summary>
    [HideInInspector]
    public bool correctingDefaultRotation = false;
    private GamePlay gamePlayScript;
    /// <summary>
    /// True during a Walk_ pass's half-second wait. A second pass started in that window skips
    /// playing the sound.
    /// </summary>
    private bool walking = false;
    /// <summary>
    /// encoutercount counts waves already spawned at the current waypoint. It is reset to 0 when an
    /// encounter starts and when it ends. CheckLevelForSpawning reads 0 and 1 to choose between the
    /// two waves of a waypoint.
    /// </summary>
    [HideInInspector]
    public int encoutercount;
    /// <summary>
    /// False until LateUpdate spawns an encounter's first wave, so that spawn happens only once per
    /// encounter.
    /// </summary>
    private bool spawned;
    /// <summary>
    /// Highest waypoint index seen so far. CheckLevelEncounters reacts only when currentPoint rises
    /// above it.
    /// </summary>
    private int previousPoint;
    private int previousEncouterCount;


    [SerializeField]
    private GameObject ReloadButton;
    /// <summary>
    /// Disabled in Start and enabled only for the 2 second prompt. Its enabled state also serves as
    /// the flag that stops LateUpdate from starting the prompt again.
    /// </summary>
    private Animator ReloadButtonAnimator;
    private bool reEncounteringCoroutine = false;
    private int previousEnemyCount = 0;
    private int continuousFireCounter = 0;

    /// <summary>
    /// Only its child count is read: with no children, LateUpdate sets health to 0.
    /// </summary>
    [SerializeField]
    private GameObject HealthPack;
    // Use this for initialization
    void Start()
    {
        // Start runs before the first LateUpdate, so every reference LateUpdate uses is filled in
        // here.
        mainCam = GetComponent<Camera>(); //Get reference camera
        // Finds GamePlay by object name. Its LevelSet then picks the per-level child under
        // playerPathParent, enemyPathParent and directionSetParent.
        gamePlayScript = GameObject.Find("PlayerCharater").GetComponent<GamePlay>();
        // Created once here and never parented; it is only used as a LookAt helper.
        tempDirectionObj = new GameObject("tempDirectionObj");
        ReloadButtonAnimator = ReloadButton.GetComponent<Animator>();
        // The reload prompt stays off until the clip runs empty.
        ReloadButtonAnimator.enabled = false;
        damageScript = mainBody.GetComponent<HealthDamage>();
        playerMovementScript = mainBody.GetComponent<SWS.splineMove>();
        // The fire clip is loaded now because a shot plays whatever clip WeaponsoundSource holds.
        if (weapon == Weapon.pistol)
        {
            WeaponsoundSource.clip = pistolFireSound;
        }
        else if (weapon == Weapon.shotGun)
        {
            WeaponsoundSource.clip = shotgunFireSound;
        }
        else if (weapon == Weapon.machineGun)
        {
            WeaponsoundSource.clip = machinegunFireSound;
        }

        // Picks the path for the current LevelSet; for example, LevelSet 2 uses the third child of
        // playerPathParent.
        playerMovementScript.pathContainer = playerPathParent.transform.GetChild(gamePlayScript.LevelSet).GetComponent<SWS.PathManager>();
        playerMovementScript.StartMove();
        PlayersoundSource.clip = walkSound;
        // Starts the footstep loop, which restarts itself every half second while health is above
        // 0.
        StartCoroutine(Walk_());

        // Seeds previousPoint so the starting waypoint is not treated as an advance by
        // CheckLevelEncounters.
        previousPoint = playerMovementScript.currentPoint;
    }

    void LateUpdate()
    {
        // An empty HealthPack counts as death. Health drops to 0, which stops hits, firing and
        // footsteps and lets the death drop below run.
        if (HealthPack.transform.childCount == 0)
        {
            health = 0;
        }
        // Reaching the last waypoint marks the level cleared, but only when that index is above 3.
        // For example, a 5-waypoint path is cleared on arriving at index 4, while a 4-waypoint
        // path never is here.
        if (playerMovementScript.currentPoint > 3 && playerMovementScript.currentPoint == (playerMovementScript.waypoints.Length - 1))
        {
            GameConstantLocal.GameOverPossibility = GameConstantLocal.GameOverPossibilities.LevelCleared;
        }
        // Runs before the rotation block, so a waypoint reached this frame starts its encounter
        // and spawns its first wave in this same frame.
        CheckLevelEncounters();

        // Removes the first enemy path group under the current LevelSet once it has no children,
        // letting the next group move to index 0. At most one group goes per frame.
        if (enemyPathParent.transform.GetChild(gamePlayScript.LevelSet).childCount > 0 && enemyPathParent.transform.GetChild(gamePlayScript.LevelSet).GetChild(0).childCount <= 0)
        {
            Destroy(enemyPathParent.transform.GetChild(gamePlayScript.LevelSet).GetChild(0).gameObject);
        }
        // Closing turn of an encounter, entered after EncounterChecker_ has set
        // correctingDefaultRotation for the last direction point.
        if (encountering && correctingDefaultRotation)
        {


            if (rotationSpeed < finalRotationSpeed)
            {
                // At 60 fps each frame adds about 0.033, so the Lerp factor rotationSpeed *
                // Time.deltaTime grows from 0 to about 0.117 per frame once rotationSpeed reaches
                // 7.
                rotationSpeed += Time.deltaTime * 2.0f;
            }
            // A factor below 1 closes part of the remaining difference each frame, about 12% at 60
            // fps at full speed, so the rotation only closes in on identity gradually.
            this.transform.localRotation = Quaternion.Lerp(transform.localRotation, defaultPlayerRotaion, rotationSpeed * Time.deltaTime);
            float currentAngle = Quaternion.Angle(this.transform.localRotation, defaultPlayerRotaion);

            // Only an exact zero angle ends the encounter. Then encountering and
            // correctingDefaultRotation clear, the saved speed resumes the path and the walk clip
            // is restored.
            if (currentAngle == 0.0f)
            {
                encountering = false;
                correctingDefaultRotation = false;
                playerMovementScript.ChangeSpeed(defaultMovementSpeed);
                PlayersoundSource.clip = walkSound;

            }
        }
        else if (encountering)
        {
            if (rotationSpeed < finalRotationSpeed)
            {
                rotationSpeed += Time.deltaTime * 2.0f;
            }
            // On the encounter's first frame, spawns the wave for the current waypoint and records
            // the enemy count as the baseline.
            if (!spawned)
            {
                CheckLevelForSpawning();
                spawned = true;
                previousEnemyCount = EnemyParent.transform.childCount;
            }
            else
            {
                // Any change in the enemy count, such as the targeted first child being removed,
                // restarts the turn slowly toward the new first child.
                if (previousEnemyCount != EnemyParent.transform.childCount)
                {
                    previousEnemyCount = EnemyParent.transform.childCount;
                    rotationSpeed = 0.0f;
                }
            }
            // Turns only while a direction point exists. When it is null or destroyed, the view
            // holds its rotation.
            if (currentDirentionPoint)
            {
                tempDirectionObj.transform.position = mainBody.transform.position;
                // Enemies come first: EnemyParent's first child is the target, and the direction
                // point is used only when no enemies remain.
                if (EnemyParent.transform.childCount > 0)
                {
                    tempDirectionObj.transform.LookAt(EnemyParent.transform.GetChild(0));
                }
                else
                {
                    tempDirectionObj.transform.LookAt(currentDirentionPoint.transform);
                }
                // This turn works on world rotation, unlike the closing turn, which uses
                // localRotation.
                this.transform.rotation = Quaternion.Lerp(transform.rotation, tempDirectionObj.transform.rotation, rotationSpeed * Time.deltaTime);
            }

        }
        // Damage is handled before input. On a frame where Damaged is set and the player is alive,
        // no shot, reload, prompt or death drop is processed.
        if (damageScript.Damaged && health > 0.0f)
        {
            // Each flagged hit costs 15. From 100, the seventh hit takes health from 10 to -5,
            // which is clamped to 0 just below.
            health -= 15.0f;
            if (health < 0.0f)
            {
                health = 0.0f;
            }
            if (health == 0.0f)
            {
                // At zero health the path mover stops for good, since nothing here restores the
                // speed after death.
                playerMovementScript.ChangeSpeed(0.0f);
            }
            // Clearing the flag makes one set of Damaged count as exactly one hit.
            damageScript.Damaged = false;
            // The fatal hit always starts Hit_, so the death sound plays over an earlier hit's.
            if (!hitSoundPlaying || health == 0.0f)
            {
                StartCoroutine(Hit_());
            }
        }
        else
        {
            // A press fires once. For the machine gun, holding the button tries to fire every
            // frame, limited by firingAllowed.
            if (Input.GetMouseButtonDown(0) || (Input.GetMouseButton(0) && weapon == Weapon.machineGun))//check touch on the screen
            {
                // All five must hold: pad touched, cooldown over, not reloading, shots left in the
                // clip and health above 0.
                if (padTouch && firingAllowed && !reloading && shellCount < clipSize && health > 0.0f)
                {
                    // Spread offset in screen pixels, zero for the first ray of every shot.
                    Vector2 spreading = Vector2.zero;
                    for (int i = 1; i <= bulletsPerShell; i++)
                    {
                        // Each ray starts from the touch point shifted by the current spread
                        // offset.
                        firingRay = mainCam.ScreenPointToRay(new Vector3(Input.mousePosition.x + spreading.x, Input.mousePosition.y + spreading.y, transform.position.z));// calculating
                        // Only the first ray replaces the tap marker, so a shotgun shot leaves one
                        // marker rather than one per ray.
                        if (i == 1)
                        {
                            if (bulletShotParent.transform.childCount > 0)
                            {
                                foreach (Transform child in bulletShotParent.transform)
                                {
                                    Destroy(child.gameObject);
                                }
                            }
                            GameObject bullet = Instantiate(tapPrefab, Input.mousePosition, Quaternion.identity, bulletShotParent.transform);
                            if (bullet)
                            {
                                Destroy(bullet, 1.0f);
                            }
                        }
                        RaycastHit firingResult;
                        // Uses the default layers and distance and takes the closest hit. An
                        // object hit without HealthDamage stops that ray with no effect.
                        if (Physics.Raycast(firingRay, out firingResult))
                        {
                            HealthDamage healthScript = firingResult.transform.GetComponent<HealthDamage>();
                            if (healthScript)
                            {
                                // Only the hit object's flag is set. For the player's own
                                // HealthDamage, LateUpdate turns such a flag into 15 damage.
                                healthScript.Damaged = true;
                                GameObject blood = Instantiate(bloodPrefab, firingResult.point, Quaternion.identity);
                                Destroy(blood, 2.0f);
                            }
                        }

                        // Non-shotgun weapons push i past bulletsPerShell so the loop ends after
                        // one ray. For example, with 7, i goes from 1 to 9, then to 10, which
                        // fails i <= 7.
                        if (weapon != Weapon.shotGun)//skipping for loop if it is not shotgun
                        {
                            i = i + (bulletsPerShell + 1);
                        }
                        else
                        {
                            // Draws a new offset for the next ray, x then y through Vector2's
                            // indexer, each between -fireSpreading and fireSpreading. With 0.5,
                            // that is at most half a pixel each way.
                            for (int j = 0; j < 2; j++)
                            {
                                spreading[j] = Random.Range(-fireSpreading, fireSpreading);
                            }
                        }
                    }
                    // Plays the fire clip once per shot, not once per ray.
                    WeaponsoundSource.Play();
                    // Shell and total counts rise once per shot, and then the cooldown starts.
                    shellCount++;
                    firedBullets++;
                    StartCoroutine(FireRateCalulator_());
                    // Returning here skips the reload prompt, right-click reload and death check
                    // for the frame a shot is fired.
                    return;
                }//end firing if
            }//end if button down


            // Starts the 2 second reload prompt when the clip is empty and the pad is touched. The
            // Animator's enabled check stops it from restarting every frame.
            if (padTouch && shellCount == clipSize && !ReloadButtonAnimator.enabled)
            {
                StartCoroutine(ReloadButtonAnimation());
            }
            if (Input.GetMouseButtonDown(1))//reload on right mouse button
            {
                ReloadButtonPressed();
            }
            // Death is applied on a frame with no hit and no shot. Since both need health above 0,
            // this runs no later than the frame after health reaches 0: it lowers the view by 1.4
            // once and sets dead.
            if (health <= 0.0f && !dead)
            {
                transform.Translate(0, -1.4f, 0);
                dead = true;
            }
        }//end health damage if esle
    }

    //==================================================================//
    #region Functions
    void CheckLevelEncounters()
    {
        // The level number comes from the CurrentLevel PlayerPrefs key, read every frame, falling
        // back to the default level constant.
        int currentLevel = PlayerPrefs.GetInt("CurrentLevel", GameConstantLocal.GamePlayerPrefs.DefaultValues.Level.CurrentLevel);
        // Acts only when the path index has risen, so each waypoint is checked once. previousPoint
        // is updated first, so an index passed over between two frames is never checked.
        if (previousPoint < playerMovementScript.currentPoint)
        {

            previousPoint = playerMovementScript.currentPoint;
            // Each level lists the waypoint indices that start an encounter. They must match the
            // waypoints CheckLevelForSpawning handles for the same level, or the player stops with
            // no wave spawned here. For example, level 1 stops at 1, 2, 4, 5 and 6 and passes 3.
            if (currentLevel == 1)
            {
                if (playerMovementScript.currentPoint == 1 || playerMovementScript.currentPoint == 2 ||
                    playerMovementScript.currentPoint == 4 || playerMovementScript.currentPoint == 5 ||
                    playerMovementScript.currentPoint == 6)
                {
                    // _StartEncounter(true) does nothing while an encounter is already running,
                    // and this waypoint is not checked again.
                    _StartEncounter(true);
                }
            }
            else if (currentLevel == 2)
            {
                if (playerMovementScript.currentPoint == 1 || playerMovementScript.currentPoint == 2 ||
                    playerMovementScript.currentPoint == 5 || playerMovementScript.currentPoint == 6 ||
                    playerMovementScript.currentPoint == 8 || playerMovementScript.currentPoint == 9 ||
                    playerMovementScript.currentPoint == 11)
                {
                    _StartEncounter(true);
                }
            }
            else if (currentLevel == 3)
            {
                if (playerMovementScript.currentPoint == 1 || playerMovementScript.currentPoint == 2 ||
                    playerMovementScript.currentPoint == 5 || playerMovementScript.currentPoint == 6 ||
                    playerMovementScript.currentPoint == 8 || playerMovementScript.currentPoint == 9 ||
                    playerMovementScript.currentPoint == 11)
                {
                    _StartEncounter(true);
                }
            }
            else if (currentLevel == 4)
            {
                if (playerMovementScript.currentPoint == 1 || playerMovementScript.currentPoint == 2 ||
                    playerMovementScript.currentPoint == 3 || playerMovementScript.currentPoint == 8 ||
                    playerMovementScript.currentPoint == 9 || playerMovementScript.currentPoint == 10 ||
                    playerMovementScript.currentPoint == 11 || playerMovementScript.currentPoint == 12)
                {
                    _StartEncounter(true);
                }
            }
            else if (currentLevel == 5)
            {
                if (playerMovementScript.currentPoint == 1 || playerMovementScript.currentPoint == 2 ||
                    playerMovementScript.currentPoint == 3 || playerMovementScript.currentPoint == 4 ||
                    playerMovementScript.currentPoint == 6 || playerMovementScript.currentPoint == 10 ||
                    playerMovementScript.currentPoint == 11)
                {
                    _StartEncounter(true);
                }
            }
            else if (currentLevel == 6)
            {
                if (playerMovementScript.currentPoint == 1 || playerMovementScript.currentPoint == 2 ||
                    playerMovementScript.currentPoint == 5 || playerMovementScript.currentPoint == 6 ||
                    playerMovementScript.currentPoint == 8 || playerMovementScript.currentPoint == 9 ||
                    playerMovementScript.currentPoint == 11)
                {
                    _StartEncounter(true);
                }
            }
            else if (currentLevel == 7)
            {
                if (playerMovementScript.currentPoint == 1 || playerMovementScript.currentPoint == 2 ||
                    playerMovementScript.currentPoint == 3 || playerMovementScript.currentPoint == 4 ||
                    playerMovementScript.currentPoint == 5 || playerMovementScript.currentPoint == 6 ||
                    playerMovementScript.currentPoint == 7)
                {
                    _StartEncounter(true);
                }
            }
            else if (currentLevel == 8)
            {
                if (playerMovementScript.currentPoint == 1 || playerMovementScript.currentPoint == 2 ||
                    playerMovementScript.currentPoint == 3 || playerMovementScript.currentPoint == 4 ||
                    playerMovementScript.currentPoint == 5 || playerMovementScript.currentPoint == 6)
                {
                    _StartEncounter(true);
                }
            }
            else if (currentLevel == 9)
            {
                if (playerMovementScript.currentPoint == 1 || playerMovementScript.currentPoint == 2 ||
                    playerMovementScript.currentPoint == 3 || playerMovementScript.currentPoint == 4 ||
                    playerMovementScript.currentPoint == 5 || playerMovementScript.currentPoint == 6 ||
                    playerMovementScript.currentPoint == 8 || playerMovementScript.currentPoint == 9)
                {
                    _StartEncounter(true);
                }
            }
            else if (currentLevel == 10)
            {
                if (playerMovementScript.currentPoint == 1 || playerMovementScript.currentPoint == 2 ||
                    playerMovementScript.currentPoint == 3 || playerMovementScript.currentPoint == 4 ||
                    playerMovementScript.currentPoint == 5 || playerMovementScript.currentPoint == 6 ||
                    playerMovementScript.currentPoint == 8)
                {
                    _StartEncounter(true);
                }
            }
            else if (currentLevel == 11)
            {
                if (playerMovementScript.currentPoint == 1 || playerMovementScript.currentPoint == 2 ||
                    playerMovementScript.currentPoint == 3 || playerMovementScript.currentPoint == 4 ||
                    playerMovementScript.currentPoint == 5 || playerMovementScript.currentPoint == 6 ||
                    playerMovementScript.currentPoint == 7 || playerMovementScript.currentPoint == 8)
                {
                    _StartEncounter(true);
                }
            }
            else if (currentLevel == 12)
            {
                // Level 12 places its last encounter at waypoint 16, so that waypoint is only
                // reached on a path of at least 17 waypoints.
                if (playerMovementScript.currentPoint == 1 || playerMovementScript.currentPoint == 4 ||
                    playerMovementScript.currentPoint == 8 || playerMovementScript.currentPoint == 9 ||
                    playerMovementScript.currentPoint == 12 || playerMovementScript.currentPoint == 16)
                {
                    _StartEncounter(true);
                }
            }
            else if (currentLevel == 13)
            {
                if (playerMovementScript.currentPoint == 1 || playerMovementScript.currentPoint == 2 ||
                   playerMovementScript.currentPoint == 6 || playerMovementScript.currentPoint == 7 ||
                   playerMovementScript.currentPoint == 10 || playerMovementScript.currentPoint == 13)
                {
                    _StartEncounter(true);
                }
            }
            else if (currentLevel == 14)
            {
                if (playerMovementScript.currentPoint == 1 || playerMovementScript.currentPoint == 2 ||
                   playerMovementScript.currentPoint == 4 || playerMovementScript.currentPoint == 6)
                {
                    _StartEncounter(true);
                }
            }
            else if (currentLevel == 15)
            {
                if (playerMovementScript.currentPoint == 1 || playerMovementScript.currentPoint == 2 ||
                    playerMovementScript.currentPoint == 3 || playerMovementScript.currentPoint == 7)
                {
                    _StartEncounter(true);
                }
            }
            else if (currentLevel == 16)
            {
                if (playerMovementScript.currentPoint == 1 || playerMovementScript.currentPoint == 2 ||
                   playerMovementScript.currentPoint == 6 || playerMovementScript.currentPoint == 10)
                {
                    _StartEncounter(true);
                }
            }
            else if (currentLevel == 17)
            {
                if (playerMovementScript.currentPoint == 1 || playerMovementScript.currentPoint == 2 ||
                   playerMovementScript.currentPoint == 3 || playerMovementScript.currentPoint == 4)
                {
                    _StartEncounter(true);
                }
            }
            else if (currentLevel == 18)
            {
                if (playerMovementScript.currentPoint == 1 || playerMovementScript.currentPoint == 2 ||
                   playerMovementScript.currentPoint == 4 || playerMovementScript.currentPoint == 5 ||
                   playerMovementScript.currentPoint == 6)
                {
                    _StartEncounter(true);
                }
            }
            else if (currentLevel == 19)
            {
                if (playerMovementScript.currentPoint == 1 || playerMovementScript.currentPoint == 2 ||
                   playerMovementScript.currentPoint == 3 || playerMovementScript.currentPoint == 6 ||
                    playerMovementScript.currentPoint == 7 || playerMovementScript.currentPoint == 8 || playerMovementScript.currentPoint == 11)
                {
                    _StartEncounter(true);
                }
            }
            else if (currentLevel == 20)
            {
                if (playerMovementScript.currentPoint == 1 || playerMovementScript.currentPoint == 2 ||
                   playerMovementScript.currentPoint == 3 || playerMovementScript.currentPoint == 4 ||
                    playerMovementScript.currentPoint == 5 || playerMovementScript.currentPoint == 6)
                {
                    _StartEncounter(true);
                }
            }
            else if (currentLevel == 21)
            {
                // Levels 21, 22 and 25 have no encounter at waypoint 1, and level 22's first
                // encounter is at 4.
                if (playerMovementScript.currentPoint == 2 || playerMovementScript.currentPoint == 6 ||
                   playerMovementScript.currentPoint == 7 || playerMovementScript.currentPoint == 8 ||
                   playerMovementScript.currentPoint == 10 || playerMovementScript.currentPoint == 11 || playerMovementScript.currentPoint == 14)
                {
                    _StartEncounter(true);
                }
            }
            else if (currentLevel == 22)
            {
                if (playerMovementScript.currentPoint == 4 || playerMovementScript.currentPoint == 8 ||
                   playerMovementScript.currentPoint == 9 || playerMovementScript.currentPoint == 10 ||
                   playerMovementScript.currentPoint == 12 || playerMovementScript.currentPoint == 13 || playerMovementScript.currentPoint == 16)
                {
                    _StartEncounter(true);
                }
            }
            else if (currentLevel == 23)
            {
                if (playerMovementScript.currentPoint == 1 || playerMovementScript.currentPoint == 2 ||
                   playerMovementScript.currentPoint == 3 || playerMovementScript.currentPoint == 4 ||
                   playerMovementScript.currentPoint == 5 || playerMovementScript.currentPoint == 6)
                {
                    _StartEncounter(true);
                }
            }
            else if (currentLevel == 24)
            {
                if (playerMovementScript.currentPoint == 1 || playerMovementScript.currentPoint == 2 ||
                   playerMovementScript.currentPoint == 4 || playerMovementScript.currentPoint == 5 ||
                   playerMovementScript.currentPoint == 6)
                {
                    _StartEncounter(true);
                }
            }
            else if (currentLevel == 25)
            {
                if (playerMovementScript.currentPoint == 2 || playerMovementScript.currentPoint == 6 ||
                   playerMovementScript.currentPoint == 7 || playerMovementScript.currentPoint == 8 ||
                   playerMovementScript.currentPoint == 10 || playerMovementScript.currentPoint == 11 || playerMovementScript.currentPoint == 14)
                {
                    _StartEncounter(true);
                }
            }

        }
    }
    void CheckLevelForSpawning()
    {
        // Chooses the wave for the current level and waypoint and passes its three arguments to
        // GamePlay._CharacterSpawner. It runs on an encounter's first frame, and again from
        // _StartEncounter(false) when the previous wave is cleared and encoutercount is above 0.
        int currentLevel = PlayerPrefs.GetInt("CurrentLevel", GameConstantLocal.GamePlayerPrefs.DefaultValues.Level.CurrentLevel);
        // Every call restarts the turn slowly, even when no branch below matches.
        rotationSpeed = 0.0f;
        if (currentLevel == 1)
        {
            // Single-wave waypoints leave encoutercount at 0, so _StartEncounter(false) never
            // calls back here for them.
            if (playerMovementScript.currentPoint == 1)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
            }
            else if (playerMovementScript.currentPoint == 2)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
            }
            else if (playerMovementScript.currentPoint == 4 && encoutercount == 0)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 4 && encoutercount == 1)
            {
                gamePlayScript._CharacterSpawner(0, 0, 1);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 5)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
            }
            else if (playerMovementScript.currentPoint == 6)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
            }
        }
        else if (currentLevel == 2)
        {
            if (playerMovementScript.currentPoint == 1)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
            }
            else if (playerMovementScript.currentPoint == 2)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
            }
            else if (playerMovementScript.currentPoint == 5)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
            }
            else if (playerMovementScript.currentPoint == 6)
            {
                gamePlayScript._CharacterSpawner(0, 0, 1);
            }
            else if (playerMovementScript.currentPoint == 8)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
            }
            else if (playerMovementScript.currentPoint == 9 && encoutercount == 0)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 9 && encoutercount == 1)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 11)
            {
                gamePlayScript._CharacterSpawner(0, 0, 1);
            }
        }
        else if (currentLevel == 3)
        {
            if (playerMovementScript.currentPoint == 1)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
            }
            else if (playerMovementScript.currentPoint == 2)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
            }
            else if (playerMovementScript.currentPoint == 5 && encoutercount == 0)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 5 && encoutercount == 1)
            {
                gamePlayScript._CharacterSpawner(0, 0, 1);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 6)
            {
                gamePlayScript._CharacterSpawner(0, 0, 1);
            }
            else if (playerMovementScript.currentPoint == 8)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
            }
            else if (playerMovementScript.currentPoint == 9 && encoutercount == 0)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 9 && encoutercount == 1)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 11)
            {
                gamePlayScript._CharacterSpawner(0, 0, 1);
            }
        }
        else if (currentLevel == 4)
        {
            if (playerMovementScript.currentPoint == 1)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
            }
            else if (playerMovementScript.currentPoint == 2)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
            }
            else if (playerMovementScript.currentPoint == 3 && encoutercount == 0)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 3 && encoutercount == 1)
            {
                gamePlayScript._CharacterSpawner(0, 0, 1);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 8)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
            }
            else if (playerMovementScript.currentPoint == 9)
            {
                gamePlayScript._CharacterSpawner(0, 0, 1);
            }
            else if (playerMovementScript.currentPoint == 10)
            {
                gamePlayScript._CharacterSpawner(0, 0, 1);
            }
            else if (playerMovementScript.currentPoint == 11)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
            }
            else if (playerMovementScript.currentPoint == 12 && encoutercount == 0)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 12 && encoutercount == 1)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
                encoutercount++;
            }
        }
        else if (currentLevel == 5)
        {
            if (playerMovementScript.currentPoint == 1 && encoutercount == 0)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 1 && encoutercount == 1)
            {
                gamePlayScript._CharacterSpawner(0, 0, 1);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 2)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
            }
            else if (playerMovementScript.currentPoint == 3)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
            }
            else if (playerMovementScript.currentPoint == 4)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
            }
            else if (playerMovementScript.currentPoint == 6)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
            }
            else if (playerMovementScript.currentPoint == 10 && encoutercount == 0)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 10 && encoutercount == 1)
            {
                gamePlayScript._CharacterSpawner(0, 0, 1);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 11)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
            }
        }
        else if (currentLevel == 6)
        {
            if (playerMovementScript.currentPoint == 1 && encoutercount == 0)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 1 && encoutercount == 1)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 2 && encoutercount == 0)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 2 && encoutercount == 1)
            {
                gamePlayScript._CharacterSpawner(0, 0, 1);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 5 && encoutercount == 0)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 5 && encoutercount == 1)
            {
                gamePlayScript._CharacterSpawner(0, 0, 1);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 6)
            {
                gamePlayScript._CharacterSpawner(0, 0, 1);
            }
            else if (playerMovementScript.currentPoint == 8)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
            }
            else if (playerMovementScript.currentPoint == 9 && encoutercount == 0)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 9 && encoutercount == 1)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 11 && encoutercount == 0)
            {
                gamePlayScript._CharacterSpawner(0, 1, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 11 && encoutercount == 1)
            {
                gamePlayScript._CharacterSpawner(0, 0, 1);
                encoutercount++;
            }
        }
        else if (currentLevel == 7)
        {
            if (playerMovementScript.currentPoint == 1 && encoutercount == 0)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 1 && encoutercount == 1)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 2 && encoutercount == 0)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 2 && encoutercount == 1)
            {
                gamePlayScript._CharacterSpawner(0, 0, 1);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 3 && encoutercount == 0)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 3 && encoutercount == 1)
            {
                gamePlayScript._CharacterSpawner(0, 1, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 4 && encoutercount == 0)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 4 && encoutercount == 1)
            {
                gamePlayScript._CharacterSpawner(0, 0, 1);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 5)
            {
                gamePlayScript._CharacterSpawner(0, 0, 1);
            }
            else if (playerMovementScript.currentPoint == 6 && encoutercount == 0)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 6 && encoutercount == 1)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
                encoutercount++;
            }
        }
        else if (currentLevel == 8)
        {
            if (playerMovementScript.currentPoint == 1 && encoutercount == 0)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 1 && encoutercount == 1)
            {
                gamePlayScript._CharacterSpawner(0, 0, 1);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 2 && encoutercount == 0)
            {
                gamePlayScript._CharacterSpawner(0, 1, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 2 && encoutercount == 1)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 3 && encoutercount == 0)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 3 && encoutercount == 1)
            {
                gamePlayScript._CharacterSpawner(0, 1, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 4 && encoutercount == 0)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 4 && encoutercount == 1)
            {
                gamePlayScript._CharacterSpawner(0, 0, 1);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 5)
            {
                gamePlayScript._CharacterSpawner(0, 1, 0);
            }
            else if (playerMovementScript.currentPoint == 6 && encoutercount == 1)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 6 && encoutercount == 0)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
                encoutercount++;
            }
        }
        else if (currentLevel == 9)
        {
            if (playerMovementScript.currentPoint == 1 && encoutercount == 0)
            {
                gamePlayScript._CharacterSpawner(0, 1, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 1 && encoutercount == 1)
            {
                gamePlayScript._CharacterSpawner(0, 0, 1);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 2 && encoutercount == 0)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 2 && encoutercount == 1)
            {
                gamePlayScript._CharacterSpawner(0, 0, 1);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 3)
            {
                gamePlayScript._CharacterSpawner(0, 0, 1);
            }
            else if (playerMovementScript.currentPoint == 4 && encoutercount == 0)
            {
                gamePlayScript._CharacterSpawner(0, 1, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 4 && encoutercount == 1)
            {
                gamePlayScript._CharacterSpawner(0, 0, 1);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 5)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
            }
            else if (playerMovementScript.currentPoint == 6)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
            }
            else if (playerMovementScript.currentPoint == 8 && encoutercount == 0)
            {
                gamePlayScript._CharacterSpawner(0, 1, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 8 && encoutercount == 1)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 9 && encoutercount == 0)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 9 && encoutercount == 1)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
                encoutercount++;
            }
        }
        else if (currentLevel == 10)
        {
            if (playerMovementScript.currentPoint == 1 && encoutercount == 0)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 1 && encoutercount == 1)
            {
                gamePlayScript._CharacterSpawner(0, 1, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 2 && encoutercount == 0)
            {
                gamePlayScript._CharacterSpawner(0, 1, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 2 && encoutercount == 1)
            {
                gamePlayScript._CharacterSpawner(0, 0, 1);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 3 && encoutercount == 0)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 3 && encoutercount == 1)
            {
                gamePlayScript._CharacterSpawner(0, 1, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 4 && encoutercount == 0)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 4 && encoutercount == 1)
            {
                gamePlayScript._CharacterSpawner(0, 0, 1);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 5)
            {
                gamePlayScript._CharacterSpawner(0, 1, 0);
            }
            else if (playerMovementScript.currentPoint == 6)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
            }
            else if (playerMovementScript.currentPoint == 8 && encoutercount == 0)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 8 && encoutercount == 1)
            {
                gamePlayScript._CharacterSpawner(1, 0, 0);
                encoutercount++;
            }
        }
        else if (currentLevel == 11)
        {
            // Level 11 has no two-wave waypoints; each listed waypoint spawns a single wave with
            // the arguments shown.
            if (playerMovementScript.currentPoint == 1)
            {
                gamePlayScript._CharacterSpawner(1, 1, 0);
            }
            else if (playerMovementScript.currentPoint == 2)
            {
                gamePlayScript._CharacterSpawner(0, 0, 2);
            }
            else if (playerMovementScript.currentPoint == 3)
            {
                gamePlayScript._CharacterSpawner(1, 0, 1);
            }
            else if (playerMovementScript.currentPoint == 4)
            {
                gamePlayScript._CharacterSpawner(1, 1, 0);
            }
            else if (playerMovementScript.currentPoint == 5)
            {
                gamePlayScript._CharacterSpawner(1, 0, 1);
            }
            else if (playerMovementScript.currentPoint == 6)
            {
                gamePlayScript._CharacterSpawner(0, 2, 0);
            }
            else if (playerMovementScript.currentPoint == 7)
            {
                gamePlayScript._CharacterSpawner(1, 1, 0);
            }
            else if (playerMovementScript.currentPoint == 8)
            {
                gamePlayScript._CharacterSpawner(0, 0, 1);
            }
        }
        else if (currentLevel == 12)
        {
            if (playerMovementScript.currentPoint == 1)
            {
                gamePlayScript._CharacterSpawner(1, 1, 0);
            }
            else if (playerMovementScript.currentPoint == 4 && encoutercount == 0)
            {
                gamePlayScript._CharacterSpawner(1, 1, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 4 && encoutercount == 1)
            {
                gamePlayScript._CharacterSpawner(0, 1, 1);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 8)
            {
                gamePlayScript._CharacterSpawner(1, 1, 0);
            }
            else if (playerMovementScript.currentPoint == 9)
            {
                gamePlayScript._CharacterSpawner(0, 1, 1);
            }
            else if (playerMovementScript.currentPoint == 12)
            {
                gamePlayScript._CharacterSpawner(1, 1, 0);
            }
            else if (playerMovementScript.currentPoint == 16)
            {
                gamePlayScript._CharacterSpawner(0, 0, 1);
            }
        }
        else if (currentLevel == 13)
        {
            if (playerMovementScript.currentPoint == 1)
            {
                gamePlayScript._CharacterSpawner(1, 1, 0);
            }
            else if (playerMovementScript.currentPoint == 2 && encoutercount == 0)
            {
                gamePlayScript._CharacterSpawner(1, 1, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 2 && encoutercount == 1)
            {
                gamePlayScript._CharacterSpawner(0, 1, 1);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 6)
            {
                gamePlayScript._CharacterSpawner(0, 1, 0);
            }
            else if (playerMovementScript.currentPoint == 7 && encoutercount == 0)
            {
                gamePlayScript._CharacterSpawner(1, 1, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 7 && encoutercount == 1)
            {
                gamePlayScript._CharacterSpawner(0, 1, 1);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 10)
            {
                gamePlayScript._CharacterSpawner(0, 0, 2);
            }
            else if (playerMovementScript.currentPoint == 13)
            {
                gamePlayScript._CharacterSpawner(0, 2, 0);
            }
        }
        else if (currentLevel == 14)
        {
            if (playerMovementScript.currentPoint == 1)
            {
                gamePlayScript._CharacterSpawner(2, 0, 0);
            }
            else if (playerMovementScript.currentPoint == 2)
            {
                gamePlayScript._CharacterSpawner(0, 2, 0);
            }
            else if (playerMovementScript.currentPoint == 4 && encoutercount == 0)
            {
                gamePlayScript._CharacterSpawner(1, 1, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 4 && encoutercount == 1)
            {
                gamePlayScript._CharacterSpawner(1, 1, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 6 && encoutercount == 0)
            {
                gamePlayScript._CharacterSpawner(0, 2, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 6 && encoutercount == 1)
            {
                gamePlayScript._CharacterSpawner(0, 1, 1);
                encoutercount++;
            }
        }
        else if (currentLevel == 15)
        {
            if (playerMovementScript.currentPoint == 1 && encoutercount == 0)
            {
                gamePlayScript._CharacterSpawner(0, 2, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 1 && encoutercount == 1)
            {
                gamePlayScript._CharacterSpawner(0, 0, 1);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 2 && encoutercount == 0)
            {
                gamePlayScript._CharacterSpawner(1, 1, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 2 && encoutercount == 1)
            {
                gamePlayScript._CharacterSpawner(0, 0, 2);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 3 && encoutercount == 0)
            {
                gamePlayScript._CharacterSpawner(0, 2, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 3 && encoutercount == 1)
            {
                gamePlayScript._CharacterSpawner(0, 2, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 7 && encoutercount == 0)
            {
                gamePlayScript._CharacterSpawner(1, 1, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 7 && encoutercount == 1)
            {
                gamePlayScript._CharacterSpawner(0, 2, 0);
                encoutercount++;
            }
        }
        else if (currentLevel == 16)
        {
            if (playerMovementScript.currentPoint == 1)
            {
                gamePlayScript._CharacterSpawner(0, 2, 1);
            }
            else if (playerMovementScript.currentPoint == 2 && encoutercount == 0)
            {
                gamePlayScript._CharacterSpawner(1, 2, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 2 && encoutercount == 1)
            {
                gamePlayScript._CharacterSpawner(0, 2, 1);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 6)
            {
                gamePlayScript._CharacterSpawner(1, 1, 0);
            }
            else if (playerMovementScript.currentPoint == 10)
            {
                gamePlayScript._CharacterSpawner(1, 2, 0);
            }
        }
        else if (currentLevel == 17)
        {
            if (playerMovementScript.currentPoint == 1 && encoutercount == 0)
            {
                gamePlayScript._CharacterSpawner(1, 2, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 1 && encoutercount == 1)
            {
                gamePlayScript._CharacterSpawner(0, 1, 2);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 2 && encoutercount == 0)
            {
                gamePlayScript._CharacterSpawner(1, 2, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 2 && encoutercount == 1)
            {
                gamePlayScript._CharacterSpawner(0, 1, 2);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 3)
            {
                gamePlayScript._CharacterSpawner(1, 2, 0);
            }
            else if (playerMovementScript.currentPoint == 4)
            {
                gamePlayScript._CharacterSpawner(0, 2, 1);
            }
        }
        else if (currentLevel == 18)
        {
            if (playerMovementScript.currentPoint == 1)
            {
                gamePlayScript._CharacterSpawner(0, 2, 1);
            }
            else if (playerMovementScript.currentPoint == 2)
            {
                gamePlayScript._CharacterSpawner(1, 2, 0);
            }
            else if (playerMovementScript.currentPoint == 4)
            {
                gamePlayScript._CharacterSpawner(1, 2, 0);
            }
            else if (playerMovementScript.currentPoint == 5)
            {
                gamePlayScript._CharacterSpawner(0, 2, 1);
            }
            else if (playerMovementScript.currentPoint == 6)
            {
                gamePlayScript._CharacterSpawner(1, 2, 0);
            }
        }
        else if (currentLevel == 19)
        {
            if (playerMovementScript.currentPoint == 1)
            {
                gamePlayScript._CharacterSpawner(0, 2, 1);
            }
            else if (playerMovementScript.currentPoint == 2)
            {
                gamePlayScript._CharacterSpawner(0, 2, 1);
            }
            else if (playerMovementScript.currentPoint == 3)
            {
                gamePlayScript._CharacterSpawner(0, 2, 0);
            }
            else if (playerMovementScript.currentPoint == 6)
            {
                gamePlayScript._CharacterSpawner(1, 2, 0);
            }
            else if (playerMovementScript.currentPoint == 7)
            {
                gamePlayScript._CharacterSpawner(0, 0, 3);
            }
            else if (playerMovementScript.currentPoint == 8)
            {
                gamePlayScript._CharacterSpawner(1, 2, 0);
            }
            else if (playerMovementScript.currentPoint == 11)
            {
                gamePlayScript._CharacterSpawner(0, 2, 1);

            }
        }
        else if (currentLevel == 20)
        {
            if (playerMovementScript.currentPoint == 1)
            {
                gamePlayScript._CharacterSpawner(0, 3, 0);
            }
            else if (playerMovementScript.currentPoint == 2)
            {
                gamePlayScript._CharacterSpawner(0, 1, 1);
            }
            else if (playerMovementScript.currentPoint == 3)
            {
                gamePlayScript._CharacterSpawner(1, 2, 0);
            }
            else if (playerMovementScript.currentPoint == 4)
            {
                gamePlayScript._CharacterSpawner(0, 1, 2);
            }
            else if (playerMovementScript.currentPoint == 5)
            {
                gamePlayScript._CharacterSpawner(1, 2, 0);
            }
            else if (playerMovementScript.currentPoint == 6)
            {
                gamePlayScript._CharacterSpawner(0, 3, 0);
            }

        }
        else if (currentLevel == 21)
        {
            if (playerMovementScript.currentPoint == 2)
            {
                gamePlayScript._CharacterSpawner(0, 1, 2);
            }
            else if (playerMovementScript.currentPoint == 6)
            {
                gamePlayScript._CharacterSpawner(0, 3, 0);
            }
            else if (playerMovementScript.currentPoint == 7)
            {
                gamePlayScript._CharacterSpawner(0, 1, 2);
            }
            else if (playerMovementScript.currentPoint == 8)
            {
                gamePlayScript._CharacterSpawner(0, 1, 2);
            }
            else if (playerMovementScript.currentPoint == 10)
            {
                gamePlayScript._CharacterSpawner(0, 3, 0);
            }
            else if (playerMovementScript.currentPoint == 11)
            {
                gamePlayScript._CharacterSpawner(0, 3, 0);
            }
            else if (playerMovementScript.currentPoint == 14)
            {
                gamePlayScript._CharacterSpawner(0, 3, 0);
            }

        }
        else if (currentLevel == 22)
        {
            if (playerMovementScript.currentPoint == 4)
            {
                gamePlayScript._CharacterSpawner(0, 1, 1);

            }
            else if (playerMovementScript.currentPoint == 8)
            {
                gamePlayScript._CharacterSpawner(0, 3, 0);
            }
            else if (playerMovementScript.currentPoint == 9)
            {
                gamePlayScript._CharacterSpawner(0, 1, 0);

            }
            else if (playerMovementScript.currentPoint == 10)
            {
                gamePlayScript._CharacterSpawner(0, 1, 1);
            }
            else if (playerMovementScript.currentPoint == 12)
            {
                gamePlayScript._CharacterSpawner(0, 3, 0);

            }
            else if (playerMovementScript.currentPoint == 13)
            {
                gamePlayScript._CharacterSpawner(0, 3, 0);
            }
            else if (playerMovementScript.currentPoint == 16)
            {
                gamePlayScript._CharacterSpawner(0, 3, 0);
            }

        }
        else if (currentLevel == 23)
        {
            if (playerMovementScript.currentPoint == 1 && encoutercount == 0)
            {
                gamePlayScript._CharacterSpawner(0, 3, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 1 && encoutercount == 1)
            {
                gamePlayScript._CharacterSpawner(0, 0, 3);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 2)
            {
                gamePlayScript._CharacterSpawner(0, 3, 0);
            }
            else if (playerMovementScript.currentPoint == 3 && encoutercount == 0)
            {
                gamePlayScript._CharacterSpawner(0, 3, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 3 && encoutercount == 1)
            {
                gamePlayScript._CharacterSpawner(0, 1, 2);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 4)
            {
                gamePlayScript._CharacterSpawner(0, 2, 1);
            }
            else if (playerMovementScript.currentPoint == 5)
            {
                gamePlayScript._CharacterSpawner(0, 1, 1);
            }
            else if (playerMovementScript.currentPoint == 6)
            {
                gamePlayScript._CharacterSpawner(0, 3, 0);
            }

        }
        else if (currentLevel == 24)
        {
            if (playerMovementScript.currentPoint == 1 && encoutercount == 0)
            {
                gamePlayScript._CharacterSpawner(0, 3, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 1 && encoutercount == 1)
            {
                gamePlayScript._CharacterSpawner(0, 2, 1);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 2 && encoutercount == 0)
            {
                gamePlayScript._CharacterSpawner(0, 3, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 2 && encoutercount == 1)
            {
                gamePlayScript._CharacterSpawner(0, 1, 2);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 4)
            {
                gamePlayScript._CharacterSpawner(0, 3, 0);
            }
            else if (playerMovementScript.currentPoint == 5)
            {
                gamePlayScript._CharacterSpawner(0, 3, 0);
            }
            else if (playerMovementScript.currentPoint == 6)
            {
                gamePlayScript._CharacterSpawner(0, 2, 0);
            }


        }
        else if (currentLevel == 25)
        {
            // Uses the same waypoints and single waves as level 21, except that waypoints 2 and 14
            // get two waves each.
            if (playerMovementScript.currentPoint == 2 && encoutercount == 0)
            {
                gamePlayScript._CharacterSpawner(0, 2, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 2 && encoutercount == 1)
            {
                gamePlayScript._CharacterSpawner(0, 1, 2);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 6)
            {
                gamePlayScript._CharacterSpawner(0, 3, 0);
            }
            else if (playerMovementScript.currentPoint == 7)
            {
                gamePlayScript._CharacterSpawner(0, 1, 2);
            }
            else if (playerMovementScript.currentPoint == 8)
            {
                gamePlayScript._CharacterSpawner(0, 1, 2);
            }
            else if (playerMovementScript.currentPoint == 10)
            {
                gamePlayScript._CharacterSpawner(0, 3, 0);
            }
            else if (playerMovementScript.currentPoint == 11)
            {
                gamePlayScript._CharacterSpawner(0, 3, 0);
            }
            else if (playerMovementScript.currentPoint == 14 && encoutercount == 0)
            {
                gamePlayScript._CharacterSpawner(0, 3, 0);
                encoutercount++;
            }
            else if (playerMovementScript.currentPoint == 14 && encoutercount == 1)
            {
                gamePlayScript._CharacterSpawner(0, 1, 2);
                encoutercount++;
            }

        }
    }

    /// <summary>
    /// Picks the next direction point after a delay and then resumes polling. It is used after a
    /// new wave is checked for, so the point EncounterChecker_ destroyed has left the hierarchy
    /// before group 0's first child is read.
    /// </summary>
    IEnumerator GetCurrrentDirection(float delay)
    {
        yield return new WaitForSeconds(delay);
        // If the group has no points left, currentDirentionPoint keeps the destroyed reference, so
        // the view stops turning toward it. The next EncounterChecker_ pass with no enemies then
        // starts the closing turn.
        if (directionSetParent.transform.GetChild(gamePlayScript.LevelSet).GetChild(0).childCount > 0)
        {
            currentDirentionPoint = directionSetParent.transform.GetChild(gamePlayScript.LevelSet).GetChild(0).GetChild(0).gameObject;
        }
        StartCoroutine(EncounterChecker_());
    }
    /// <summary>
    /// _StartEncounter(true) begins an encounter at a new waypoint, and _StartEncounter(false)
    /// continues the running one after a wave is cleared. Both paths pick a direction point and
    /// start EncounterChecker_.
    /// </summary>
    public void _StartEncounter(bool newPlace)
    {
        // A new-place call during a running encounter is ignored, while continue calls always
        // pass.
        if (!encountering || !newPlace)
        {
            bool checkForSpawning = false;

            // A further wave is asked for only at a two-wave waypoint (encoutercount above 0), and
            // only once enemies and civilians are all gone.
            if (!newPlace && encoutercount > 0 && EnemyParent.transform.childCount <= 0 && CivilianParent.transform.childCount <= 0)
            {
                CheckLevelForSpawning();
                checkForSpawning = true;
            }
            // Fresh encounter. spawned false lets LateUpdate's rotation block spawn the first
            // wave, and the current speed is saved. The player keeps moving for 1.7 seconds before
            // StopPlayer halts it.
            if (!encountering)
            {
                spawned = false;
                encountering = true;
                defaultMovementSpeed = playerMovementScript.speed;
                defaultPlayerRotaion = Quaternion.identity;
                encoutercount = 0;
                StartCoroutine(StopPlayer(1.7f));
            }
            // After a spawn check, the direction point is read with a 0.25 second delay; otherwise
            // it is read right away.
            if (checkForSpawning)
            {
                StartCoroutine(GetCurrrentDirection(0.25f));
            }
            else
            {
                if (directionSetParent.transform.GetChild(gamePlayScript.LevelSet).childCount > 0)
                {
                    // Group 0 holds the points for the current encounter, and its first child is
                    // the earliest one not yet used up.
                    currentDirentionPoint = directionSetParent.transform.GetChild(gamePlayScript.LevelSet).GetChild(0).GetChild(0).gameObject;
                }
                StartCoroutine(EncounterChecker_());
            }
        }

    }
    /// <summary>
    /// Lets the player keep walking for delay seconds into the encounter before stopping the path
    /// mover. LateUpdate restores the saved speed when the encounter ends.
    /// </summary>
    IEnumerator StopPlayer(float delay)
    {
        yield return new WaitForSeconds(delay);
        playerMovementScript.ChangeSpeed(0.0f);
    }
    /// <summary>
    /// Polls every 0.1 seconds by starting a new copy of itself while any enemy remains. Once none
    /// remain, it either moves on to the next direction point or starts the closing turn.
    /// </summary>
    public IEnumerator EncounterChecker_()
    {
        yield return new WaitForSeconds(0.1f);
        bool alive = false;
        if (EnemyParent.transform.childCount > 0)
        {
            alive = true;
        }
        if (!alive)
        {
            // With civilians present, the point is kept 2 more seconds, so the view stays on it
            // meanwhile. Without civilians, it goes at the end of the frame.
            if (CivilianParent.transform.childCount > 0)
            {
                Destroy(currentDirentionPoint, 2.0f);
            }
            else
            {
                Destroy(currentDirentionPoint);
            }
            // Destroy takes effect only at the end of the frame, so the point just destroyed still
            // counts here. A group whose last point was just used therefore goes through
            // _StartEncounter(false) once more, and reaches the branch below on a later pass once
            // the point is gone.
            if (directionSetParent.transform.GetChild(gamePlayScript.LevelSet).childCount > 0 && directionSetParent.transform.GetChild(gamePlayScript.LevelSet).GetChild(0).childCount > 0)
            {
                _StartEncounter(false);
            }
            else
            {
                // Last point of the group. Removing group 0 hands the next group to the next
                // waypoint's encounter, and the return turn starts from rotationSpeed 0 with
                // encoutercount cleared.
                if (directionSetParent.transform.GetChild(gamePlayScript.LevelSet).childCount > 0)
                {
                    Destroy(directionSetParent.transform.GetChild(gamePlayScript.LevelSet).GetChild(0).gameObject);
                }
                correctingDefaultRotation = true;
                rotationSpeed = 0.0f;
                encoutercount = 0;
            }

        }
        else
        {
            StartCoroutine(EncounterChecker_());
        }

    }
    /// <summary>
    /// Public hooks that set and clear padTouch. Shots and the reload prompt need it to be true.
    /// </summary>
    public void _PadTaped()
    {
        padTouch = true;
    }
    public void _PadUntaped()
    {
        padTouch = false;
    }

    /// <summary>
    /// Reloads only when at least one shot has been fired and no reload is running; a full clip is
    /// left as it is.
    /// </summary>
    public void ReloadButtonPressed()
    {
        if (!reloading && shellCount > 0)
        {
            StartCoroutine(Reload());
        }
    }
    #endregion

    //==================================================================//

    //==================================================================//
    #region Animation__Sounds
    IEnumerator Hit_()
    {
        // This flag stops both a second non-fatal Hit_ and the footstep loop from replacing the
        // clip while this sound plays.
        hitSoundPlaying = true;
        // A fatal hit plays the death clip and finishes at once, leaving deathSound as the
        // source's clip.
        if (health <= 0.0f)
        {
            PlayersoundSource.clip = deathSound;
            PlayersoundSource.Play();
        }
        else
        {
            PlayersoundSource.clip = hitSound;
            PlayersoundSource.Play();
            // Non-fatal hits during these 1.5 seconds still cost health in LateUpdate but start no
            // new sound.
            yield return new WaitForSeconds(1.5f);
            // Puts the walk clip back so Walk_ plays footsteps again after the 1.5 s hit sound,
            // unless a later hit was fatal and its death clip is playing.
            if (health > 0.0f)
            {
                PlayersoundSource.clip = walkSound;
            }
        }
        hitSoundPlaying = false;
    }
    /// <summary>
    /// Footstep loop. Each pass waits half a second, may replay PlayersoundSource from the start,
    /// then starts the next pass while health is above 0, so the loop ends for good after death.
    /// </summary>
    IEnumerator Walk_()
    {
        // walking keeps a pass that starts during another's wait from playing its sound.
        if (!walking)
        {
            walking = true;
            yield return new WaitForSeconds(.5f);
            // GameOverPossibility other than LevelInProcedure is set at the end of the path, which
            // silences footsteps from then on.
            if (GameConstantLocal.GameOverPossibility == GameConstantLocal.GameOverPossibilities.LevelInProcedure && playerMovementScript.speed > 0.0f && !hitSoundPlaying)
            {
                // Play restarts the current clip every half second. The speed check keeps it
                // silent once StopPlayer has halted the path mover during an encounter.
                PlayersoundSource.Play();
            }

        }
        walking = false;
        if (health > 0.0f)
        {
            StartCoroutine(Walk_());
        }
    }
    /// <summary>
    /// Keeps reloading true for reloadTime seconds while the reload clip plays, then puts the fire
    /// clip back and refills the clip by setting shellCount to 0.
    /// </summary>
    IEnumerator Reload()
    {
        reloading = true;
        if (weapon == Weapon.pistol)
        {
            WeaponsoundSource.clip = pistolReloadSound;
        }
        else if (weapon == Weapon.shotGun)
        {
            WeaponsoundSource.clip = shotgunReloadSound;
        }
        else if (weapon == Weapon.machineGun)
        {
            WeaponsoundSource.clip = machinegunReloadSound;
        }
        WeaponsoundSource.Play();
        yield return new WaitForSeconds(reloadTime);
        // The fire clip has to be restored here, since shots play whatever clip WeaponsoundSource
        // holds.
        if (weapon == Weapon.pistol)
        {
            WeaponsoundSource.clip = pistolFireSound;
        }
        else if (weapon == Weapon.shotGun)
        {
            WeaponsoundSource.clip = shotgunFireSound;
        }
        else if (weapon == Weapon.machineGun)
        {
            WeaponsoundSource.clip = machinegunFireSound;
        }
        shellCount = 0;
        reloading = false;
    }
    /// <summary>
    /// Started once per shot. Each copy clears firingAllowed and restores it fireRate seconds
    /// later.
    /// </summary>
    IEnumerator FireRateCalulator_()
    {
        firingAllowed = false;
        yield return new WaitForSeconds(fireRate);
        firingAllowed = true;
    }
    /// <summary>
    /// Plays the reload prompt for 2 seconds by enabling the Animator. It then disables it and sets
    /// the button's scale back to 1, so the button is not left at an animated size.
    /// </summary>
    IEnumerator ReloadButtonAnimation()
    {
        ReloadButtonAnimator.enabled = true;
        yield return new WaitForSeconds(2);
        ReloadButtonAnimator.enabled = false;
        ReloadButton.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
    }
    #endregion
    //==================================================================//

}
