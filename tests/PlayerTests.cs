/*
 * Checks the player's gun, bullets, distance, damage, game over, pause, restart and quit by
 * holding and releasing the mouse, calling UI_Manager methods and stepping frames. Expected
 * numbers come from frame counts: force grows 0.09 per held frame, and distance 0.05 per frame at
 * normal speed. Enemy shells are fired at the player from a named container's pool.
 */
using UnityEngine;
using Xunit;

// Aiming and shooting, bullets, distance, damage and game over, pause, restart, quit.
public class PlayerTests : GameTest
{
    /// <summary>
    /// The pooled object may carry its Bullet on a child.
    /// </summary>
    static Bullet BulletOf(GameObject pooled) => pooled.GetComponentInChildren<Bullet>();

    [Fact]
    public void HoldingRaisesTheGunAndBuildsForceThenReleaseShoots()
    {
        Play();
        var player = Find<Player>();
        Run("mouse down", "frames 40");
        float z = player.gun.transform.localRotation.z;
        Assert.InRange(z, 0.1f, 0.7f);
        // After 40 held frames the force is 40 * 0.09 = 3.6. The gun's z is the quaternion
        // component, not an angle.
        Assert.Equal(40 * 0.09f, player.forceShoot, 3);
        Run("frames 60");
        // At 100 frames, 100 * 0.09 would give 9, but the force stays between 8 and 8.09.
        Assert.InRange(player.forceShoot, 8f, 8.09f);
        float force = player.forceShoot;
        var pool = player.GetComponent<PoolManager>();
        // The expected velocity is the direction from posShoot to posShoot_Dir times the force,
        // taken just before release.
        Vector3 aim = (player.posShoot_Dir.position - player.posShoot.position) * force;
        Run("mouse up", "frames 1");
        // The shot uses the first pooled object only.
        var bullet = BulletOf(pool.poolObjs[0]);
        Assert.True(pool.poolObjs[0].activeSelf);
        Assert.False(pool.poolObjs[1].activeSelf);
        Assert.Equal(force, bullet.speedBullet, 3);
        Vector2 velocity = bullet.GetComponent<Rigidbody2D>().velocity;
        Assert.Equal(aim.x, velocity.x, 3);
        Assert.Equal(aim.y, velocity.y, 3);
        // Release resets the force. The shoot effect is on for less than 10 frames.
        Assert.Equal(0, player.forceShoot);
        Assert.True(player.shootEffect.activeSelf);
        Run("frames 10");
        Assert.False(player.shootEffect.activeSelf);
        NoErrors();
    }

    [Fact]
    public void TheGunGoesBackDownAtTheTop()
    {
        Play();
        var player = Find<Player>();
        Run("mouse down");
        float top = 0;
        for (int i = 0; i < 300; i++)
        {
            Run("frames 1");
            top = System.Math.Max(top, player.gun.transform.localRotation.z);
        }
        // While the button is held, the gun's z peaks between 0.7 and 0.71 and then comes back
        // down. The force is under 8 at the end.
        Assert.InRange(top, 0.7f, 0.71f);
        Assert.InRange(player.gun.transform.localRotation.z, 0f, 0.7f);
        Assert.True(player.forceShoot < 8);
        NoErrors();
    }

    [Fact]
    public void PlayerBulletTurnsAlongItsFlightThenBoomsAndReturnsToItsPool()
    {
        Play();
        var player = Find<Player>();
        var pooled = player.GetComponent<PoolManager>().poolObjs[0];
        Run("mouse down", "frames 30", "mouse up", "frames 3");
        var bullet = BulletOf(pooled);
        Vector2 v = bullet.GetComponent<Rigidbody2D>().velocity;
        float turn = bullet.transform.eulerAngles.z;
        // eulerAngles gives 0 to 360, so angles above 180 are shifted by -360 to compare with the
        // flight angle from Atan2.
        Assert.Equal(Mathf.Atan2(v.y, v.x) * 180 / Mathf.PI, turn > 180 ? turn - 360 : turn, 1);
        var body = bullet.GetComponent<SpriteRenderer>();
        // The test waits up to 300 frames for the bullet to hit and hide its sprite.
        for (int i = 0; i < 300 && body.enabled; i++)
            Run("frames 1");
        Assert.False(body.enabled);
        Assert.True(bullet.boomEfect.activeSelf);
        float x = bullet.boomEfect.transform.position.x;
        Run("frames 10");
        // The boom effect moves toward lower x after the hit.
        Assert.True(bullet.boomEfect.transform.position.x < x);
        // Fifty-five frames after the boom, the bullet is back in its pool: hidden, with its
        // sprite and collider on again.
        Run("frames 45");
        Assert.False(pooled.activeSelf);
        Assert.False(bullet.boomEfect.activeSelf);
        Assert.True(body.enabled);
        Assert.True(bullet.GetComponent<BoxCollider2D>().enabled);
        // The next shot reuses the same pooled object.
        Run("mouse down", "frames 5", "mouse up", "frames 1");
        Assert.True(pooled.activeSelf);
        NoErrors();
    }

    [Fact]
    public void DistanceCountsWhilePlayingAndBestComesFromTheSave()
    {
        PlayerPrefs.SetFloat("BestDistance", 123.4f);
        Play();
        var player = Find<Player>();
        var ui = Find<UI_Manager>();
        // The saved best of 123.4 is shown truncated to 123.
        Assert.Equal("Best: 123 m", ui.bestDistance.text);
        float start = player.distanceLong_Player;
        Run("frames 100");
        // 100 frames at 0.05 add 5 m. The label shows the truncated value.
        Assert.Equal(start + 5, player.distanceLong_Player, 2);
        Assert.Equal((int)player.distanceLong_Player + " m", ui.longDistancePlayer.text);
        NoErrors();
    }

    static void ShellOnPlayer(string container)
    {
        var player = Find<Player>();
        // Fires a shell from the container's pool at the player's position.
        Named(container).GetComponent<PoolManager>().GetObjPool_Laze(player.transform.position, 0);
    }

    [Fact]
    public void EnemyHitsLowerHealthAndZeroEndsTheGame()
    {
        // The saved money of 700 is later checked to be unchanged by the death.
        PlayerPrefs.SetInt("My_Money", 700);
        Play();
        var player = Find<Player>();
        var ui = Find<UI_Manager>();
        ShellOnPlayer("EnemyTankSimple");
        Run("frames 2");
        // A tank shell costs 10 health.
        Assert.Equal(90, player.healthPlayer);
        Assert.Equal("- 10", ui.healthDown_Interface.text);
        Assert.Equal("90 H", ui.healthPlayerText.text);
        Run("frames 100");
        Assert.Null(ui.healthDown_Interface.text);
        // Mend: the bar follows health / 100 instead of emptying at the first hit.
        Assert.Equal(0.9f, ui.value_PlayerHealth.fillAmount, 2);

        // A tank spawned on the player takes the rest of the health within 2 frames.
        Named("EnemyTankSimple").GetComponent<EnemyContain>().GenEnemy(player.transform);
        Run("frames 2");
        Assert.Equal(0, player.healthPlayer);
        Assert.True(player.playerDie);
        Assert.True(player.die_Efect.activeSelf);
        Assert.False(player.gun.activeSelf);
        Assert.False(ui.buttonPause.activeSelf);
        Assert.Equal(700, PlayerPrefs.GetInt("My_Money"));
        float distance = player.distanceLong_Player, best = PlayerPrefs.GetFloat("BestDistance");
        Assert.Equal(player.bestDistance_Player, best);
        // The best distance is saved on death. It lies at most 0.06 below the current distance,
        // just over one frame's 0.05.
        Assert.InRange(best, distance - 0.06f, distance);
        Assert.False(ui.panelGameOver.activeSelf);
        // After 250 frames, an interstitial has been printed and the game-over panel is up with
        // time stopped.
        Run("frames 250");
        Assert.Contains("interstitial", Output.ToString());
        Assert.True(ui.panelGameOver.activeSelf);
        Assert.Equal("Long Away: " + (int)distance + " m", ui.textLongDistance.text);
        Assert.Equal("Best: " + (int)best + " m", ui.textBest.text);
        Assert.Equal("Combo: +0", ui.textPefect_GameOver.text);
        Assert.True(ui.newBest.activeSelf);
        Assert.Equal(0, Time.timeScale);
        NoErrors();
    }

    [Fact]
    public void PauseStopsTimeBehindItsPanelsAndResumeGoesOn()
    {
        Play();
        var player = Find<Player>();
        var ui = Find<UI_Manager>();
        Run("call UI_Manager PauseGame");
        Assert.True(ui.panelPauseGame.activeSelf);
        Assert.True(ui.panel_Pause.activeSelf);
        Assert.False(ui.buttonPause.activeSelf);
        Assert.Contains("interstitial", Output.ToString());
        Assert.Equal(0, Time.timeScale);
        float distance = player.distanceLong_Player;
        Run("frames 20");
        // At timeScale 0 the distance does not grow.
        Assert.Equal(distance, player.distanceLong_Player);
        Run("call UI_Manager RemuseGame", "frames 20");
        Assert.Equal(1, Time.timeScale);
        Assert.False(ui.panelPauseGame.activeSelf);
        Assert.True(ui.buttonPause.activeSelf);
        // After resume, 20 frames at 0.05 add 1 m.
        Assert.Equal(distance + 1, player.distanceLong_Player, 2);
        NoErrors();
    }

    [Fact]
    public void RestartReloadsGamePlayFresh()
    {
        Play();
        ShellOnPlayer("EnemyTankSimple");
        // Damage and 200 frames of play come before the restart, so the checks below show the
        // values reset.
        Run("frames 200", "call UI_Manager PauseGame", "call UI_Manager RestartGame", "frames 1");
        var player = Find<Player>();
        Assert.Equal("GamePlay", Host.Scene);
        Assert.Equal(100, player.healthPlayer);
        Assert.Equal(0, player.distanceLong_Player);
        Assert.Equal(0, Rada.countEnemy);
        Assert.Equal(1, Time.timeScale);
        NoErrors();
    }

    [Fact]
    public void QuitGoesHomeThroughTheLoadingScreen()
    {
        Play();
        // QuitGame shows the loading screen on the next frame and reaches Home on the frame after.
        Run("call UI_Manager QuitGame", "frames 1");
        Assert.True(Find<LoadingScreen>().backGround.activeSelf);
        Run("frames 1");
        Assert.Equal("Home", Host.Scene);
        NoErrors();
    }
}
