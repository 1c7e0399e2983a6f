/*
 * Turns an enemy toward the player and shoots in timed bursts, driven from LateUpdate, with the
 * AiSystem on mainParent supplying life state, the attacking flag and spline progress. Once the
 * spline reaches point index 2, the AI is told to attack. The body then lerps toward the player
 * through a helper object, and shots fire only after it faces within 5 degrees. Three coroutines
 * gate the shots: CheckFiringPause_ opens and closes bursts, FireRateCalulator_ spaces single
 * shots, and Reload_ refills the clip once shellCount reaches clipSize. Each gate calls
 * _BehaviourReset with a state name so behaviour follows the weapon.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyShooting : MonoBehaviour
{
    #region References

    [SerializeField]
    private AudioClip pistolFireSound, pistolReloadSound, shotgunFireSound, shotgunReloadSound, machinegunFireSound, machinegunReloadSound;
    [SerializeField]
    private AudioSource WeaponsoundSource;
    
    #endregion

    #region for hierarchy

    [SerializeField]
    private Transform mainParent;
    /// <summary>
    /// Fetched from mainParent in Start, and read every frame by LateUpdate and the coroutines, so
    /// mainParent must carry an AiSystem.
    /// </summary>
    private AiSystem mainParentAiScript;
    /// <summary>
    /// Created in Start and destroyed on death; it is moved to mainParent's position and looks at
    /// the player to give the target rotation.
    /// </summary>
    public GameObject playerReletive;
    public GameObject Player;
    
    #endregion

    #region Weapon Settings Enum

    public enum Weapon
    {
        pistol,
        shotGun,
        machineGun
    }

    #endregion

    #region weapnSetting variables

    [SerializeField]
    private GameObject newWeaponClip, oldWeaponClip;
    public Weapon weapon;
    public float fireSpreading = 0.5f;
    public float fireRate = 0.1f;
    public float range = 500f;
    /// <summary>
    /// shellCount counts shots in the current clip and is reset by Reload_; firedBullets only
    /// grows, and zero means no shot has fired yet.
    /// </summary>
    [HideInInspector]
    public int shellCount, firedBullets;
    public float damagePower = 10f;
    public int bulletsPerShell = 7;
    public int clipSize = 7;
    public float reloadTime = 2f;
    /// <summary>
    /// Widens the random range on both sides; any value above zero also spreads single shots and
    /// the first shotgun pellet.
    /// </summary>
    public float unAccuracy;
    [SerializeField]
    private Transform visualRayOrigin;
    [SerializeField]
    private float rotationSpeed = 8.0f;
    [SerializeField]
    private float minFiringDuration = 4f, maxFiringDuration = 6f, minFiringDelay = 0f, maxFiringDelay = 2f;
    /// <summary>
    /// True while CheckFiringPause_ holds fire; it is cleared only for the length of a burst.
    /// </summary>
    private bool firingPause;
    [SerializeField]
    private GameObject FiringEffect;

    #endregion

    #region Getter Setter Variables

    [Header("GetterSetterVariable")]
    public bool firingAllowed = true;
    public bool reloading;
    private Ray firingRay;
    /// <summary>
    /// Set once aim is within 5 degrees of the player, and firing needs it; cleared only after the
    /// body has turned back to defaultRotaion.
    /// </summary>
    private bool directionToTarget;
    private Quaternion defaultRotaion;
    /// <summary>
    /// Makes defaultRotaion keep only the rotation from before the first attack turn.
    /// </summary>
    private bool rotaionSaved;
    #endregion

    /// <summary>
    /// Makes _StartAttack run once; CheckFiringPause_ opens bursts only after it is set.
    /// </summary>
    private bool attacking;
    private bool dead;
    private HealthDamage healthDamageScript;
    private GameObject HealthPack;
    /// <summary>
    /// Pellets fired since the current burst opened; reset to 0 in CheckFiringPause_.
    /// </summary>
    private int continousFire = 0;
   
    [SerializeField]
    private GameObject hitEffectPrefab;
    private GameObject hitEffectParent;
    /// <summary>
    /// Looks up scene objects by name; both must exist, since firing reads HealthPack and parents
    /// effects under BulletHitParent.
    /// </summary>
    private void Awake()
    {
        hitEffectParent = GameObject.Find("BulletHitParent");
        HealthPack = GameObject.Find("HealthPack");
        shellCount = firedBullets = 0;
    }
    public float StartingDelay = 2f;
    /// <summary>
    /// Player must exist by that name, and the weapon's fire clip is loaded so the first shot plays
    /// the right sound; the pause loop started here reschedules itself.
    /// </summary>
    private void Start()
    {
        mainParentAiScript = mainParent.GetComponent<AiSystem>();
        Player = GameObject.Find("Player");
        healthDamageScript = Player.GetComponent<HealthDamage>();
        playerReletive = new GameObject("ReletiveTransform");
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
        newWeaponClip.SetActive(false);
        oldWeaponClip.SetActive(true);
        FiringEffect.SetActive(false);
        StartCoroutine(CheckFiringPause_());
    }
    void LateUpdate()
    {
        #region DeathChecker
        // Runs once on death: detaches from the parent hierarchy and switches behaviour to Died.
        if (mainParentAiScript.lifeStatus == AiSystem.LifeState.Dead && !dead)
        {
            // Zeroes the x and z components and keeps y and w, so the body keeps its heading but
            // stands upright.
            mainParent.rotation = new Quaternion(0, mainParent.rotation.y, 0, mainParent.rotation.w);
            mainParent.parent = null;
            dead = true;
            mainParentAiScript._BehaviourReset("Died");
        }
        #endregion
        // While the spline is moving, the same upright correction is applied every frame.
        if(mainParentAiScript.splineMoveScript&&mainParentAiScript.splineMoveScript.speed > 0)
        {
            mainParent.rotation = new Quaternion(0, mainParent.rotation.y, 0, mainParent.rotation.w);
        }

        #region StartAttack and Destroying the DND curve and Points at end
        if (mainParentAiScript.splineMoveScript && mainParentAiScript.splineMoveScript.pathContainer)
        {
            if (mainParentAiScript.splineMoveScript.currentPoint >= 2 && !attacking)
            {
                attacking = true;
                mainParentAiScript._StartAttack();
            }            else if (mainParentAiScript.lifeStatus == AiSystem.LifeState.Dead)
            {
                Destroy(mainParentAiScript.splineMoveScript.pathContainer.gameObject);
            }
        }
        #endregion
        if (mainParentAiScript.lifeStatus == AiSystem.LifeState.Dead)
        {
            Destroy(playerReletive);
        }
        #region player verification
        else if (mainParentAiScript.attacking)
        {
            // The pre-attack rotation is saved so the body can turn back to it when attacking
            // ends.
            if(!rotaionSaved)
            {
                defaultRotaion = mainParent.rotation;
                rotaionSaved = true;
            }
            playerReletive.transform.position = mainParent.transform.position;
            playerReletive.transform.LookAt(Player.transform);
            // The blend factor is rotationSpeed times frame time: at 8 and 60 fps about 0.13, so
            // each frame closes roughly 13% of the remaining angle.
            mainParent.rotation = Quaternion.Lerp(mainParent.rotation, playerReletive.transform.rotation, rotationSpeed * Time.deltaTime);
            float angle = Quaternion.Angle(mainParent.rotation, playerReletive.transform.rotation);
            // Firing waits for directionToTarget, set once the Lerp has brought the angle under 5
            // degrees: while the player moves the Lerp keeps lagging a little, so 0 may never come.
            if (angle < 5.0f)
            {
                directionToTarget = true;
            }
        }
        else if (!mainParentAiScript.attacking&&directionToTarget)
        {
            // Turns back toward the saved rotation; directionToTarget stays true, keeping this
            // branch running, until the angle reads 0.
            mainParent.rotation = Quaternion.Lerp(mainParent.rotation, defaultRotaion, rotationSpeed * Time.deltaTime);
            float angle = Quaternion.Angle(mainParent.rotation, defaultRotaion);
            if (angle == 0)
            {
                directionToTarget = false;

            }       
        }
        #endregion
        #region firing
        // A shot needs an open burst window, a finished fire-rate cooldown, rounds left in the
        // clip, and a live, attacking AI with its aim on target.
        if (!firingPause && firingAllowed && shellCount < clipSize && mainParentAiScript.lifeStatus == AiSystem.LifeState.Alive && mainParentAiScript.attacking && directionToTarget)
        {
            if (firedBullets == 0)
            {
                // The very first shot switches behaviour to Aggressive before any burst has done
                // so.
                mainParentAiScript._BehaviourReset("Aggressive");
            }
            Vector2 randomRange = Vector2.zero;
            Vector3 dirctionWithFireSpread = transform.forward;
            // A shotgun fires bulletsPerShell pellets; other weapons leave after one pass because
            // of the jump below.
            for (int i = 1; i <= bulletsPerShell; i++)
            {
                // The first shotgun pellet flies straight unless unAccuracy is set. Example:
                // fireSpreading 0.5 and unAccuracy 0 give x and y offsets between -0.5 and 0.5.
                if ((weapon == Weapon.shotGun && i > 1) || unAccuracy > 0)
                {
                    for (int axis = 0; axis < 2; axis++)
                    {
                        randomRange[axis] = Random.Range(-(fireSpreading + unAccuracy), (fireSpreading + unAccuracy));
                    }
                }
                if (i == 1)
                {
                    FiringEffect.transform.Rotate(0, 0, Random.Range(0, 360));
                    FiringEffect.SetActive(true);
                }
                // Offsets are added to the previous pellet's direction, not to transform.forward,
                // so over seven pellets the spread builds up along the loop.
                dirctionWithFireSpread = new Vector3(dirctionWithFireSpread.x + randomRange.x, dirctionWithFireSpread.y + randomRange.y, dirctionWithFireSpread.z);
                firingRay = new Ray(transform.position, dirctionWithFireSpread);
                // Runs only while continousFire is 0, on the first pellet after a burst opens. It
                // removes the last HealthPack child and shows a hit effect for 2 seconds.
                if (HealthPack.transform.childCount > 0 && continousFire == 0)
                {
                    Destroy(HealthPack.transform.GetChild(HealthPack.transform.childCount - 1).gameObject);
                    GameObject HealthPackDestroyObjectVFX = Instantiate(hitEffectPrefab, hitEffectParent.transform);
                    Destroy(HealthPackDestroyObjectVFX, 2.0f);
                }
                continousFire++;
                if (weapon != Weapon.shotGun)
                {
                    // Ends the loop after its first pass.
                    i = bulletsPerShell + 1;
                }
            }

            WeaponsoundSource.Play();
            // shellCount triggers a reload at clipSize. The coroutine blocks the next shot for
            // fireRate seconds, so 0.1 allows at most about ten shots a second.
            shellCount++;
            firedBullets++;
            StartCoroutine(FireRateCalulator_());
        }
        else
        {
            // reloading keeps Reload_ from starting again on later frames of the same reload.
            if (shellCount >= clipSize && !reloading)
            {
                StartCoroutine(Reload_());
            }
            // If the AI stops attacking while the animator still has Attack set, behaviour falls
            // back to Normal.
            if (!mainParentAiScript.attacking && mainParentAiScript.CharacterAnimator.GetBool("Attack") && mainParentAiScript.lifeStatus == AiSystem.LifeState.Alive)
            {
                mainParentAiScript._BehaviourReset("Normal");
            }
            // The muzzle effect is hidden on every frame without a shot, so it shows only on shot
            // frames.
            FiringEffect.SetActive(false);
        }
        #endregion
    }

    /// <summary>
    /// Each run closes fire, then waits: StartingDelay before any shot, a random delay after. If
    /// the conditions still hold, it opens a burst of random length, then starts itself again. When
    /// not attacking it polls every 0.1 seconds.
    /// </summary>
    IEnumerator CheckFiringPause_()
    {
        firingPause = true;
        if (attacking)
        {
            if (firedBullets == 0)
            {
                yield return new WaitForSeconds(StartingDelay);
            }
            else
            {
                yield return new WaitForSeconds(Random.Range(minFiringDelay, maxFiringDelay));
            }
          
            // If the conditions fail after the wait, no burst opens and the next run waits again.
            if (firingAllowed && shellCount < clipSize && mainParentAiScript.lifeStatus == AiSystem.LifeState.Alive && mainParentAiScript.attacking && directionToTarget)
            {
                continousFire = 0;
                mainParentAiScript._BehaviourReset("Aggressive");
                firingPause = false;
                yield return new WaitForSeconds(Random.Range(minFiringDuration, maxFiringDuration));
                // The burst ends when the next run sets firingPause again.
                mainParentAiScript._BehaviourReset("None");
            }
        }
        else
        {
            yield return new WaitForSeconds(0.1f);
        }

        StartCoroutine(CheckFiringPause_());
    }
    #region reload weapons
    /// <summary>
    /// Shows the new clip model and plays the reload sound. After reloadTime it refills the clip,
    /// restores the fire sound and swaps the models back. Behaviour changes apply only while alive.
    /// </summary>
    IEnumerator Reload_()
    {
        newWeaponClip.SetActive(true);
        oldWeaponClip.SetActive(false);
        if (mainParentAiScript.lifeStatus == AiSystem.LifeState.Alive)
        {
            mainParentAiScript._BehaviourReset("Reload");
        }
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
        shellCount = 0;
        reloading = false;
        if(mainParentAiScript.lifeStatus == AiSystem.LifeState.Alive)
        {
            mainParentAiScript._BehaviourReset("Aggressive");
        }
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
        newWeaponClip.SetActive(false);
        oldWeaponClip.SetActive(true);
    }
    #endregion
    #region fireRate Calculator
    /// <summary>
    /// Clears firingAllowed for fireRate seconds after each shot.
    /// </summary>
    IEnumerator FireRateCalulator_()
    {
        firingAllowed = false;
        yield return new WaitForSeconds(fireRate);
        firingAllowed = true;
    }  
    #endregion  
}
