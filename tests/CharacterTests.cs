/*
 * Plays level 1 and checks how enemies and civilians behave: headshots, damage by body region, an
 * attack held back by a roll, what frightens an enemy and how long fear lasts, ragdoll physics,
 * hand IK, the gunman's firing cycle at point two, civilians' fear and exits, and the loss for
 * shooting a civilian. Every test begins with PlayLevel(1, 0), moves simulated time forward with
 * Do("wait ..."), and reads the state of the game's components. TapAt turns a world point into a
 * screen tap through the shooter's camera. Until polls a condition in 0.1-second steps and fails
 * the test if the condition never holds.
 */
using System;
using System.Globalization;
using SWS;
using UnityEngine;
using Xunit;

public class CharacterTests : GameTest
{
    /// <summary>
    /// Waits 3.5 simulated seconds for the first enemy, then reads the first child under Enemies;
    /// GetChild throws if none has spawned by then.
    /// </summary>
    static AiSystem FirstEnemy()
    {
        Do("wait 3.5");
        return Enemies.GetChild(0).GetComponent<AiSystem>();
    }

    static void TapAt(Vector3 position)
    {
        Vector3 screen = Shooter.GetComponent<Camera>().WorldToScreenPoint(position);
        // A point behind the camera has a negative depth, and dividing by it would mirror x and y
        // across the screen centre, so the tap would land in the wrong place.
        Assert.True(screen.z > 0);
        // InvariantCulture keeps the decimal point a '.', so the command reads like "tap 640.5
        // 360" on any machine locale.
        Do("click _PadTaped", string.Format(CultureInfo.InvariantCulture, "tap {0} {1}", screen.x, screen.y));
    }

    static void Until(Func<bool> condition, float seconds = 10)
    {
        // Checks at most about seconds / 0.1 times (100 for the default 10), and the assert
        // evaluates the condition once more, so a condition that turns true on the last wait still
        // passes.
        for (float t = 0; t < seconds && !condition(); t += 0.1f) Do("wait 0.1");
        Assert.True(condition());
    }

    [Fact]
    public void AHeadTapCountsAHeadshotShowsItKillsAndTheBodyGoesAfterSevenSeconds()
    {
        PlayLevel(1, 0);
        Transform enemy = AimedEnemy();
        TapAt(enemy.Find("Head").position);
        Do("wait 0.1");
        Assert.Equal(1, GameConstantLocal.HeadShots);
        Assert.Equal(1, GameConstantLocal.Kills);
        Assert.True(Shown("Headshot(Clone)"));
        Assert.Equal(AiSystem.LifeState.Dead, enemy.GetComponent<AiSystem>().lifeStatus);
        // A dead enemy is taken out of Enemies at once, both by its own parent and by the
        // container's count.
        Assert.Null(enemy.parent);
        Assert.Equal(0, Enemies.childCount);

        // The tap was 0.1 s earlier, so the body must still exist at 6.6 s and be destroyed by 7.2
        // s, bracketing the seven seconds; Assert.True(enemy) uses Object's bool conversion, which
        // turns false once the object is destroyed.
        Do("wait 6.5");
        Assert.True(enemy);
        Do("wait 0.6");
        Assert.False(enemy);
    }

    [Theory]
    [InlineData("Pelvis MidleSpine", 0)]
    [InlineData("LeftKnee RightForeArm RightUpperLeg", 0)]
    [InlineData("Head LeftUpperArm", 1)]
    public void EachBodyRegionCostsOnceATickHeadFirst(string parts, int headshots)
    {
        PlayLevel(1, 0);
        AiSystem enemy = FirstEnemy();
        Shooter.damagePower = 1;
        // Marking several parts at once must still cost only 5 health on the first tick. When Head
        // is among them, the head is taken first and counted as a headshot, and the arm costs
        // another 5 on the next tick (95 then 90). Without Head, the health stays at 95 after both
        // ticks.
        foreach (string part in parts.Split(' ')) enemy.transform.Find(part).GetComponent<HealthDamage>().Damaged = true;
        Do("wait 0.1");
        Assert.Equal(95, enemy.Health);
        Assert.Equal(headshots, GameConstantLocal.HeadShots);
        Do("wait 0.1");
        Assert.Equal(95 - 5 * headshots, enemy.Health);
    }

    [Fact]
    public void AnAttackWaitsForARollToEnd()
    {
        PlayLevel(1, 0);
        AiSystem enemy = FirstEnemy();
        Do("wait 0.5");
        enemy.CharacterAnimator.SetBool("Roll", true);
        enemy._StartAttack();
        // A full second with Roll set must not start the attack; after Roll clears, the attack
        // must begin within 0.9 s.
        Do("wait 1");
        Assert.False(enemy.attacking);
        enemy.CharacterAnimator.SetBool("Roll", false);
        Do("wait 0.9");
        Assert.True(enemy.attacking);
    }

    [Fact]
    public void AnEnemyIsFrightenedNearThePlayerOrItsDisturbanceOnly()
    {
        PlayLevel(1, 0);
        AiSystem enemy = FirstEnemy();
        Vector3 onItsPath = enemy.transform.position;
        // The enemy stays Normal on its own path and at (0, 0, -3). It becomes Afraid only with a
        // disturbance 3 units to its side, or, as the second enemy shows, when it stands 3 units
        // from the camera.
        enemy._CheckDisturbacePosition();
        Assert.Equal("Normal", enemy.BehaviourName);
        enemy.transform.position = new Vector3(0, 0, -3);
        enemy._CheckDisturbacePosition();
        Assert.Equal("Normal", enemy.BehaviourName);
        enemy.transform.position = onItsPath;
        enemy.DisturbanceObject = new GameObject("Siren");
        enemy.DisturbanceObject.transform.position = onItsPath + new Vector3(3, 0, 0);
        enemy._CheckDisturbacePosition();
        Assert.Equal("Afraid", enemy.BehaviourName);

        Find<GamePlay>()._CharacterSpawner(1, 0, 0);
        Do("wait 0.1");
        // The spawner call is expected to add a second enemy, so index 1 is read.
        AiSystem second = Enemies.GetChild(1).GetComponent<AiSystem>();
        second.transform.position = GameObject.Find("Camera").transform.position + new Vector3(3, 0, 0);
        second._CheckDisturbacePosition();
        Assert.Equal("Afraid", second.BehaviourName);
    }

    [Fact]
    public void TheFearCountdownReturnsToNormal()
    {
        PlayLevel(1, 0);
        AiSystem enemy = FirstEnemy();
        UnityEngine.Object.Destroy(enemy.splineMoveScript.pathContainer.gameObject);
        enemy.transform.position = GameObject.Find("Camera").transform.position + new Vector3(3, 0, 0);
        enemy._CheckDisturbacePosition();
        // Fear must still hold at 14.5 s and be over by 21.5 s, so the countdown ends somewhere in
        // that 7-second window.
        Do("wait 14.5");
        Assert.Equal("Afraid", enemy.BehaviourName);
        Do("wait 7");
        Assert.Equal("Normal", enemy.BehaviourName);
    }

    [Fact]
    public void RagdollStatusSwitchesThePhysicsOfAllElevenParts()
    {
        PlayLevel(1, 0);
        AiSystem enemy = FirstEnemy();
        foreach (bool active in new[] { true, false })
        {
            enemy._RagdollStatus(active);
            int parts = 0;
            // Enumerating a Transform visits only its direct children, so the eleven Rigidbody
            // parts must sit right under the enemy; each one's isKinematic must be the opposite of
            // the ragdoll flag.
            foreach (Transform part in enemy.transform)
            {
                Rigidbody body = part.GetComponent<Rigidbody>();
                if (body is null) continue;
                Assert.Equal(!active, body.isKinematic);
                parts++;
            }
            Assert.Equal(11, parts);
        }
    }

    [Fact]
    public void HandsFollowTheWeaponOnlyInIdleAttackOrReloadWhileAlive()
    {
        PlayLevel(1, 0);
        Transform enemy = AimedEnemy();
        Animator animator = enemy.GetComponent<AiSystem>().CharacterAnimator;
        // An aimed enemy starts with the right hand fully weighted and the left-hand IK target on
        // its LeftHand child; Normal drops the weight to 0, Aggressive restores it, and death
        // clears it again.
        Assert.Equal(1, animator.GetIKPositionWeight(AvatarIKGoal.RightHand));
        Assert.Equal(enemy.Find("LeftHand").position, animator.GetIKPosition(AvatarIKGoal.LeftHand));

        enemy.GetComponent<AiSystem>()._BehaviourReset("Normal");
        Do("wait 0.2");
        Assert.Equal(0, animator.GetIKPositionWeight(AvatarIKGoal.RightHand));

        enemy.GetComponent<AiSystem>()._BehaviourReset("Aggressive");
        Do("wait 0.2");
        Assert.Equal(1, animator.GetIKRotationWeight(AvatarIKGoal.LeftHand));
        TapAt(enemy.position);
        Do("wait 0.2");
        Assert.Equal(0, animator.GetIKRotationWeight(AvatarIKGoal.LeftHand));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void AtPointTwoTheGunmanTurnsToThePlayerFiresAfterItsDelayTakesAnIconABurstAndReloads(bool playerWalksOn)
    {
        PlayLevel(1, 0);
        AiSystem enemy = FirstEnemy();
        EnemyShooting gun = enemy.ShootingScript;
        splineMove walk = GameObject.Find("Player").GetComponent<splineMove>();
        // A walking player is kept walking past the halt of its encounter.
        void Step()
        {
            if (playerWalksOn) walk.ChangeSpeed(Example.Scenes.WalkSpeed);
            Do("wait 0.1");
        }
        // Allows up to 10 s of 0.1 s steps for the enemy to reach point two.
        for (float t = 0; t < 10 && enemy.splineMoveScript.currentPoint != 2; t += 0.1f) Step();
        Assert.Equal(2, enemy.splineMoveScript.currentPoint);
        float waited = 0;
        for (; gun.firedBullets == 0 && waited < 5; waited += 0.1f) Step();
        // waited counts 0.1 s steps from arrival to the first bullet, so a StartingDelay of 2
        // accepts 1.9 to 2.4 s.
        Assert.InRange(waited, gun.StartingDelay - 0.1f, gun.StartingDelay + 0.4f);
        Assert.True(enemy.attacking);
        Vector3 toPlayer = GameObject.Find("Player").transform.position - enemy.transform.position;
        // A walking player moves between frames, so the facing tolerance widens from 1 degree to
        // 10.
        Assert.True(Quaternion.Angle(enemy.transform.rotation, Quaternion.LookRotation(toPlayer, Vector3.up)) < (playerWalksOn ? 10 : 1));
        Assert.Equal(4, HealthIcons);

        Until(() => gun.reloading);
        // The clip counts shells up as it fires: reloading begins with shellCount equal to
        // clipSize, and once reloading ends (within reloadTime plus 0.2 s) the count is below
        // clipSize again.
        Assert.Equal(gun.clipSize, gun.shellCount);
        Assert.Equal(4, HealthIcons);
        Until(() => !gun.reloading, gun.reloadTime + 0.2f);
        Assert.True(gun.shellCount < gun.clipSize);
    }

    [Fact]
    public void ACivilianStopsAtPointTwoTurnsShowsFearThenWalksOnAndLeavesAtPointThree()
    {
        PlayLevel(1, 0);
        Find<GamePlay>()._CharacterSpawner(0, 0, 1);
        CivilianAi civilian = GameObject.Find("CivilianParent").transform.GetChild(0).GetComponent<CivilianAi>();
        splineMove walk = civilian.GetComponent<splineMove>();
        Until(() => walk.currentPoint == 2);
        Quaternion arrival = civilian.transform.rotation;
        Do("wait 1");
        Assert.Equal(0, walk.speed);
        Assert.True(civilian.afraiding);
        Assert.True(civilian.CharacterAnimator.GetBool("Fear"));
        Quaternion towardPlayer = Quaternion.LookRotation(GameObject.Find("Camera").transform.position - civilian.transform.position, Vector3.up);
        // The civilian must have turned toward the camera, ending closer to facing it than it was
        // on arrival.
        Assert.True(Quaternion.Angle(civilian.transform.rotation, towardPlayer) < Quaternion.Angle(arrival, towardPlayer));

        Until(() => walk.speed > 0);
        Assert.True(civilian.CharacterAnimator.GetBool("Run"));
        Until(() => walk.currentPoint == 3);
        Do("wait 0.1");
        // Right after point three, the walk's path container is gone; four seconds later the
        // civilian itself is destroyed.
        Assert.False(walk.pathContainer);
        Do("wait 4");
        Assert.False(civilian);
    }

    [Fact]
    public void ACivilianLeavesWhenThePlayerTurnsBack()
    {
        PlayLevel(1, 0);
        Transform civilians = GameObject.Find("CivilianParent").transform;
        ShootUntil(() => civilians.childCount > 0);
        CivilianAi civilian = civilians.GetChild(0).GetComponent<CivilianAi>();
        splineMove walk = civilian.GetComponent<splineMove>();
        // Once the shooter starts correcting back to its default rotation, the civilian must lose
        // its path before reaching point three and be destroyed within 4 s.
        Until(() => Shooter.correctingDefaultRotation);
        Do("wait 0.1");
        Assert.True(walk.currentPoint < 3);
        Assert.False(walk.pathContainer);
        Do("wait 4");
        Assert.False(civilian);
    }

    [Fact]
    public void ShootingACivilianLosesTheLevel()
    {
        PlayLevel(1, 0);
        Find<GamePlay>()._CharacterSpawner(0, 0, 1);
        Transform civilian = GameObject.Find("CivilianParent").transform.GetChild(0);
        Until(() => civilian.GetComponent<splineMove>().currentPoint == 2);
        Do("wait 0.3");
        TapAt(civilian.position);
        Do("wait 0.2");
        // A shot civilian sets GameOverPossibility to 4; within 2.5 s scene 5 loads, with
        // "Civilian Killed" in its Result text.
        Assert.Equal(4, GameConstantLocal.GameOverPossibility);
        Do("wait 2.5");
        Assert.Equal(5, Scene);
        Assert.Equal("Civilian Killed", TextOf("Result"));
    }
}
