/*
 * Drives one civilian that follows a spline path, turns to face the player at a set waypoint,
 * shows fear, and dies when shot or when the path ends. A coroutine ticking every 0.1 s plays a
 * queue of Animator bool states built by _BehaviourReset. On each tick it sets the spline speed
 * from the active state, starts footstep sounds and turns hit flags on the ragdoll bones into
 * health loss. LateUpdate runs the turn-and-fear sequence together with StartAfraid_ and
 * ChangingDirection, through the shared changingDirection, directionToPlayer and afraiding flags.
 * It also ends the civilian once a death condition is met.
 */
using Extra;
using SWS;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;


public class CivilianAi : MonoBehaviour
{
    [SerializeField]
    private GameObject HeadshotAnimation;

    /// <summary>
    /// The state constants are Animator bool parameter names, read and set through GetBool and
    /// SetBool. The nested BehaviourGroup constants are the names _BehaviourReset accepts.
    /// </summary>
    public struct AnimeStates
    {
        public const string Idle = "Idle";
        public const string CrochIdel = "CrochIdel";
        public const string CrouchWalk = "CrouchWalk";

        public const string Run = "Run";
        public const string Walk = "Walk";

        public const string Fear = "Fear";
        public const string Death = "Death";

        /// <summary>
        /// _BehaviourReset has its own branches for Normal, Afraid and Died; None and any other
        /// name fall through to a single Idle entry.
        /// </summary>
        public struct BehaviourGroup
        {
            public const string None = "None";

            public const string Normal = "Normal";
            public const string Afraid = "Afraid";
            public const string Aggressive = "Aggressive";
            public const string Reload = "Reload";
            public const string Died = "Died";
        }
    }

    [SerializeField]
    private RagdollParts Ragdoll;

    /// <summary>
    /// Waypoint routes for _CheckDestinationArival; PathIndex and PathPointIndex select the current
    /// point within them.
    /// </summary>
    public List<Path> Paths = new List<Path>();

    private GameObject PointingArrow = null;

    [SerializeField]
    private float MaxHealth = 100;

    [SerializeField]
    private float DisturbanceDistance                   =   7f;

    public bool LoopAllDestinations                     =   true;

    [SerializeField]
    private float DestinationRangeRadius                =   3f;

    [SerializeField]
    private float FollowRange                           =   9f;

    [SerializeField]
    private float AttackRange                           =   0.25f;

    [SerializeField]
    private float MinAttackDelay                        =   0.01f;

    [SerializeField]
    private float MaxAttackDelay                        =   0.05f;

    [SerializeField]
    private AudioClip[] WalkSound;

    [SerializeField]
    private AudioClip[] DeathSound;

    public AudioSource SoundSource                      =   null;

    private GameObject Player                           =   null;

    private TouchShooting PlayerScript                  =   null;

    public Animator CharacterAnimator                   =   null;

    public float Health                                 =   0;

    [SerializeField]
    bool BattleAtDestination                            =   false;

    public Transform PathParent;

    private int PathIndex                               =   0;

    private int PathPointIndex                          =   0;

    public LifeState lifeStatus;
    
    public enum LifeState: int
    {
        Alive,
        Dead
    }

    [HideInInspector]
    public GameObject DisturbanceObject                 =   null;

    private Vector3 DisturbancePosition                 =   Vector3.zero;

    private bool Disturbance                            =   false;

    /// <summary>
    /// Seconds of fear left, counted down by FearDuration_; zero means no fear period is running,
    /// and _CheckDisturbacePosition only starts one then.
    /// </summary>
    private int FearDuration                            =   0;

    public NavMeshAgent CharacterNavMeshAgent           =   null;

    /// <summary>
    /// Parallel to BehaviourDuration: entry i is an Animator state and BehaviourDuration[i] is how
    /// many 0.1 s ticks of AnimeManager_ it lasts.
    /// </summary>
    public List<string> BehaviourGroup                  =   new List<string>();

    public List<int> BehaviourDuration                  =   new List<int>();

    /// <summary>
    /// Set while the four-argument SoundSystem_ is playing; that overload does nothing while it is
    /// true.
    /// </summary>
    private bool SoundCoroutineRunning                  =   false;

    private GameObject CharactersParent                 =   null;

    [SerializeField]
    private float rotationSpeed                         =   8f;

    /// <summary>
    /// AnimeCounter counts ticks spent in the entry at AnimeIndex; both go back to 0 on every
    /// _BehaviourReset.
    /// </summary>
    private bool SpecificAnimationState                 =   false;

    private int AnimeCounter                            =   0;

    private int AnimeIndex                              =   0;

    private string CurrentAnimeSate                     =   "";

    public string BehaviourName                         =   "";

    /// <summary>
    /// Set by _BehaviourReset so that the tick which applies the new queue does not count towards
    /// its duration.
    /// </summary>
    private bool NewBehaviourArrived                    =   false;

    private splineMove splineMoveScript;

    public bool attacking                               =   false;

    private int walkingSoundIndex;

    private float walkDelay;

    /// <summary>
    /// True while a walkAndRun chain is running, so _ManageSwsByAnimation starts no second chain of
    /// footsteps.
    /// </summary>
    private bool walking                                =   false;

    /// <summary>
    /// changingDirection marks a turn in progress; directionToPlayer tells LateUpdate whether it is
    /// turning toward the player (false) or back to defaultRotation (true).
    /// </summary>
    private bool changingDirection                      =   false;

    private bool directionToPlayer                      =   false;

    private Quaternion defaultRotation;

    /// <summary>
    /// Ensures defaultRotation is captured only on the first frame of the turn, not overwritten as
    /// the civilian rotates.
    /// </summary>
    private bool rotationSaved                          =   false;

    /// <summary>
    /// Helper placed at the civilian's position and aimed at the player each frame; its rotation is
    /// the target of the turn.
    /// </summary>
    private GameObject temporaryObject;

    [SerializeField]
    private GameObject enemyParent                      =   null;

    /// <summary>
    /// Makes the end-of-life handling in LateUpdate run only once.
    /// </summary>
    private bool died                                   =   false;

    public bool afraiding                               =   false;

    // Start is called before the first frame update
    void Start()
    {
        // One footstep clip is picked per civilian and reused for every step.
        walkingSoundIndex = Random.Range(0, WalkSound.Length);

        temporaryObject = new GameObject("temporaryObject");

        Health = MaxHealth;

        splineMoveScript = GetComponent<splineMove>();

        // The scene must contain an object named Camera that carries TouchShooting; otherwise the
        // next line throws.
        Player = GameObject.Find("Camera");
        PlayerScript = Player.GetComponent<TouchShooting>();

        CharactersParent = GameObject.Find("EnemyParent");

        playerSplineMoveScript = Player.GetComponent<splineMove>();

        PathIndex = Random.Range(0, Paths.Count);
        PathPointIndex = 0;

        // The queue has to be filled before the coroutine starts, because its first tick reads
        // BehaviourGroup[0].
        _BehaviourReset("Normal");
        StartCoroutine(AnimeManager_());

        // The spline mover positions the body; root motion is switched on only for the death
        // animation.
        CharacterAnimator.applyRootMotion = false;
    }

    void LateUpdate()
    {
        if (splineMoveScript.pathContainer)
        {
            // Reaching point 2 begins the turn toward the player; the three flags keep a second
            // sequence from starting while one is under way.
            if (splineMoveScript.currentPoint == 2 && !afraiding && !changingDirection && !afraidCoroutine)
            {
                changingDirection = true;

                StartCoroutine(StartAfraid_());
            }

            if (!died)
            {
                // Ends the civilian when health is gone, when it reaches point 3, or when the
                // player script reports correctingDefaultRotation.
                if (Health <= 0 || splineMoveScript.currentPoint == 3 || PlayerScript.correctingDefaultRotation)
                {
                    died = true;

                    Destroy(splineMoveScript.pathContainer.gameObject);
                    // The 4-second delay gives the death animation and sound time to play before
                    // the object and its turning helper go.
                    Destroy(gameObject, 4);
                    Destroy(temporaryObject, 4);
                }
            }

            if (splineMoveScript)
            {
                if (splineMoveScript.speed > 0)
                {
                    // Keeping only the y and w components drops pitch and roll, so a moving
                    // civilian stays upright and turns only about the vertical axis.
                    transform.rotation = new Quaternion(0, transform.rotation.y, 0, transform.rotation.w);
                }
            }
        }

        if (afraiding)
        {
            // While afraid the civilian keeps facing the player every frame; the z angle is then
            // zeroed to remove roll.
            transform.LookAt(Player.transform);

            transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, 0);
        }

        if (!directionToPlayer && changingDirection)
        {
            if (!rotationSaved)
            {
                // Resetting to None queues Idle, so at its next tick AnimeManager_ stops the
                // spline mover while the civilian turns.
                _BehaviourReset(AnimeStates.BehaviourGroup.None);

                defaultRotation = transform.rotation;

                rotationSaved = true;
            }

            temporaryObject.transform.position = transform.position;

            temporaryObject.transform.LookAt(Player.transform);
            // Each frame moves a fraction rotationSpeed * deltaTime of the remaining way; with 8
            // at 60 frames per second that is about 0.13, so the turn eases out.
            transform.rotation = Quaternion.Lerp(transform.rotation, temporaryObject.transform.rotation, rotationSpeed * Time.deltaTime);

            transform.rotation = new Quaternion(0, transform.rotation.y, 0, transform.rotation.w);

            float rotationAngle = Quaternion.Angle(transform.rotation, new Quaternion(0, temporaryObject.transform.rotation.y, 0, temporaryObject.transform.rotation.w));

            // The turn counts as done within 5 degrees, as the player may be moving; only then
            // does StartAfraid_ see directionToPlayer and start the fear.
            if (rotationAngle < 5.0f && !CharacterAnimator.GetBool("Afraid"))
            {
                directionToPlayer = true;
                changingDirection = false;
            }
        }
        else if (directionToPlayer && changingDirection)
        {
            // The return turn starts once ChangingDirection fires, one second after the fear ends.
            // It lerps back to the rotation saved before the first turn.
            transform.rotation = Quaternion.Lerp(transform.rotation, defaultRotation, rotationSpeed * Time.deltaTime);

            transform.rotation = new Quaternion(0, transform.rotation.y, 0, transform.rotation.w);

            float rotationAngle = Quaternion.Angle(transform.rotation, defaultRotation);

            if (rotationAngle == 0)
            {
                _BehaviourReset("Normal");

                changingDirection = false;
            }
        }
    }

    private void _ManageSwsByAnimation()
    {
        // These four states stand still, so the spline speed is set to 0; every other state moves
        // at 5.5.
        if (CharacterAnimator.GetBool("Idle") || 
            CharacterAnimator.GetBool("Fear") ||
            CharacterAnimator.GetBool("Death") ||
            CharacterAnimator.GetBool("CrochIdel"))
        {
            splineMoveScript.ChangeSpeed(0f);

            if (CharacterAnimator.GetBool("Death"))
            {
                // During Death the animation is allowed to move the body.
                CharacterAnimator.applyRootMotion = true;
            }
        }
        else
        {
            splineMoveScript.ChangeSpeed(5.5f);

            if (!walking)
            {
                if (CharacterAnimator.GetBool("Walk") || CharacterAnimator.GetBool("Run"))
                {
                    SoundSource.clip = WalkSound[walkingSoundIndex];

                    StartCoroutine(walkAndRun());
                }
            }
        }
    }

    /// <summary>
    /// Plays one footstep, then waits a step interval and calls itself again while Walk or Run is
    /// still set. For example, Walk gives one quiet step every 0.6 s, and Run a louder step every
    /// 0.25 s. Once neither state is set, the chain stops and clears walking.
    /// </summary>
    IEnumerator walkAndRun()
    {
        walking = true;

        if (CharacterAnimator.GetBool("Walk"))
        {
            SoundSource.volume = 0.125f;
            walkDelay = 0.6f;
        }
        else if (CharacterAnimator.GetBool("Run"))
        {
            SoundSource.volume = 0.3f;
            walkDelay = 0.25f;
        }

        SoundSource.Play();

        yield return new WaitForSeconds(walkDelay);

        if (CharacterAnimator.GetBool("Walk") || CharacterAnimator.GetBool("Run"))
        {
            StartCoroutine(walkAndRun());
        }
        else
        {
            walking = false;
        }
    }

    /// <summary>
    /// Adds the state if a roll of 1..100 is divisible by NewSkipChance. With 1 every roll passes,
    /// so each shown call always adds its state. With 2, only the even rolls, 50 of 100, would add
    /// it.
    /// </summary>
    private void _BehaviourMaker(string NewState, int NewDuration, int NewSkipChance)
    {
        if ((Random.Range(1, 100 + 1) % NewSkipChance) == 0)
        {
            BehaviourGroup.Add(NewState);

            BehaviourDuration.Add(NewDuration);
        }
    }

    /// <summary>
    /// Rebuilds the queue from scratch for the named behaviour. Durations are in 0.1 s ticks.
    /// Normal gives Run for 150..179 ticks (15–17.9 s) and then Walk for 250..499 ticks.
    /// Random.Range with integers excludes its upper bound.
    /// </summary>
    public void _BehaviourReset(string NewBehaviour)
    {
        NewBehaviourArrived = true;

        AnimeCounter = 0;
        AnimeIndex = 0;

        BehaviourName = NewBehaviour;

        BehaviourGroup.Clear();
        BehaviourDuration.Clear();

        if (NewBehaviour == AnimeStates.BehaviourGroup.Normal)
        {
            _BehaviourMaker(AnimeStates.Run, Random.Range(150, 180), 1);
            _BehaviourMaker(AnimeStates.Walk, Random.Range(250, 500), 1);
        }
        else if (NewBehaviour == AnimeStates.BehaviourGroup.Afraid)
        {
            _BehaviourMaker(AnimeStates.Fear, 10, 1);
        }
        else if(NewBehaviour == AnimeStates.BehaviourGroup.Died)
        {
            _BehaviourMaker(AnimeStates.Death, 10, 1);
        }
        else
        {
            _BehaviourMaker(AnimeStates.Idle, Random.Range(250, 500), 1);
        }
    }

    /// <summary>
    /// Runs every 0.1 s for the civilian's whole life. When AnimeCounter is 0, it applies the
    /// queued state at AnimeIndex. It then counts the tick, and it moves to the next entry once the
    /// counter passes that entry's duration. For example, with Normal it plays Run for 151 counted
    /// ticks, then Walk. When the queue ends, Normal is rebuilt with new random durations, and any
    /// other behaviour starts again from its first entry.
    /// </summary>
    IEnumerator AnimeManager_()
    {
        if (AnimeCounter == 0)
        {
            // Clearing the flag here means a reset made between ticks still counts this tick. The
            // Normal rebuild below sets the flag again, so that tick goes uncounted.
            NewBehaviourArrived = false;

            if (AnimeIndex >= BehaviourGroup.Count && BehaviourName == AnimeStates.BehaviourGroup.Normal)
            {
                _BehaviourReset(AnimeStates.BehaviourGroup.Normal);
            }

            // Clears at most one of these four flags, the first one found set, before raising the
            // new state's flag.
            if(CharacterAnimator.GetBool(AnimeStates.Idle))
            {
                CharacterAnimator.SetBool(AnimeStates.Idle, false);
            }
            else if (CharacterAnimator.GetBool(AnimeStates.Walk))
            {
                CharacterAnimator.SetBool(AnimeStates.Walk, false);
            }
            else if (CharacterAnimator.GetBool(AnimeStates.Run))
            {
                CharacterAnimator.SetBool(AnimeStates.Run, false);
            }
            else if(CharacterAnimator.GetBool(AnimeStates.Fear))
            {
                CharacterAnimator.SetBool(AnimeStates.Fear, false);
            }

            CharacterAnimator.SetBool(BehaviourGroup[AnimeIndex], true);
        }

        if (!NewBehaviourArrived)
        {
            AnimeCounter++;
        }

        if (AnimeCounter > BehaviourDuration[AnimeIndex])
        {
            AnimeCounter = 0;
            AnimeIndex++;

            // Normal is left past its end, so the next tick rebuilds it above.
            if (AnimeIndex >= BehaviourGroup.Count && BehaviourName != AnimeStates.BehaviourGroup.Normal)
            {
                AnimeIndex = 0;
            }
        }

        _ManageSwsByAnimation();

        if (PlayerScript.dead)
        {
            attacking = false;
        }

        // Hits are read only while alive, so a dead civilian takes no further damage.
        if(lifeStatus != LifeState.Dead)
            _CheckRagdollDamage();

        yield return new WaitForSeconds(0.1f);
        StartCoroutine(AnimeManager_());
    }

    public void DestroyCivilian()
    {
        Destroy(temporaryObject);
        Destroy(transform.gameObject);
    }

    bool afraidCoroutine;
    private splineMove playerSplineMoveScript;
    /// <summary>
    /// Waits, checking every 0.1 s, until LateUpdate finishes the turn toward the player. It then
    /// holds Afraid for 2.7 s, goes back to Normal and schedules the return turn. afraidCoroutine
    /// stays true from the first check until the fear ends, which stops LateUpdate from starting
    /// another sequence.
    /// </summary>
    private IEnumerator StartAfraid_()
    {
        afraidCoroutine = true;

        if (directionToPlayer)
        {
            afraiding = true;

            _BehaviourReset(AnimeStates.BehaviourGroup.Afraid);

            yield return new WaitForSeconds(2.7f);

            _BehaviourReset(AnimeStates.BehaviourGroup.Normal);

            StartCoroutine(ChangingDirection());

            afraidCoroutine = false;
        }
        else
        {
            yield return new WaitForSeconds(0.1f);
            StartCoroutine(StartAfraid_());
        }
    }
    
    /// <summary>
    /// The one-second pause lets the civilian stand in Normal before LateUpdate begins the return
    /// turn. Clearing afraiding stops it from facing the player.
    /// </summary>
    IEnumerator ChangingDirection()
    {
        yield return new WaitForSeconds(1f);

        changingDirection = true;

        afraiding = false;
    }

    /// <summary>
    /// A new fear period can start only when none is running. The civilian becomes afraid if either
    /// the disturbance (DisturbanceObject, when set) or the player is closer than
    /// DisturbanceDistance.
    /// </summary>
    public void _CheckDisturbacePosition()
    {
        if (FearDuration == 0)
        {
            // The disturbance is where DisturbanceObject stands now; with none set, only the
            // player counts.
            if (DisturbanceObject)
            {
                DisturbancePosition = DisturbanceObject.transform.position;
            }

            float CurrentDisturbanceDistance = Vector3.Distance(DisturbancePosition, transform.position);
            float CurrentPlayerDistance = Vector3.Distance(Player.transform.position, transform.position);

            if ((DisturbanceObject && CurrentDisturbanceDistance < DisturbanceDistance) || CurrentPlayerDistance < DisturbanceDistance)
            {
                // StartCoroutine runs FearDuration_ up to its first yield, so FearDuration is
                // already nonzero when this returns, and a repeated call does nothing.
                StartCoroutine(FearDuration_());
            }
        }
    }

    /// <summary>
    /// Each instance waits one second, takes one off the count and starts the next instance while
    /// time remains. For example, a roll of 15 ends the fear 15 seconds later.
    /// </summary>
    private IEnumerator FearDuration_()
    {
        if (FearDuration == 0)
        {
            // Fear lasts 15..21 seconds. The countdown goes down by one each second, and when it
            // reaches zero a living civilian's behaviour returns to Normal.
            FearDuration = Random.Range(15, 22);
            
            _BehaviourReset(AnimeStates.BehaviourGroup.Afraid);
        }

        yield return new WaitForSeconds(1);

        FearDuration--;

        if(FearDuration > 0)
        {
            StartCoroutine(FearDuration_());
        }
        else if (lifeStatus == LifeState.Alive)
        {
            _BehaviourReset(AnimeStates.BehaviourGroup.Normal);
        }
    }

    /// <summary>
    /// Only one hit group is handled per tick, in the order head, torso, limbs. Flags in the other
    /// groups stay set and are handled on later ticks, 0.1 s apart. Every group deals 5 times the
    /// player's damagePower. For example, with a damagePower of 4 each hit costs 20, so 100 health
    /// lasts 5 hits.
    /// </summary>
    private void _CheckRagdollDamage()
    {
        float DamageValue = 0;

        if (Ragdoll.Head.GetComponent<HealthDamage>().Damaged)
        {
            DamageValue = 5;

            Ragdoll.Head.GetComponent<HealthDamage>().Damaged = false;
        }
        else if (Ragdoll.MidleSpine.GetComponent<HealthDamage>().Damaged || Ragdoll.Pelvis.GetComponent<HealthDamage>().Damaged)
        {
            DamageValue = 5;

            // Both torso flags are cleared together, so hits on spine and pelvis in the same tick
            // count once.
            Ragdoll.MidleSpine.GetComponent<HealthDamage>().Damaged = false;
            Ragdoll.Pelvis.GetComponent<HealthDamage>().Damaged = false;
        }
        else if(Ragdoll.LeftUpperArm.GetComponent<HealthDamage>().Damaged ||
            Ragdoll.LeftForeArm.GetComponent<HealthDamage>().Damaged ||
            Ragdoll.RightUpperArm.GetComponent<HealthDamage>().Damaged ||
            Ragdoll.RightForeArm.GetComponent<HealthDamage>().Damaged ||
            Ragdoll.LeftUpperLeg.GetComponent<HealthDamage>().Damaged ||
            Ragdoll.LeftKnee.GetComponent<HealthDamage>().Damaged ||
            Ragdoll.RightUpperLeg.GetComponent<HealthDamage>().Damaged ||
            Ragdoll.RightKnee.GetComponent<HealthDamage>().Damaged)
        {
            DamageValue = 5;

            Ragdoll.LeftUpperArm.GetComponent<HealthDamage>().Damaged = false;
            Ragdoll.LeftForeArm.GetComponent<HealthDamage>().Damaged = false;
            Ragdoll.RightUpperArm.GetComponent<HealthDamage>().Damaged = false;
            Ragdoll.RightForeArm.GetComponent<HealthDamage>().Damaged = false;

            Ragdoll.LeftUpperLeg.GetComponent<HealthDamage>().Damaged = false;
            Ragdoll.LeftKnee.GetComponent<HealthDamage>().Damaged = false;
            Ragdoll.RightUpperLeg.GetComponent<HealthDamage>().Damaged = false;
            Ragdoll.RightKnee.GetComponent<HealthDamage>().Damaged = false;
        }

        if (DamageValue > 0)
        {
            _ApplyHealthDamage(DamageValue * Player.GetComponent<TouchShooting>().damagePower);
        }
    }

    /// <summary>
    /// Health is clamped at 0 on death. The death branch marks the civilian dead, counts a kill and
    /// detaches it from its parent. It also records the civilians-died game-over reason and plays a
    /// random death clip after a short random delay.
    /// </summary>
    private void _ApplyHealthDamage(float HealthDamage)
    {
        Health -= HealthDamage;

        if (Health <= 0)
        {
            Health = 0;

            lifeStatus = LifeState.Dead;

            GameConstantLocal.Kills++;

            transform.parent = null;

            GameConstantLocal.GameOverPossibility = (int)GameConstantLocal.GameOverPossibilities.LevelFailed.CiviliansDied;

            SoundSource.volume = 0.75f;
            StopCoroutine("SoundSystem_");
            StartCoroutine(SoundSystem_(DeathSound[Random.Range(0, DeathSound.Length)], 0, 0.01f, 0.12f));

            // The Death flag is also set directly, so the animation starts at once rather than at
            // the next tick of AnimeManager_.
            _BehaviourReset(AnimeStates.BehaviourGroup.Died);

            CharacterAnimator.SetBool(AnimeStates.Death, true);

            if (PointingArrow)
            {
                Destroy(PointingArrow);
            }
            Destroy(transform.gameObject, 7);
        }
    }
    
    /// <summary>
    /// Turning isKinematic off hands all eleven bones to physics; turning it on returns them to
    /// animation.
    /// </summary>
    public void _RagdollStatus(bool Active)
    {
        if (Active)
        {
            Ragdoll.Pelvis.GetComponent<Rigidbody>().isKinematic        =   false;
            Ragdoll.MidleSpine.GetComponent<Rigidbody>().isKinematic    =   false;
            Ragdoll.Head.GetComponent<Rigidbody>().isKinematic          =   false;

            Ragdoll.LeftUpperArm.GetComponent<Rigidbody>().isKinematic  =   false;
            Ragdoll.LeftForeArm.GetComponent<Rigidbody>().isKinematic   =   false;
            Ragdoll.RightUpperArm.GetComponent<Rigidbody>().isKinematic =   false;
            Ragdoll.RightForeArm.GetComponent<Rigidbody>().isKinematic  =   false;
            Ragdoll.LeftUpperLeg.GetComponent<Rigidbody>().isKinematic  =   false;
            Ragdoll.LeftKnee.GetComponent<Rigidbody>().isKinematic      =   false;
            Ragdoll.RightUpperLeg.GetComponent<Rigidbody>().isKinematic =   false;
            Ragdoll.RightKnee.GetComponent<Rigidbody>().isKinematic     =   false;
        }
        else
        {
            Ragdoll.Pelvis.GetComponent<Rigidbody>().isKinematic        =   true;
            Ragdoll.MidleSpine.GetComponent<Rigidbody>().isKinematic    =   true;
            Ragdoll.Head.GetComponent<Rigidbody>().isKinematic          =   true;

            Ragdoll.LeftUpperArm.GetComponent<Rigidbody>().isKinematic  =   true;
            Ragdoll.LeftForeArm.GetComponent<Rigidbody>().isKinematic   =   true;
            Ragdoll.RightUpperArm.GetComponent<Rigidbody>().isKinematic =   true;
            Ragdoll.RightForeArm.GetComponent<Rigidbody>().isKinematic  =   true;
            Ragdoll.LeftUpperLeg.GetComponent<Rigidbody>().isKinematic  =   true;
            Ragdoll.LeftKnee.GetComponent<Rigidbody>().isKinematic      =   true;
            Ragdoll.RightUpperLeg.GetComponent<Rigidbody>().isKinematic =   true;
            Ragdoll.RightKnee.GetComponent<Rigidbody>().isKinematic     =   true;
        }
    }

    /// <summary>
    /// Moves to the next waypoint once within DestinationRangeRadius. It wraps to the next path
    /// after the last point, and to the first path after the last path. For example, with two paths
    /// of three points each, leaving path 1 at point 2 gives path 0, point 0. Every path needs at
    /// least one point.
    /// </summary>
    private void _CheckDestinationArival()
    {
        if (Paths.Count > 0)
        {
            float Distance = Vector3.Distance(transform.position, Paths[PathIndex].PathPoints[PathPointIndex].position);

            if (Distance < DestinationRangeRadius)
            {
                PathPointIndex++;

                if (PathPointIndex >= Paths[PathIndex].PathPoints.Count)
                {
                    PathPointIndex = 0;
                    PathIndex++;

                    if (PathIndex >= Paths.Count)
                    {
                        PathIndex = 0;
                    }
                }

                CharacterNavMeshAgent.destination = Paths[PathIndex].PathPoints[PathPointIndex].position;
            }
        }
    }

    /// <summary>
    /// If MinDelay is positive and below MaxDelay, it waits a random time, then plays the clip.
    /// When MinLoops is positive and below MaxLoops, it rolls a repeat count in
    /// MinLoops..MaxLoops-1. After the clip ends, it passes that count to the four-argument
    /// overload.
    /// </summary>
    IEnumerator SoundSystem_(AudioClip Sound, int MinLoops, int MaxLoops, float MinDelay, float MaxDelay)
    {
        if (Sound && !SoundCoroutineRunning)
        {
            int SoundLoopCounter = 0;

            if (MinDelay > 0 && MaxDelay > MinDelay)
            {
                yield return new WaitForSeconds(Random.Range(MinDelay, MaxDelay));
            }

            SoundSource.clip = Sound;
            SoundSource.Play();

            if(MinLoops > 0 && MaxLoops > MinLoops)
            {
                SoundLoopCounter = Random.Range(MinLoops, MaxLoops);
            }

            yield return new WaitForSeconds(SoundSource.clip.length);

            if(SoundLoopCounter > 0)
            {
                StartCoroutine(SoundSystem_(Sound, SoundLoopCounter, MinDelay, MaxDelay));
            }
            else
            {
                SoundCoroutineRunning = false;
            }
        }
    }

    /// <summary>
    /// Plays the clip after an optional random delay and then waits for the clip's length. For
    /// example, the death call passes Loops 0 with delays 0.01..0.12 s. The clip plays once, and
    /// the busy flag clears when it ends.
    /// </summary>
    IEnumerator SoundSystem_(AudioClip Sound, int Loops, float MinDelay, float MaxDelay)
    {
        if (Sound && !SoundCoroutineRunning)
        {
            SoundCoroutineRunning = true;

            if (MinDelay > 0 && MaxDelay > MinDelay)
            {
                yield return new WaitForSeconds(Random.Range(MinDelay, MaxDelay));
            }

            SoundSource.clip = Sound;
            SoundSource.Play();

            if (Loops > 0)
            {
                Loops--;
            }

            yield return new WaitForSeconds(SoundSource.clip.length);

            if (Loops > 0)
            {
                StartCoroutine(SoundSystem_(Sound, Loops, MinDelay, MaxDelay));
            }
            else
            {
                SoundCoroutineRunning = false;
            }
        }
    }

    /// <summary>
    /// Plays the clip after a fixed delay, regardless of SoundCoroutineRunning.
    /// </summary>
    IEnumerator SoundSystem_(AudioClip Sound, float Delay)
    {
        yield return new WaitForSeconds(Delay);
        SoundSource.clip = Sound;
        SoundSource.Play();
    }
}
