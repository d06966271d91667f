/*
 * Checks how enemies behave in GamePlay by starting a game, stepping it with Run("frames n") and
 * reading the public fields of the game's scripts. Long searches for a random enemy give the
 * player a very large health so that the game does not end first. The missile tests call Alone, so
 * only the missile can change the player's health. Static counters and flags such as
 * Rada.countEnemy and Map_Controller._LevelUpEnemy are set by hand to reach a case without waiting
 * for it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Ground enemies, planes, the nuclear missile, EMP drones and the radar.
public class EnemyTests : GameTest
{
    /// <summary>
    /// GameObject.Find only matches active objects, so the container must be active when this is
    /// called.
    /// </summary>
    static EnemyContain Container(string name) => Named(name).GetComponent<EnemyContain>();

    [Fact]
    public void SpawnPointsShowEnemiesThatMoveShootDieAndPayOnceThenGoBackToTheirStack()
    {
        Play(health: 100000);
        var player = Find<Player>();
        var spawns = Object.FindObjectsOfType<SpamAdvance>();
        GameObject shown = null;
        int counted = 0;
        // Up to 2000 frames are searched for the first enemy past x 8. The radar count is read
        // before each frame, so the check that follows sees exactly one more for the frame that
        // showed the enemy.
        for (int f = 0; f < 2000 && shown == null; f++)
        {
            counted = Rada.countEnemy;
            Run("frames 1");
            shown = Object.FindObjectsOfType<EnemyData>().Select(e => e.gameObject).FirstOrDefault(e => e.transform.position.x > 8);
        }
        Assert.NotNull(shown);
        // The enemy appears within 0.1 of some spawn point.
        Assert.Contains(Object.FindObjectsOfType<SpamAdvance>(), s => (s.transform.position - shown.transform.position).magnitude < 0.1f);
        Assert.Equal(counted + 1, Rada.countEnemy);

        // Spawn puts the next stacked tank at (9, -3.85) and returns it.
        var tank = Spawn("EnemyTankSimple", 9, -3.85f);
        var contain = Container("EnemyTankSimple");
        float x = tank.transform.position.x;
        Run("frames 10");
        Assert.True(tank.transform.position.x < x);
        var shells = contain.GetComponent<PoolManager>().poolObjs;
        // Between 195 and 205 frames after the spawn, the tank fires exactly one shell. None is
        // active at 195 frames and one is active at 205.
        Run("frames 185");
        Assert.DoesNotContain(shells, s => s.activeSelf);
        Run("frames 10");
        Assert.Single(shells, s => s.activeSelf);
        // The count is set to 2 so that the kill can be seen as a single decrement to 1. Both
        // money fields start at 100.
        Rada.countEnemy = 2;
        player.myMoney = player.moneyCurrent_Real = 100;
        // Two hits take the tank from 2 to 1 to 0. The restored health checked later is also 2.
        ShootAt(tank);
        Run("frames 2");
        Assert.Equal(1, tank.GetComponent<EnemyData>().health);
        ShootAt(tank);
        Run("frames 1");
        Assert.Equal(0, tank.GetComponent<EnemyData>().health);
        // The real money gains 10 at once, while myMoney climbs to 110 in steps: 104 on the
        // killing frame, 108 on the next, and 110 ten frames later.
        Assert.Equal(110, player.moneyCurrent_Real);
        Assert.Equal(1, Rada.countEnemy);
        Assert.Equal(104, player.myMoney);
        Run("frames 1");
        Assert.Equal(108, player.myMoney);
        Run("frames 10");
        Assert.Equal(110, player.myMoney);
        // After 40 more frames the tank is hidden. Neither the pay nor the count decrement has
        // happened a second time.
        Run("frames 40");
        Assert.False(tank.activeSelf);
        Assert.Equal(110, player.moneyCurrent_Real);
        Assert.Equal(1, Rada.countEnemy);
        // Casting to object compares references, so this counts that very GameObject in the stack,
        // which must hold it exactly once.
        Assert.Equal(1, contain.StackEnemy.ToArray().Count(e => e == (object)tank));
        Assert.Equal(2, tank.GetComponent<EnemyData>().health);
        Assert.True(tank.GetComponent<SpriteRenderer>().enabled);
        NoErrors();
    }

    [Fact]
    public void PlanesComeInTurnTheChopperHoversAndFiresTheJetBombsAndLeaves()
    {
        Play(health: 1000000);
        var zen = Find<EnemyPlaneControllerZen>();
        bool sawChopper = false, sawJet = false;
        // The loop ends once both a chopper and a jet have been seen, or after 20000 frames.
        for (int f = 0; f < 20000 && !(sawChopper && sawJet); f++)
        {
            Run("frames 1");
            // conZen is the index of the plane controller currently picked.
            ControllerEnemyPlane picked = zen.controllerZen[zen.conZen];
            if (!picked.enemyPlane.activeSelf)
                continue;
            // A shown plane starts exactly at its spawn point spamE.
            Assert.Equal(picked.spamE.position, picked.enemyPlane.transform.position);
            Assert.Equal(1.3f, picked.moveAudi.pitch);
            if (picked.isEnemyJet)
            {
                var jet = picked.enemyJet;
                // The loop waits until the jet has passed the player's x. One frame later, its
                // bomb effect must be on.
                while (jet.transform.position.x > Find<Player>().transform.position.x)
                    Run("frames 1");
                Run("frames 1");
                Assert.True(jet.boom.activeSelf);
                while (jet.gameObject.activeSelf)
                    Run("frames 1");
                Assert.Equal(jet.spamE.position, jet.transform.position);
                sawJet = true;
            }
            else
            {
                var plane = picked.enemyPlane.GetComponent<EnemyChoper>();
                int money = 0;
                Run("frames 150");
                // Precision 0 compares the values rounded to whole units: after 150 frames the
                // chopper stands at its stop x.
                Assert.Equal(plane.spamStopE.position.x, plane.transform.position.x, 0);
                float y = plane.transform.position.y;
                Run("frames 10");
                // Ten frames later its y has changed, so it hovers.
                Assert.NotEqual(y, plane.transform.position.y);
                Assert.Contains(plane.GetComponent<PoolManager>().poolObjs, b => b.activeSelf);
                // At most 10 shots are fired. The money is read before each shot, so after the
                // killing shot it must have grown by upMoney only once.
                for (int shot = 0; shot < 10 && plane.health > 0; shot++)
                {
                    money = Find<Player>().moneyCurrent_Real;
                    ShootAt(plane.gameObject);
                    Run("frames 1");
                }
                Assert.Equal(money + plane.upMoney, Find<Player>().moneyCurrent_Real);
                Run("frames 80");
                Assert.False(plane.gameObject.activeSelf);
                sawChopper = true;
            }
            Run("frames 2");
            // Two frames after a plane is done, the controller picked next has checkZenCon set.
            Assert.True(zen.controllerZen[zen.conZen].checkZenCon);
        }
        Assert.True(sawChopper && sawJet);
        NoErrors();
    }

    [Fact]
    public void NuclearMissileRisesTurnsFallsOnThePlayerPaysAndWaitsAtItsStart()
    {
        Play(health: 1000);
        Alone();
        var player = Find<Player>();
        var missile = Find<ControllerNuclearEnemy>().missileNuclear.GetComponent<Nuclear_Missile>();
        // The test waits up to 5000 frames for the missile to be shown.
        for (int f = 0; f < 5000 && !missile.gameObject.activeSelf; f++)
            Run("frames 1");
        Assert.True(missile.gameObject.activeSelf);
        Assert.Equal(missile.spamStart.position, missile.transform.position);
        // The missile rises with a negative y scale. It is checked once the scale has turned, at
        // which point it must be at spamBetween's height and over the player.
        while (missile.transform.localScale.y < 0)
            Run("frames 1");
        Assert.Equal(missile.spamBetween.position.y, missile.transform.position.y, 0);
        Assert.Equal(player.transform.position.x, missile.transform.position.x);
        int health = player.healthPlayer, money = player.moneyCurrent_Real;
        for (int f = 0; f < 500 && player.healthPlayer == health; f++)
            Run("frames 1");
        // The hit costs 60 health. The sprite is hidden on that frame, and the pay comes one frame
        // later.
        Assert.Equal(health - 60, player.healthPlayer);
        Assert.False(missile.GetComponent<SpriteRenderer>().enabled);
        Run("frames 1");
        Assert.Equal(money + missile.upMoney, player.moneyCurrent_Real);
        Run("frames 25");
        // Twenty-five frames after the pay, the missile is hidden and back at spamStart.
        Assert.False(missile.gameObject.activeSelf);
        Assert.Equal(missile.spamStart.position, missile.transform.position);
        NoErrors();
    }

    // Mend: once enemies level up, the missile hits for 90.
    [Fact]
    public void NuclearMissileHitsFor90AfterALevelUp()
    {
        Play(health: 1000);
        Alone();
        var player = Find<Player>();
        // Both static flags are set directly instead of being waited for.
        ControllerNuclearEnemy.checkZen = true;
        Map_Controller._LevelUpEnemy = true;
        Run("frames 2");
        Assert.Equal("BulletEnemy_D90", Find<Nuclear_Missile>().tag);
        for (int f = 0; f < 500 && player.healthPlayer == 1000; f++)
            Run("frames 1");
        // 1000 - 90 = 910.
        Assert.Equal(910, player.healthPlayer);
        NoErrors();
    }

    [Fact]
    public void EmpDronesComeAfterThreeSecondsHurtOnTouchAndFallWhenKilled()
    {
        Play(health: 1000);
        var player = Find<Player>();
        var emp = Find<EnemyEMP>();
        // After 149 frames the drones are still hidden. Two frames later they are shown, so they
        // appear on frame 150 or 151.
        Run("frames 149");
        Assert.False(emp._EMPs.activeSelf);
        int money = player.moneyCurrent_Real;
        Run("frames 2");
        Assert.True(emp._EMPs.activeSelf);
        // One drone has already touched the player, costing 1 health, and it is the one whose
        // health is 0.
        Assert.Equal(999, player.healthPlayer);
        var touched = emp._EMPs.GetComponentsInChildren<EnemyEMP_Chir>().Single(d => d.health == 0);
        float y = touched.transform.position.y;
        Run("frames 10");
        // The dead drone falls, and its upMoney has been paid.
        Assert.True(touched.transform.position.y < y);
        Assert.Equal(money + touched.upMoney, player.moneyCurrent_Real);
        // shown counts the frames the drones have been visible, starting from the roughly 11
        // already run since they appeared.
        int shown = 11, hidden = 0;
        for (; shown < 300 && emp._EMPs.activeSelf; shown++)
            Run("frames 1");
        // The drones stay visible for 189 to 191 frames.
        Assert.InRange(shown, 189, 191);
        for (; hidden < 1100 && !emp._EMPs.activeSelf; hidden++)
            Run("frames 1");
        // A full cycle, visible plus hidden, takes between 15*50 and 20*50 frames.
        Assert.InRange(shown + hidden, 15 * 50, 20 * 50);
        NoErrors();
    }

    [Fact]
    public void RadarShowsOnePointPerCountedEnemySixAtMost()
    {
        Play();
        var rada = Find<Rada>();
        Run("frames 151");
        // After 151 frames one enemy is counted, and exactly one red point is on per counted
        // enemy.
        Assert.Equal(Rada.countEnemy, rada.pointRed.Count(p => p.activeSelf));
        Assert.Equal(1, Rada.countEnemy);
        Rada.countEnemy = 9;
        Run("frames 2");
        Assert.All(rada.pointRed, p => Assert.True(p.activeSelf));
        // A count of 9 turns every point on and is brought back to 6.
        Assert.Equal(6, Rada.countEnemy);
        Rada.countEnemy = -1;
        Run("frames 1");
        // A negative count turns every point off.
        Assert.All(rada.pointRed, p => Assert.False(p.activeSelf));
        NoErrors();
    }
}
