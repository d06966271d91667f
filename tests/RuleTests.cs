/*
 * Checks the game's damage and health rules by playing it: each test starts a game through the
 * GameTest helpers, places or spawns objects, advances frames with Run commands and then asserts
 * on health, on the Mana_Skin streak counter pefectSoccerMax or on pooled shots. Touch makes a
 * bare tagged collider at a point, so a hit comes from its tag and trigger setting alone.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules the game rests on: damage by tag and source, level-up health, shots by kind, returns.
public class RuleTests : GameTest
{
    static GameObject Touch(Vector3 at, string tag, bool trigger = true)
    {
        var go = new GameObject("Touch") { tag = tag };
        go.transform.position = at;
        go.AddComponent<BoxCollider2D>().isTrigger = trigger;
        return go;
    }

    /// <summary>
    /// The expected damage follows the tag: each BulletEnemy_D tag costs the number it ends in,
    /// EMP_Enemy costs 1, and the same Enemy tag costs 90 as a solid collider but nothing as a
    /// trigger.
    /// </summary>
    [Theory]
    [InlineData("BulletEnemy_D1", 1)]
    [InlineData("BulletEnemy_D10", 10)]
    [InlineData("BulletEnemy_D20", 20)]
    [InlineData("BulletEnemy_D30", 30)]
    [InlineData("BulletEnemy_D60", 60)]
    [InlineData("BulletEnemy_D90", 90)]
    [InlineData("EMP_Enemy", 1)]
    [InlineData("Enemy", 90, false)]
    [InlineData("Enemy", 0)]
    public void PlayerLosesHealthByWhatHitsIt(string tag, int damage, bool trigger = true)
    {
        Play();
        Alone();
        var player = Find<Player>();
        Touch(player.transform.position, tag, trigger);
        Run("frames 1");
        // Health starts at 100 here, so BulletEnemy_D30 must leave 70 after one frame.
        Assert.Equal(100 - damage, player.healthPlayer);
        NoErrors();
    }

    /// <summary>
    /// A BulletPlayer touch leaves the tower at 2 and a Bullet_UAV touch at 1, while Laze, Shield,
    /// KillAll and Player touches kill it; only the Shield kill is expected to count as a perfect.
    /// </summary>
    [Theory]
    [InlineData("BulletPlayer", 2, false)]
    [InlineData("Bullet_UAV", 1, false)]
    [InlineData("Laze", 0, false)]
    [InlineData("Shield", 0, true)]
    [InlineData("KillAll", 0, false)]
    [InlineData("Player", 0, false)]
    public void EnemiesLoseHealthBySource(string tag, int health, bool perfect)
    {
        Play();
        Alone();
        var tower = Spawn("TowerWatchE_RPG", 3, -2.5f).GetComponent<EnemyData>();
        Run("frames 1");
        Touch(tower.transform.position, tag);
        Run("frames 1");
        Assert.Equal(health, tower.health);
        Run("frames 1");
        Assert.Equal(perfect, Find<Mana_Skin>().pefectSoccerMax == 1);
        NoErrors();
    }

    /// <summary>
    /// A Bullet_UAV touch and a BulletPlayer touch one unit higher, together in one run, take the
    /// tower to 0, and unlike the single bullet touches above, this kill does count as a perfect.
    /// </summary>
    [Fact]
    public void BulletKillsArePerfectsToo()
    {
        Play();
        Alone();
        var tower = Spawn("TowerWatchE_RPG", 3, -2.5f).GetComponent<EnemyData>();
        Run("frames 1");
        Touch(tower.transform.position, "Bullet_UAV");
        Touch(tower.transform.position + Vector3.up, "BulletPlayer");
        Run("frames 2");
        Assert.Equal(0, tower.health);
        Assert.Equal(1, Find<Mana_Skin>().pefectSoccerMax);
        NoErrors();
    }

    [Fact]
    public void ALevelUpSetsLivingEnemiesToTheirLevelHealth()
    {
        Play();
        Alone();
        var tower = Spawn("TowerWatchE_RPG", 3, -2.5f).GetComponent<EnemyData>();
        Run("frames 1");
        Touch(tower.transform.position, "BulletPlayer");
        Run("frames 1");
        Assert.Equal(2, tower.health);
        // The tower was at 2 after the bullet, so reading 5 two frames after the static
        // _LevelUpEnemy flag is set shows health is set to healthInLevel[0], not added to it.
        tower.healthInLevel[0] = 5;
        Map_Controller._LevelUpEnemy = true;
        Run("frames 2");
        Assert.Equal(5, tower.health);
        Assert.Equal(2, tower.GetComponentInParent<EnemyContain>().countChir_Uped_Level);

        // Mend: a kill by touch takes the level's health too, and a death restores it.
        Touch(tower.transform.position, "Laze");
        Run("frames 1");
        Assert.Equal(0, tower.health);
        Run("frames 55");
        Assert.False(tower.gameObject.activeSelf);
        Assert.Equal(5, tower.health);
        NoErrors();
    }

    [Fact]
    public void EnemyShotsFlyByKind()
    {
        Play(health: 1000);
        Alone();
        var laze = Spawn("EnemyTank_Laze", 9, -3.85f);
        var rpg = Spawn("TowerWatchE_RPG", 9, -2.5f).GetComponent<Watch_Tower_RPG>();
        Run("frames 205");
        // Single demands exactly one active pooled shot for each shooter at frame 205, so a
        // shooter that has not fired yet or has fired twice fails here.
        var bolt = Named("EnemyTank_Laze").GetComponent<PoolManager>().poolObjs.Single(b => b.activeSelf).GetComponentInChildren<Bullet>();
        var rocket = rpg.GetComponent<PoolManager>().poolObjs.Single(b => b.activeSelf).GetComponentInChildren<Bullet>();
        Vector3 boltAt = bolt.transform.position, rocketAt = rocket.transform.position;
        Run("frames 5");
        // The bolt keeps its height to three decimals while its x falls, so it flies straight to
        // the left.
        Assert.Equal(boltAt.y, bolt.transform.position.y, 3);
        Assert.True(bolt.transform.position.x < boltAt.x);
        Vector3 flown = rocket.transform.position - rocketAt;
        // A zero cross product with dirShoot and a positive dot product mean the rocket moved
        // along the tower's aim, not against it.
        Assert.Equal(0, Vector3.Cross(flown, rpg.dirShoot).magnitude, 3);
        Assert.True(Vector3.Dot(flown, rpg.dirShoot) > 0);

        var sniper = Spawn("TowerWatchE_Sniper", 5, -2.5f).GetComponent<Watch_Tower_Sniper>();
        var rounds = sniper.GetComponent<PoolManager>().poolObjs;
        // Frames are stepped one at a time, up to 300, until a sniper round is out, so no fixed
        // fire delay is assumed.
        for (int f = 0; f < 300 && !rounds.Any(r => r.activeSelf); f++)
            Run("frames 1");
        var round = rounds.Single(r => r.activeSelf).GetComponentInChildren<Bullet>();
        Assert.Equal(1, round.dirBullet.magnitude, 3);
        Run("frames 100");
        Assert.DoesNotContain(rounds, r => r.activeSelf && r.GetComponentInChildren<Bullet>() != round);
        NoErrors();
    }

    [Fact]
    public void EnemyShotsBoomOnThePlayerAndVanishAtTheLimit()
    {
        Play();
        Alone();
        var player = Find<Player>();
        var shells = Named("EnemyTankSimple").GetComponent<PoolManager>();
        shells.GetObjPool_Laze(player.transform.position, 0);
        shells.GetObjPool_Laze(Named("LimitSpace").transform.position, 0);
        Run("frames 2");
        // The shells are read in the order taken: the one on the player stays active with its
        // sprite hidden and boomEfect showing, the one at LimitSpace is switched off with no
        // explosion.
        var onPlayer = shells.poolObjs[0].GetComponentInChildren<Bullet>();
        Assert.True(shells.poolObjs[0].activeSelf);
        Assert.False(onPlayer.GetComponent<SpriteRenderer>().enabled);
        Assert.True(onPlayer.boomEfect.activeSelf);
        Assert.False(shells.poolObjs[1].activeSelf);
        Assert.False(shells.poolObjs[1].GetComponentInChildren<Bullet>().boomEfect.activeSelf);
        Run("frames 50");
        Assert.False(shells.poolObjs[0].activeSelf);
        NoErrors();
    }
}
