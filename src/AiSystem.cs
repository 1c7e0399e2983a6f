/*
 * Drives one enemy character: a coroutine ticking every 0.1 s plays a queue of Animator bool
 * states, sets the spline mover's speed from whichever state is on, plays footsteps, and reads hit
 * flags on ragdoll body parts to apply damage. _BehaviourReset fills the parallel BehaviourGroup
 * and BehaviourDuration lists, and AnimeManager_ walks them, holding each state for its duration
 * in ticks. Public methods steer it: _StartAttack switches to an idle pose and then sets
 * attacking, and _CheckDisturbacePosition starts a fear countdown that swaps in Afraid and later
 * returns to Normal. At zero health the character is marked dead, plays a death clip, switches to
 * Died and is destroyed seven seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using Extra;
using UnityEngine.SceneManagement;

public class AiSystem : MonoBehaviour
{
    /// <summary>
    /// The string values are the Animator bool parameter names passed to GetBool and SetBool
    /// throughout, so each must match a parameter of the controller exactly.
    /// </summary>
    public struct AnimeStates
    {
        public const string Idle = "Idle";
        public const string CrochIdel = "CrochIdel";
        public const string CrouchWalk = "CrouchWalk";
        public const string Run = "Run";
        public const string Walk = "Walk";
        public const string Attack = "Attack";
        public const string Reload = "Reload";
        public const string Roll = "Roll";
        public const string Death = "Death"; 

        /// <summary>
        /// Names passed to _BehaviourReset; None, and any other name it does not match, falls to
        /// its last branch and queues Idle.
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

    [SerializeField] private GameObject HeadshotAnimation;
    [SerializeField] private RagdollParts Ragdoll;

    private GameObject PointingArrow = null;

    [SerializeField] private AudioClip[] WalkSound;
    [SerializeField] private AudioClip[] DeathSound;
    
    /// <summary>
    /// Shared by the footstep loop and every SoundSystem_ overload; each Play there replaces
    /// whatever clip this source was playing.
    /// </summary>
    public AudioSource SoundSource;
    public AudioSource HeadShotSound;

    private GameObject Player;
    private TouchShooting PlayerScript;
    public Animator CharacterAnimator;

    public enum LifeState
    {
        Alive,
        Dead
    }

    [SerializeField] private float MaxHealth = 100.0f;
    public float Health;
    [SerializeField] private bool BattleAtDestination;
    public Transform PathParent;
    public List<Path> Paths = new List<Path>();
    /// <summary>
    /// PathIndex selects an entry of Paths and PathPointIndex a point within it;
    /// _CheckDestinationArival advances the point, then the path, wrapping both to 0.
    /// </summary>
    private int PathIndex;
    private int PathPointIndex;
    public LifeState lifeStatus;
    [SerializeField] private float DisturbanceDistance = 7.0f;
    [HideInInspector]
    public GameObject DisturbanceObject;
    private Vector3 DisturbancePosition;
    private bool Disturbance;
    /// <summary>
    /// Remaining fear in one-second steps; 0 means not afraid, and while it is above 0
    /// _CheckDisturbacePosition does nothing.
    /// </summary>
    private int FearDuration;
    [SerializeField] public bool LoopAllDestinations = true;
    [SerializeField] private float DestinationRangeRadius = 3.0f;
    [SerializeField] private float FollowRange = 9.0f;
    [SerializeField] private float AttackRange = 0.25f;
    [SerializeField] private float MinAttackDelay= 0.01f;
    [SerializeField] private float MaxAttackDelay = 0.05f;
    public NavMeshAgent CharacterNavMeshAgent;

    /// <summary>
    /// Set by the four-argument SoundSystem_ during its run; both looping overloads return without
    /// playing while it is true.
    /// </summary>
    private bool SoundCoroutineRunning;
    private GameObject CharactersParent;

    public string BehaviourName;
    /// <summary>
    /// Parallel lists: BehaviourGroup[i] is an Animator bool to switch on and BehaviourDuration[i]
    /// is how many 0.1 s ticks of AnimeManager_ it lasts. _BehaviourMaker adds to both together, so
    /// their counts stay equal.
    /// </summary>
    public List<string> BehaviourGroup = new List<string>();
    public List<int> BehaviourDuration = new List<int>();
    private bool SpecificAnimationState;
    /// <summary>
    /// AnimeCounter counts ticks spent in the current entry; a value of 0 tells AnimeManager_ to
    /// apply the entry at AnimeIndex on its next tick.
    /// </summary>
    private int AnimeCounter;
    private int AnimeIndex;
    private string CurrentAnimeSate;
    /// <summary>
    /// Set by _BehaviourReset and cleared when AnimeManager_ next sees a zero counter; a reset made
    /// earlier in the same tick, as at the Normal refill, therefore skips that tick's count.
    /// </summary>
    private bool NewBehaviourArrived;
    [HideInInspector]
    public SWS.splineMove splineMoveScript;

    /// <summary>
    /// Set by StartAttack_ after its delay and cleared on each tick while the player's dead flag is
    /// set.
    /// </summary>
    public bool attacking = false;
    private int walkingSoundIndex = 0;
    private float walkDelay = 0;
    /// <summary>
    /// True while a walkAndRun loop is alive, so _ManageSwsByAnimation starts at most one footstep
    /// loop at a time.
    /// </summary>
    private bool walking = false;
    [SerializeField]
    private Transform rightHand, leftHand;
    [HideInInspector]
    public Quaternion spineRotation;
    private bool afraid;
    public EnemyShooting ShootingScript;
    // Start is called before the first frame update
    void Start()
    {
        // The int Random.Range excludes its upper bound, so this is a valid index into WalkSound
        // when it has at least one clip; the character keeps this footstep clip for its whole
        // life.
        walkingSoundIndex = Random.Range(0, WalkSound.Length);

        Health = MaxHealth;
        splineMoveScript = GetComponent<SWS.splineMove>();
        // The player is found by scene object name; its TouchShooting later supplies the dead flag
        // and damagePower.
        Player = GameObject.Find("Camera");
        PlayerScript = Player.GetComponent<TouchShooting>();
        CharactersParent = GameObject.Find("EnemyParent");
        // With an empty Paths list Random.Range(0, 0) returns 0, and _CheckDestinationArival skips
        // empty lists.
        PathIndex = Random.Range(0, Paths.Count);
        PathPointIndex = 0;

        // The queue must be filled before AnimeManager_ starts, since its first tick indexes
        // BehaviourGroup[0] and BehaviourDuration[0].
        _BehaviourReset("Normal");
        StartCoroutine(AnimeManager_());
        CharacterAnimator.applyRootMotion = false;
    }

    /// <summary>
    /// While alive in Idle, Attack or Reload, both hands are pinned with full weight to the
    /// rightHand and leftHand transforms; in any other state, or once dead, both hand goals drop to
    /// weight 0 so the animation alone places the hands.
    /// </summary>
    public void OnAnimatorIK(int layerIndex)
    {
        if (CharacterAnimator.GetBool("Idle") || CharacterAnimator.GetBool("Attack")||CharacterAnimator.GetBool("Reload"))
        {
            if (lifeStatus == LifeState.Alive)
            {
                CharacterAnimator.SetIKPositionWeight(AvatarIKGoal.RightHand, 1);
                CharacterAnimator.SetIKRotationWeight(AvatarIKGoal.RightHand, 1);
                CharacterAnimator.SetIKPosition(AvatarIKGoal.RightHand, rightHand.position);
                CharacterAnimator.SetIKRotation(AvatarIKGoal.RightHand, rightHand.rotation);

                CharacterAnimator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 1);
                CharacterAnimator.SetIKRotationWeight(AvatarIKGoal.LeftHand, 1);
                CharacterAnimator.SetIKPosition(AvatarIKGoal.LeftHand, leftHand.position);
                CharacterAnimator.SetIKRotation(AvatarIKGoal.LeftHand, leftHand.rotation);
            }
            else
            {
                CharacterAnimator.SetIKRotationWeight(AvatarIKGoal.RightHand, 0);
                CharacterAnimator.SetIKPositionWeight(AvatarIKGoal.RightHand, 0);
                CharacterAnimator.SetIKRotationWeight(AvatarIKGoal.LeftHand, 0);
                CharacterAnimator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 0);
            }

        }
        else
        {
            CharacterAnimator.SetIKPositionWeight(AvatarIKGoal.RightHand, 0);
            CharacterAnimator.SetIKRotationWeight(AvatarIKGoal.RightHand, 0);
            CharacterAnimator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 0);
            CharacterAnimator.SetIKRotationWeight(AvatarIKGoal.LeftHand, 0);
        }
        
    }

    /// <summary>
    /// Called on every AnimeManager_ tick. Stationary states stop the spline mover; a moving state
    /// sets speed 5 for Roll and 5.5 otherwise. Death also turns root motion on, which Start turned
    /// off.
    /// </summary>
    private void _ManageSwsByAnimation()
    {
        if (CharacterAnimator.GetBool("Idle") || CharacterAnimator.GetBool("Death") || CharacterAnimator.GetBool("Attack") || CharacterAnimator.GetBool("Reload") || CharacterAnimator.GetBool("CrochIdel"))
        {
            splineMoveScript.ChangeSpeed(0.0f);
            if (CharacterAnimator.GetBool("Death"))
            {
                CharacterAnimator.applyRootMotion = true;
            }
        }
        else
        {
            if (CharacterAnimator.GetBool("Roll")) { splineMoveScript.ChangeSpeed(5.0f); } else { splineMoveScript.ChangeSpeed(5.5f); }
                 // The walking flag matters because this runs every 0.1 s while a moving state is
                 // on; without it a new footstep loop would start each tick.
                 if (!walking)
            {
                if (CharacterAnimator.GetBool("Walk")||CharacterAnimator.GetBool("Run"))
                {
                    SoundSource.clip = WalkSound[walkingSoundIndex];
                    StartCoroutine(walkAndRun());
                }
            }
            
          
        }
       
    }

    /// <summary>
    /// Plays a step, waits, and starts itself again while Walk or Run is still on; Walk gives a
    /// quiet step every 0.6 s, Run a louder one every 0.25 s. walking is cleared only when neither
    /// is on after the wait.
    /// </summary>
    IEnumerator walkAndRun()
    {
        walking = true;
        if (CharacterAnimator.GetBool("Walk"))
        {
            SoundSource.volume = 0.125f;
            walkDelay=0.6f;
        }
        else if(CharacterAnimator.GetBool("Run"))
        {
            SoundSource.volume = 0.3f;
            walkDelay = 0.25f;
        }
       
        SoundSource.Play();
        yield return new WaitForSeconds(walkDelay);
        if (CharacterAnimator.GetBool("Walk")|| CharacterAnimator.GetBool("Run"))
        {
            
            StartCoroutine(walkAndRun());
        }
        else
        {
            walking = false;
        }
    }
   


    //zombi davranislari icin fonksiys
    private void _BehaviourMaker(string NewState, int NewDuration, int NewSkipChance)
    {
        // Random.Range(1, 101) gives 1..100. A skip chance of 1 always adds the entry; with 3 it
        // is added only on multiples of 3, 33 values of 100, so about one queue in three begins
        // with a Roll.
        if ((Random.Range(1,101) % NewSkipChance)==0)
        {
            BehaviourGroup.Add(NewState);
            BehaviourDuration.Add(NewDuration);
        }
    }

    //zombi davranislarini sifirlamak icin fonksiys
    public void _BehaviourReset(string NewBehaviour)
    {
        // Zeroing AnimeCounter and AnimeIndex makes AnimeManager_ apply the first new entry on its
        // next tick. Normal and Afraid queue an optional short Roll (7 or 8 ticks) then a Run of
        // 400..579 ticks, about 40..58 s; Reload, Aggressive and unmatched names queue one state
        // of 250..499 ticks, and Died queues Death for 10 ticks.
        NewBehaviourArrived = true;
        AnimeCounter = 0;
        AnimeIndex = 0;
        BehaviourName = NewBehaviour;
        BehaviourGroup.Clear();
        BehaviourDuration.Clear();

        if(NewBehaviour== "Normal")
        {
            _BehaviourMaker(AnimeStates.Roll, 7, 3);
            _BehaviourMaker(AnimeStates.Run, Random.Range(400, 580), 1);
        }
         else if (NewBehaviour == "Afraid")
        {
            // afraid is set here and no other branch of this method clears it.
            afraid = true;
            _BehaviourMaker(AnimeStates.Roll, 8, 3);
            _BehaviourMaker(AnimeStates.Run, Random.Range(400, 580), 1);
        }
        else if (NewBehaviour == "Reload")
        {
            _BehaviourMaker(AnimeStates.Reload, Random.Range(250, 500), 1);
        }
        else if (NewBehaviour == "Aggressive")
        {
            _BehaviourMaker(AnimeStates.Attack, Random.Range(250, 500), 1);
        }
        else if (NewBehaviour == "Died")
        {
            _BehaviourMaker(AnimeStates.Death, 10, 1);
        }else
        {
            _BehaviourMaker(AnimeStates.Idle, Random.Range(250, 500), 1);
        }
    }

    //anime sistemi ana fonksiony
    private IEnumerator AnimeManager_()
    {
        //yeni animasiya sayaci buyuk olsun su animasiyayi deyistirmek icin
        if (AnimeCounter == 0)
        {
            // Ticks every 0.1 s by starting a fresh copy of itself after each wait. A zero counter
            // means an entry is due: the current movement or action bool is cleared and the entry
            // at AnimeIndex is switched on; the counter then rises each tick until it passes that
            // entry's duration.
            NewBehaviourArrived = false;

            // A Normal queue is left with AnimeIndex past its end, so refilling here redraws the
            // optional Roll on every cycle.
            if ((AnimeIndex >= BehaviourGroup.Count) && (BehaviourName == AnimeStates.BehaviourGroup.Normal))
            {
                _BehaviourReset(AnimeStates.BehaviourGroup.Normal);
            }

            // The else-if chain clears only the first set bool in this order; Death and CrochIdel
            // are not in it.
            if (CharacterAnimator.GetBool(AnimeStates.Idle))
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
            else if (CharacterAnimator.GetBool(AnimeStates.Reload))
            {
                CharacterAnimator.SetBool(AnimeStates.Reload, false);
            }
            else if (CharacterAnimator.GetBool(AnimeStates.Attack))
            {
                CharacterAnimator.SetBool(AnimeStates.Attack, false);
            }
            else if (CharacterAnimator.GetBool(AnimeStates.Roll))
            {
                CharacterAnimator.SetBool(AnimeStates.Roll, false);
            }
            
            // AnimeIndex is in range here because the Normal refill above resets it to 0 and every
            // other behaviour wraps to 0 when it advances.
            CharacterAnimator.SetBool(BehaviourGroup[AnimeIndex], true);
        }

        //sayaci arttir
        if (!NewBehaviourArrived)
        {
            AnimeCounter++;
        }
        // A state lasts its duration plus one tick. Example: a Roll of 7 is applied with the
        // counter going to 1, runs while it climbs to 8, and moves on at 8 > 7, so it shows for 8
        // ticks, about 0.8 s.
        if (AnimeCounter > BehaviourDuration[AnimeIndex])
        {
            AnimeCounter = 0;
            AnimeIndex++;
            // Normal is left past its end, so the next tick refills it above.
            if (AnimeIndex >= BehaviourGroup.Count && BehaviourName != AnimeStates.BehaviourGroup.Normal)
            {
                // Single-entry queues such as Reload, Aggressive, Died and Idle restart at 0, so
                // their state repeats until another reset.
                AnimeIndex = 0;
            }
        }
        _ManageSwsByAnimation();
        if (PlayerScript.dead)
        {
            attacking = false;
        }
        if (lifeStatus != LifeState.Dead)
        {
            // Damage is read only while alive, so after death no further hits are taken and the
            // death branch of _ApplyHealthDamage, with its kill count, runs once.
            _CheckRagdollDamage();
        }
        //bekliyoruz
        yield return new WaitForSeconds(0.1f);
        //bir kere daha
        StartCoroutine(AnimeManager_());
    }

    /// <summary>
    /// Polls every 0.05 s until Roll is off, then switches to the None behaviour, which queues
    /// Idle, and sets attacking after a random 0.25..0.75 s.
    /// </summary>
    public void _StartAttack()
    {
        StartCoroutine(StartAttack_());
    }
    IEnumerator StartAttack_()
    {
        if (CharacterAnimator.GetBool("Roll"))
        {
            yield return new WaitForSeconds(0.05f);
            StartCoroutine(StartAttack_());
        }else
        {
            _BehaviourReset(AnimeStates.BehaviourGroup.None);
            yield return new WaitForSeconds(Random.Range(.25f, .75f));
            attacking = true;
        }
    }
    //siren irdiginde karaktirarin gudulenmesi icin fonksiony
    public void _CheckDisturbacePosition()
    {
        // Runs only when no fear countdown is active, so repeated calls during a countdown neither
        // restart nor extend it. Example with the default range of 7: a player 5 units away starts
        // the fear, one 8 units away does not.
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
                StartCoroutine(FearDuration_());
            }
        }
    }

    //siren irdikten sonra/sokta/susslukda ne kadar gorkacagi icin fonksony
    private IEnumerator FearDuration_()
    {
        // Each run waits one second, decrements and starts a new copy while time remains; only the
        // first run, seeing 0, sets the count and switches to Afraid. If the character dies first,
        // its Died behaviour is left in place.
        if (FearDuration == 0)
        {
            // Random.Range(15, 22) gives 15..21 ticks of 1 s each. When it reaches 0, a living
            // character's behaviour returns to Normal.
            FearDuration = Random.Range(15, 22) ;
            _BehaviourReset(AnimeStates.BehaviourGroup.Afraid);
        }

        yield return new WaitForSeconds(1.0f);
        FearDuration--;
        if (FearDuration > 0)
        {
            StartCoroutine(FearDuration_());
        }
        else if (lifeStatus == LifeState.Alive)
        {
            _BehaviourReset(AnimeStates.BehaviourGroup.Normal);
        }
    }

    //cokme yeri lojiy fonksony
    private void _CheckRagdollDamage()
    {
        // Polled on each AnimeManager_ tick. Body parts report hits through the Damaged flag on
        // their HealthDamage; the head outranks spine and pelvis, which outrank the limbs, and
        // only the first flagged group is handled and cleared per tick. Any number of flags in one
        // group cost one hit of 5 × damagePower; damagePower 4 gives 20, so MaxHealth 100 lasts
        // five hits.
        float DamageValue = 0.0f;

        if (Ragdoll.Head.GetComponent<HealthDamage>().Damaged)
        {
            DamageValue = 5.0f;
            Ragdoll.Head.GetComponent<HealthDamage>().Damaged = false;
            GameConstantLocal.HeadShots++;
            HeadShotSound.PlayDelayed(0.7f);

            // The headshot effect is spawned under the object named HeadshotAnimationParent and
            // removed 1.5 s later.
            GameObject HeadshotAnimationParent = GameObject.Find("HeadshotAnimationParent");
            GameObject HeadShotInst = Instantiate(HeadshotAnimation, HeadshotAnimationParent.transform.position, Quaternion.identity, HeadshotAnimationParent.transform);
            Destroy(HeadShotInst, 1.5f);


        }
        else if (Ragdoll.MidleSpine.GetComponent<HealthDamage>().Damaged || Ragdoll.Pelvis.GetComponent<HealthDamage>().Damaged)
        {
            DamageValue = 5.0f;
            // Both torso flags are cleared even when only one was set, so hits on both in one tick
            // count as a single hit.
            Ragdoll.MidleSpine.GetComponent<HealthDamage>().Damaged = false;
            Ragdoll.Pelvis.GetComponent<HealthDamage>().Damaged = false;

        }
        else if (
            Ragdoll.LeftUpperArm.GetComponent<HealthDamage>().Damaged ||
            Ragdoll.LeftForeArm.GetComponent<HealthDamage>().Damaged ||
            Ragdoll.RightUpperArm.GetComponent<HealthDamage>().Damaged ||
            Ragdoll.RightForeArm.GetComponent<HealthDamage>().Damaged ||
            Ragdoll.LeftUpperLeg.GetComponent<HealthDamage>().Damaged ||
            Ragdoll.LeftKnee.GetComponent<HealthDamage>().Damaged ||
            Ragdoll.RightUpperLeg.GetComponent<HealthDamage>().Damaged ||
            Ragdoll.RightKnee.GetComponent<HealthDamage>().Damaged)
        {
            DamageValue = 5.0f;
            Ragdoll.LeftUpperArm.GetComponent<HealthDamage>().Damaged = false;
            Ragdoll.LeftForeArm.GetComponent<HealthDamage>().Damaged = false;
            Ragdoll.RightUpperArm.GetComponent<HealthDamage>().Damaged = false;
            Ragdoll.RightForeArm.GetComponent<HealthDamage>().Damaged = false;
            Ragdoll.LeftUpperLeg.GetComponent<HealthDamage>().Damaged = false;
            Ragdoll.LeftKnee.GetComponent<HealthDamage>().Damaged = false;
            Ragdoll.RightUpperLeg.GetComponent<HealthDamage>().Damaged = false;
            Ragdoll.RightKnee.GetComponent<HealthDamage>().Damaged = false;
        }

        if (DamageValue > 0.0f)
        {
            // damagePower is read from the player at each hit, so a change to it applies from the
            // next hit on.
            _ApplyHealthDamage(DamageValue * Player.GetComponent<TouchShooting>().damagePower );
        }
    }

    //damage hisaplar ve death state logik fonksony
    private void _ApplyHealthDamage(float HealthDamage)
    {
        // Health is clamped at 0 on death. Death detaches the character from its parent, plays a
        // random death clip after 0.01..0.12 s, queues the Died behaviour, and destroys the object
        // after 7 s.
        Health -= HealthDamage;
        if (Health <= 0)
        {
            Health = 0;
            lifeStatus = LifeState.Dead;
            GameConstantLocal.Kills++;
            transform.parent = null;

            SoundSource.volume = 0.4f;
            StopCoroutine("SoundSystem_");
            // With four arguments this resolves to the Loops overload with Loops 0, so the clip
            // plays once; if SoundCoroutineRunning is still true from an earlier sound, that
            // overload returns without playing.
            StartCoroutine(SoundSystem_(DeathSound[Random.Range(0, DeathSound.Length)],0, 0.01f, 0.12f));

            _BehaviourReset(AnimeStates.BehaviourGroup.Died);
            
            // Raised here directly so the death pose starts now instead of on the next
            // AnimeManager_ tick.
            CharacterAnimator.SetBool(AnimeStates.Death, true);
            if (PointingArrow) { Destroy(PointingArrow); }
            Destroy(gameObject, 7.0f);
        }
    }

    //ragdoll logikasy
    public void _RagdollStatus(bool Active)
    {
        // Active true makes all eleven body-part rigidbodies non-kinematic so physics moves them;
        // false makes them kinematic again so the animation drives them.
        if (Active)
        {
            Ragdoll.Pelvis.GetComponent<Rigidbody>().isKinematic = false;
            Ragdoll.MidleSpine.GetComponent<Rigidbody>().isKinematic = false;
            Ragdoll.Head.GetComponent<Rigidbody>().isKinematic = false;
            Ragdoll.LeftUpperArm.GetComponent<Rigidbody>().isKinematic = false;
            Ragdoll.LeftForeArm.GetComponent<Rigidbody>().isKinematic = false;
            Ragdoll.RightUpperArm.GetComponent<Rigidbody>().isKinematic = false;
            Ragdoll.RightForeArm.GetComponent<Rigidbody>().isKinematic = false;
            Ragdoll.LeftUpperLeg.GetComponent<Rigidbody>().isKinematic = false;
            Ragdoll.LeftKnee.GetComponent<Rigidbody>().isKinematic = false;
            Ragdoll.RightUpperLeg.GetComponent<Rigidbody>().isKinematic = false;
            Ragdoll.RightKnee.GetComponent<Rigidbody>().isKinematic = false;
        }
        else
        {
            Ragdoll.Pelvis.GetComponent<Rigidbody>().isKinematic = true;
            Ragdoll.MidleSpine.GetComponent<Rigidbody>().isKinematic = true;
            Ragdoll.Head.GetComponent<Rigidbody>().isKinematic = true;
            Ragdoll.LeftUpperArm.GetComponent<Rigidbody>().isKinematic = true;
            Ragdoll.LeftForeArm.GetComponent<Rigidbody>().isKinematic = true;
            Ragdoll.RightUpperArm.GetComponent<Rigidbody>().isKinematic = true;
            Ragdoll.RightForeArm.GetComponent<Rigidbody>().isKinematic = true;
            Ragdoll.LeftUpperLeg.GetComponent<Rigidbody>().isKinematic = true;
            Ragdoll.LeftKnee.GetComponent<Rigidbody>().isKinematic = true;
            Ragdoll.RightUpperLeg.GetComponent<Rigidbody>().isKinematic = true;
            Ragdoll.RightKnee.GetComponent<Rigidbody>().isKinematic = true;
        }
    }

    //waypoint indexiny yaglanamak icin fonksony
    private void _CheckDestinationArival()
    {
        // Once within DestinationRangeRadius of the current point, the next point becomes the
        // NavMeshAgent destination; each path needs at least one point. Example with two paths of
        // 3 points: arriving at path 0 point 2 moves to path 1 point 0, and arriving at path 1
        // point 2 wraps to path 0 point 0.
        if (Paths.Count > 0)
        {
            float CurrentDistance = Vector3.Distance(transform.position, Paths[PathIndex].PathPoints[PathPointIndex].position);
            if (CurrentDistance < DestinationRangeRadius)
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
    /// Plays Sound after an optional random delay, then, after the clip's length, passes a random
    /// repeat count to the four-argument overload. The delay applies only when MinDelay &gt; 0 and
    /// MaxDelay &gt; MinDelay, the count only when MinLoops &gt; 0 and MaxLoops &gt; MinLoops; the
    /// int Random.Range excludes its top, so (2, 5) gives 2..4. Otherwise the count stays 0 and the
    /// running flag is cleared.
    /// </summary>
    private IEnumerator SoundSystem_(AudioClip Sound, int MinLoops, int MaxLoops, float MinDelay, float MaxDelay)
    {
        //eger Sound==null stop loop
        if (!(Sound == null) && (!SoundCoroutineRunning))
        {
            //dong sayisi MaxLoops-MinLoops randomly
            int SoundLoopCounter = 0;
            
            if ((MinDelay > 0) && (MaxDelay > MinDelay))
            {
                yield return new WaitForSeconds(Random.Range(MinDelay, MaxDelay));
            }

           //sound play
            SoundSource.clip = Sound;
            SoundSource.Play();
            if ((MinLoops > 0) && (MaxLoops > MinLoops))
            {
                SoundLoopCounter = Random.Range(MinLoops, MaxLoops);
            }
            

            yield return new WaitForSeconds(SoundSource.clip.length);
            
            if (SoundLoopCounter > 0)
            {
                StartCoroutine(SoundSystem_(Sound, SoundLoopCounter,MinDelay, MaxDelay));
            }else
            {
                SoundCoroutineRunning = false;
            }
        }
    }

    /// <summary>
    /// Sets SoundCoroutineRunning for its run, so calls to either looping overload return at once
    /// until it clears. Loops drops by one per play, and the flag is cleared on the branch where it
    /// has reached 0; Loops 0 or 1 plays once and clears it.
    /// </summary>
    private IEnumerator SoundSystem_(AudioClip Sound, int Loops, float MinDelay, float MaxDelay)
    {
        //eger Sound==null stop loop
        if (!(Sound == null) && (!SoundCoroutineRunning))
        {
            SoundCoroutineRunning = true;
            if ((MinDelay > 0) && (MaxDelay > MinDelay))
            {
                yield return new WaitForSeconds(Random.Range(MinDelay, MaxDelay));
            }

            //sound play
            SoundSource.clip = Sound;
            SoundSource.Play();

            //krayniy iteration yesli 0 dan bolshe
            if (Loops > 0)
            {
                Loops--;
            }

            yield return new WaitForSeconds(SoundSource.clip.length);
            
            if (Loops > 0)
            {
                StartCoroutine(SoundSystem_(Sound, Loops, MinDelay, MaxDelay));
            }else
            {
                SoundCoroutineRunning = false;
            }
        }
    }

    /// <summary>
    /// Plays Sound after a fixed delay without checking or setting SoundCoroutineRunning.
    /// </summary>
    private IEnumerator SoundSystem_(AudioClip Sound, float Delay)
    {
        yield return new WaitForSeconds(Delay);
        SoundSource.clip = Sound;
        SoundSource.Play();
    }
}
