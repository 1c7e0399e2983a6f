/*
 * Checks game rules that only show over time or in spawned characters: enemy firing delays, the
 * path points where encounters begin, when a second wave comes, and the list of states each
 * behaviour name maps to. Characters are spawned directly with GamePlay._CharacterSpawner, and
 * their scripts are read from the children of EnemyParent and CivilianParent.
 */
using System.Collections.Generic;
using SWS;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
    [Theory]
    [InlineData(10, 2, 4, 6)]
    [InlineData(11, 1, 2, 3)]
    public void EnemiesStartFiringAfterStaggeredDelaysThatHalveAboveLevelTen(int level, float first, float second, float third)
    {
        // At level 10, three spawned enemies start firing at 2, 4 and 6 s, each one step after the
        // last. From level 11 the step halves, giving 1, 2 and 3 s.
        PlayLevel(level, 0);
        Find<GamePlay>()._CharacterSpawner(3, 0, 0);
        Assert.Equal(new[] { first, second, third }, new[]
        {
            Enemies.GetChild(0).GetComponent<AiSystem>().ShootingScript.StartingDelay,
            Enemies.GetChild(1).GetComponent<AiSystem>().ShootingScript.StartingDelay,
            Enemies.GetChild(2).GetComponent<AiSystem>().ShootingScript.StartingDelay,
        });
    }

    [Fact]
    public void EncountersStartOnlyAtTheLevelsListedPointsAndOnceEach()
    {
        PlayLevel(1, 0);
        splineMove walk = GameObject.Find("Player").GetComponent<splineMove>();
        TouchShooting shooter = Shooter;
        List<int> stops = new List<int>();
        bool encountering = false;
        // The callback records the path point each time encountering turns from false to true, so
        // a long encounter is counted only once. Level 1 must stop at points 1, 2, 4, 5 and 6,
        // skipping 3.
        ShootUntil(() =>
        {
            if (shooter.encountering && !encountering) stops.Add(walk.currentPoint);
            encountering = shooter.encountering;
            return Scene != 4;
        });
        Assert.Equal(new[] { 1, 2, 4, 5, 6 }, stops);
        Assert.Equal(5, GameConstantLocal.Kills);
    }

    [Theory]
    [InlineData(false, 1)]
    [InlineData(true, 0)]
    public void ASecondWaveComesOnlyOnceEveryEnemyAndCivilianIsGone(bool civilianAround, int secondWave)
    {
        PlayLevel(5, 0);
        Transform civilians = GameObject.Find("CivilianParent").transform;
        // At 3.5 s the first wave is up. The civilian count taken here must not change over the
        // next 2 s.
        Do("wait 3.5");
        if (civilianAround) Find<GamePlay>()._CharacterSpawner(0, 0, 1);
        int before = civilians.childCount;
        Do("wait 2");
        Assert.Equal(before, civilians.childCount);

        AimedEnemy();
        Do("click _PadTaped", "tap");
        int most = before;
        // Tracks the most civilians seen while the encounter lasts. The extra one appears only
        // when no civilian was left once the enemy died.
        for (float t = 0; t < 6 && Shooter.encountering; t += 0.1f)
        {
            Do("wait 0.1");
            most = System.Math.Max(most, civilians.childCount);
        }
        Assert.Equal(before + secondWave, most);
    }

    [Theory]
    [InlineData(false, "Normal", "Run", "Roll")]
    [InlineData(false, "Afraid", "Run", "Roll")]
    [InlineData(false, "Reload", "Reload", "")]
    [InlineData(false, "Aggressive", "Attack", "")]
    [InlineData(false, "Died", "Death", "")]
    [InlineData(false, "None", "Idle", "")]
    [InlineData(true, "Normal", "Run Walk", "")]
    [InlineData(true, "Afraid", "Fear", "")]
    [InlineData(true, "Died", "Death", "")]
    [InlineData(true, "Reload", "Idle", "")]
    public void EachBehaviourNameHasItsListOfStates(bool civilian, string behaviour, string always, string sometimes)
    {
        PlayLevel(1, 0);
        List<string> states;
        if (civilian)
        {
            Find<GamePlay>()._CharacterSpawner(0, 0, 1);
            CivilianAi script = GameObject.Find("CivilianParent").transform.GetChild(0).GetComponent<CivilianAi>();
            script._BehaviourReset(behaviour);
            states = script.BehaviourGroup;
        }
        else
        {
            Do("wait 3.5");
            AiSystem script = Enemies.GetChild(0).GetComponent<AiSystem>();
            script._BehaviourReset(behaviour);
            states = script.BehaviourGroup;
        }
        // States named in sometimes may or may not appear, so they are dropped before comparing.
        // What remains must match the always list in order; for example, enemy Normal gives Run,
        // with Roll optional.
        Assert.Equal(always.Split(' '), states.FindAll(state => state != sometimes));
    }
}
