/*
 * Drives each player skill through UI_Manager button commands and frame steps, then reads back
 * mana, combo texts, skill objects, cooldown fill images and panels. Mana_Skin holds current_Mana
 * and the perfect streak pefectSoccerMax, SkillPlayer holds the skill objects, and UI_Manager
 * holds the texts, panels and fill images. Times are counted in frames, and where a test converts
 * seconds it uses 50 frames per second, as with timeSkill_Laze * 50.
 */
using UnityEngine;
using Xunit;

// Mana and combo, shield, laser, kill all, EMP, UAV.
public class SkillTests : GameTest
{
    [Fact]
    public void ManaRefillsAndPerfectKillsBuildACombo()
    {
        Play();
        var mana = Find<Mana_Skin>();
        var ui = Find<UI_Manager>();
        Run("frames 1");
        // Mana starts full, shown as "100 E".
        Assert.Equal("100 E", ui.manaPlayerText.text);
        // The EMP costs 20, as the EmpDrops test reads, so 80.2 means the remaining 80 has
        // refilled by 0.2 over these 100 frames.
        Run("call UI_Manager Button_Skin_EMP", "frames 100");
        Assert.Equal(80.2f, mana.current_Mana, 2);
        for (int kill = 1; kill <= 3; kill++)
        {
            var mine = Spawn("EnemyBoom", 0, -4);
            ShootAt(mine);
            Run("frames 3");
            // The nth kill in a row shows "COMBO + n" and adds 2n - 1 mana, so three kills add 1,
            // 3 and 5, which is 9 in total.
            Assert.Equal("COMBO + " + kill, ui.textPefect.GetComponent<UnityEngine.UI.Text>().text);
            Assert.Equal("+ " + (2 * kill - 1) + " E", ui.upManaSkin_InterFace.text);
        }
        // Only one decimal is compared because the refill keeps running during the kill frames.
        Assert.Equal(80.2f + 1 + 3 + 5, mana.current_Mana, 1);
        Assert.Equal(3, mana.pefectSoccerMax);
        NoErrors();
    }

    [Fact]
    public void AStreakEndsFiveSecondsAfterItsLastPerfect()
    {
        Play();
        Alone();
        var mana = Find<Mana_Skin>();
        // Two EMP casts lower mana first, so each kill's gain shows up as a measurable rise.
        Run("call UI_Manager Button_Skin_EMP", "call UI_Manager Button_Skin_EMP", "frames 1");
        // Waits in frames before each kill: 240 frames, 4.8 s, after the first perfect still
        // extends the streak and gains 3, while 260, 5.2 s, after the second ends it, so the third
        // kill restarts at 1 and the best streak stays 2.
        int[] waits = { 0, 240, 260 }, gains = { 1, 3, 1 };
        for (int kill = 0; kill < 3; kill++)
        {
            Run("frames " + waits[kill]);
            float before = mana.current_Mana;
            ShootAt(Spawn("EnemyBoom", 0, -4));
            Run("frames 1");
            Assert.Equal(before + gains[kill], mana.current_Mana, 1);
        }
        Assert.Equal(2, mana.pefectSoccerMax);
        NoErrors();
    }

    [Fact]
    public void ShieldKillsWhatTouchesItThenItsButtonRefills()
    {
        Play();
        var player = Find<Player>();
        var skill = Find<SkillPlayer>();
        var ui = Find<UI_Manager>();
        // Holding the shield button shows the shield and its panel and sets useSkin; a mine
        // spawned 1.8 units to the player's right is hidden within two frames while the player
        // keeps 100 health.
        Run("call UI_Manager ButtonDown_Skin_Shield", "frames 1");
        Assert.True(skill.shield.activeSelf);
        Assert.True(ui.panel_SkinShield.activeSelf);
        Assert.True(player.useSkin);
        var mine = Spawn("EnemyBoom", player.transform.position.x + 1.8f, player.transform.position.y);
        Run("frames 2");
        Assert.False(mine.GetComponent<SpriteRenderer>().enabled);
        Assert.Equal(100, player.healthPlayer);
        // After the release useSkin stays true for 9 more frames and is cleared by the eleventh.
        Run("call UI_Manager ButtonUp_Skin", "frames 9");
        Assert.True(player.useSkin);
        Run("frames 2");
        Assert.False(player.useSkin);
        // The shield itself lasts about 150 frames past the release with its fill at 0, is off 40
        // frames later, and 101 frames after that the fill is back to 1 and the panel hidden.
        Run("frames 150");
        Assert.True(skill.shield.activeSelf);
        Assert.Equal(0, ui.value_SkillShiled.fillAmount);
        Run("frames 40");
        Assert.False(skill.shield.activeSelf);
        Run("frames 101");
        Assert.Equal(1, ui.value_SkillShiled.fillAmount);
        Assert.False(ui.panel_SkinShield.activeSelf);
        NoErrors();
    }

    [Fact]
    public void LaserFollowsTheGunKillsAndBlocksShots()
    {
        Play();
        var player = Find<Player>();
        var skill = Find<SkillPlayer>();
        var ui = Find<UI_Manager>();
        Run("call UI_Manager Button_Skin_Laze", "frames 1");
        Assert.True(skill.laze.activeSelf);
        // Casting the laser shows a cost of 30 and its panel.
        Assert.Equal("-30", ui.manaSkinDown_Interface.text);
        Assert.True(ui.panel_SkinLaze.activeSelf);
        var tank = Spawn("EnemyTankSimple", 0, -3.85f);
        // Holding the mouse for 30 frames with the laser on hides a tank at x 0, and none of the
        // player's pooled bullets is active, so pressing fires no normal shots meanwhile.
        Run("mouse down", "frames 30", "mouse up", "frames 2");
        Assert.False(tank.GetComponent<SpriteRenderer>().enabled);
        Assert.All(player.GetComponent<PoolManager>().poolObjs, b => Assert.False(b.activeSelf));
        // The cost text is cleared to null once it has been shown.
        Assert.Null(ui.manaSkinDown_Interface.text);
        // The laser copies the gun's rotation, and the LineRenderer's second point sits on the
        // laserScript endPoint.
        Assert.Equal(player.gun.transform.rotation.eulerAngles, skill.laze.transform.rotation.eulerAngles);
        var line = skill.laze.GetComponent<laserScript>();
        Assert.Equal(line.endPoint.position, skill.laze.GetComponent<LineRenderer>().GetPosition(1));
        // timeSkill_Laze is in seconds; times 50 it gives the frames after which the laser is off,
        // and 30 frames later the button's fill is back to 1.
        Run("frames " + (int)(skill.timeSkill_Laze * 50));
        Assert.False(skill.laze.activeSelf);
        Run("frames 30");
        Assert.Equal(1, ui.value_SkinLaser.fillAmount);
        Assert.False(ui.panel_SkinLaze.activeSelf);
        Run("call UI_Manager Button_Skin_Laze", "call UI_Manager Button_Skin_Laze", "frames 300");
        Assert.True(ui.panel_SkinLaze.activeSelf);
        NoErrors();
    }

    [Fact]
    public void KillAllKillsEveryEnemyOnScreenForAMoment()
    {
        Play();
        var skill = Find<SkillPlayer>();
        var ui = Find<UI_Manager>();
        var tank = Spawn("EnemyTankAdvance", 8, -3.85f);
        // The skill costs 50, and a tank spawned at x 8 is hidden within two frames; 40 frames
        // later killAll is off while efectKillAll plays, and that is off 25 frames after.
        Run("frames 1", "call UI_Manager Button_Skin_KillAll", "frames 2");
        Assert.Equal("-50", ui.manaSkinDown_Interface.text);
        Assert.True(skill.killAll.activeSelf);
        Assert.False(tank.GetComponent<SpriteRenderer>().enabled);
        Run("frames 40");
        Assert.False(skill.killAll.activeSelf);
        Assert.True(skill.efectKillAll.activeSelf);
        Run("frames 25");
        Assert.False(skill.efectKillAll.activeSelf);
        NoErrors();
    }

    [Fact]
    public void EmpDropsTheDronesAndKillsPlanes()
    {
        Play();
        var player = Find<Player>();
        var ui = Find<UI_Manager>();
        // _EMPs holds the drones and is active after 150 frames; the third drone's start position
        // is kept to check its return.
        var drones = Find<EnemyEMP>()._EMPs;
        Run("frames 150");
        Assert.True(drones.activeSelf);
        var drone = drones.GetComponentsInChildren<EnemyEMP_Chir>()[2];
        Vector3 start = drone.transform.position;
        int money = player.moneyCurrent_Real;
        Run("call UI_Manager Button_Skin_EMP", "frames 2");
        Assert.Equal("-20", ui.manaSkinDown_Interface.text);
        // gravityEMPs is a static flag on EnemyEMP that the cast sets.
        Assert.True(EnemyEMP.gravityEMPs);
        Run("frames 60");
        Assert.False(Find<SkillPlayer>().EMP.activeSelf);
        // Money is expected to rise by exactly 3 * 10 and every drone sprite to be hidden 60
        // frames after the cast.
        Assert.Equal(money + 3 * 10, player.moneyCurrent_Real);
        Assert.All(drones.GetComponentsInChildren<EnemyEMP_Chir>(), d => Assert.False(d.GetComponent<SpriteRenderer>().enabled));

        // Mends: a dropped drone comes back once, where it started, and the EMP flag still set
        // does not drop it again; a drone killed after that stays dead.
        Run("frames 70");
        Assert.Equal(start, drone.transform.position);
        Run("frames 3");
        Assert.Equal(1, drone.health);
        // Money has not risen again, so the returned drone was not dropped and paid for a second
        // time.
        Assert.Equal(money + 3 * 10, player.moneyCurrent_Real);
        ShootAt(drone.gameObject);
        Run("frames 5");
        Assert.True(drone.health <= 0);
        Assert.False(drone.GetComponent<SpriteRenderer>().enabled);
        NoErrors();
    }

    // Mends: the UAV costs the real total too, leaves after timeSkill_UAV while an enemy lives,
    // survives the death of the last listed enemy and works again the next time.
    [Fact]
    public void UavFiresAtWhatItTouchedLeavesAndComesBackReady()
    {
        // The saved My_Money of 12000 covers two casts at 5000 each, and both myMoney and
        // moneyCurrent_Real must drop by that amount.
        PlayerPrefs.SetInt("My_Money", 12000);
        Play(health: 10000);
        Alone();
        var player = Find<Player>();
        var skill = Find<SkillPlayer>();
        var ui = Find<UI_Manager>();
        var uav = skill._UAV;
        Vector3 start = uav.transform.position;
        for (int use = 1; use <= 2; use++)
        {
            // The only enemy is a tank that passes under the UAV's stop without meeting the
            // player: the first dies during the attack, the second reaches the UAV as it ends.
            var tank = Spawn("EnemyTankSimple", use == 1 ? 12 : 20, 0);
            int shown = player.myMoney, real = player.moneyCurrent_Real;
            Run("call UI_Manager Button_Skin_UAV", "frames 1");
            Assert.Equal(shown - 5000, player.myMoney);
            Assert.Equal(real - 5000, player.moneyCurrent_Real);
            Assert.True(uav.activeSelf);
            Assert.True(ui.panel_SkinAUV.activeSelf);
            // The UAV's pooled shots are checked while the attack runs, 225 frames into the first
            // use and 400 into the second.
            Run("frames " + (use == 1 ? 225 : 400));
            Assert.Contains(uav.GetComponent<PoolManager>().poolObjs, b => b.activeSelf);
            if (use == 1)
                Run("call UI_Manager Button_Skin_KillAll", "frames 175");
            Run("frames 40");
            // Only the second tank is still active; either way the UAV has climbed more than 3
            // units above its start, and 50 frames later it is off and back at start.
            Assert.True(tank.activeSelf == (use == 2));
            Assert.True(uav.transform.position.y > start.y + 3);
            Run("frames 50");
            Assert.False(uav.activeSelf);
            Assert.Equal(start, uav.transform.position);
            // The panel stays up another 50 frames after the UAV leaves, and its hiding on both
            // uses shows the skill is ready again.
            Assert.True(ui.panel_SkinAUV.activeSelf);
            Run("frames 50");
            Assert.False(ui.panel_SkinAUV.activeSelf);
        }
        NoErrors();
    }
}
