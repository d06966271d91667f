/*
 * Runs the tutorial, the player's tilt on slopes and several visual effects as frame-stepped
 * scenarios. Step waits 52 frames, expects a tutorial panel to be up, runs the command that
 * answers it and expects the panel gone one frame later. The tutorial test chains these steps in
 * the order its panels appear (shoot, shield, laser, EMP, kill all), so they cannot be reordered,
 * and it reads PlayerPrefs FirstTime before and after the closing panel.
 */
using UnityEngine;
using Xunit;

// The tutorial, the player on slopes, and the effects.
public class WorldTests : GameTest
{
    static void Step(GameObject panel, string command)
    {
        Run("frames 52");
        Assert.True(panel.activeSelf);
        Run(command, "frames 1");
        Assert.False(panel.activeSelf);
    }

    [Fact]
    public void TutorialGoesThroughEachSkillThenSavesThatItWasSeen()
    {
        Play(tutorial: true, health: 100000);
        var tutorial = Find<Tutariall_Game>();
        var mana = Find<Mana_Skin>();
        // The shoot panel is not up at 45 frames; at 52, after a mouse press, it is, and the
        // release closes it.
        Run("frames 45");
        Assert.False(tutorial.panel_TutShoot.activeSelf);
        Run("frames 7", "mouse down", "frames 5");
        Assert.True(tutorial.panel_TutShoot.activeSelf);
        Run("mouse up", "frames 1");
        Assert.False(tutorial.panel_TutShoot.activeSelf);
        Step(tutorial.panel_TutShield, "call UI_Manager ButtonDown_Skin_Shield");
        Run("call UI_Manager ButtonUp_Skin");
        Step(tutorial.panel_TutLaser, "call UI_Manager Button_Skin_Laze");
        // The EMP panel waits for the planes: it is still hidden 200 frames after the laser, and
        // both planes are active 60 frames later.
        Run("frames 200");
        Assert.False(tutorial.panel_TutEMP.activeSelf);
        Run("frames 60");
        Assert.True(tutorial.enemyPlane[0].activeSelf && tutorial.enemyPlane[1].activeSelf);
        Step(tutorial.panel_TutEMP, "call UI_Manager Button_Skin_EMP");
        Run("frames 2");
        Assert.All(tutorial.enemyPlane, p => Assert.False(p.GetComponent<SpriteRenderer>().enabled));
        Step(tutorial.panel_TutKillAll, "call UI_Manager Button_Skin_KillAll");
        Run("call UI_Manager ButtonUp_Skin", "frames 2");
        Assert.True(tutorial.panel_KeepPlaying.activeSelf);
        // Kill all leaves mana under 10 and FirstTime at 0; 250 frames later the keep-playing
        // panel is gone, mana is back to 100 and FirstTime is 1.
        Assert.True(mana.current_Mana < 10);
        Assert.Equal(0, PlayerPrefs.GetInt("FirstTime"));
        Run("frames 250");
        Assert.False(tutorial.panel_KeepPlaying.activeSelf);
        Assert.Equal(100, mana.current_Mana, 1);
        Assert.Equal(1, PlayerPrefs.GetInt("FirstTime"));

        // With FirstTime at 1, the restarted game does not show the shoot panel.
        Run("call UI_Manager RestartGame", "frames 100");
        Assert.False(Find<Tutariall_Game>().panel_TutShoot.activeSelf);
        NoErrors();
    }

    // Mend: a release in a frame that runs no physics step, here while paused, ends the shoot
    // step at the next one.
    [Fact]
    public void TheShootStepTakesAReleaseFromAFrameWithoutAPhysicsStep()
    {
        Play(tutorial: true);
        var panel = Find<Tutariall_Game>().panel_TutShoot;
        Run("frames 52", "mouse down", "frames 5");
        Assert.True(panel.activeSelf);
        // The release falls between PauseGame and RemuseGame, and the panel must be closed one
        // frame after resuming.
        Run("call UI_Manager PauseGame", "mouse up", "frames 1", "call UI_Manager RemuseGame", "frames 1");
        Assert.False(panel.activeSelf);
        NoErrors();
    }

    // Mend: a CheckDown trigger starts the coroutine that tilts the player.
    [Fact]
    public void CheckDownTiltsThePlayerAndCheckUpEasesItBackToItsStartX()
    {
        Play(health: 100000);
        Alone();
        var player = Find<Player>();
        // Waits up to 1000 frames for the first tilt, then 30 more; a z angle from 300 to 359 is a
        // tilt of 1 to 60 degrees clockwise.
        for (int f = 0; f < 1000 && player.transform.eulerAngles.z == 0; f++)
            Run("frames 1");
        Run("frames 30");
        Assert.InRange(player.transform.eulerAngles.z, 300, 359);
        // The player, pushed one unit right, is held back at x -6 within 5 frames.
        player.transform.position += Vector3.right;
        Run("frames 5");
        Assert.Equal(-6, player.transform.position.x);
        // Once x starts to change, 60 frames bring it into -6.8 to -6.4, and it stays put for the
        // next 30.
        for (int f = 0; f < 600 && player.transform.position.x == -6; f++)
            Run("frames 1");
        Run("frames 60");
        Assert.InRange(player.transform.position.x, -6.8f, -6.4f);
        float x = player.transform.position.x;
        Run("frames 30");
        Assert.Equal(x, player.transform.position.x);
        NoErrors();
    }

    [Fact]
    public void EffectsPlayOnTheirObjects()
    {
        // Checked before Play: the CFX_Demo_RotateCamera object moves around rotationCenter while
        // keeping the same distance from it.
        var orbit = Find<CFX_Demo_RotateCamera>();
        Vector3 start = orbit.transform.position;
        float radius = (start - orbit.rotationCenter.position).magnitude;
        Run("frames 50");
        Assert.NotEqual(start, orbit.transform.position);
        Assert.Equal(radius, (orbit.transform.position - orbit.rotationCenter.position).magnitude, 3);

        Play();
        var player = Find<Player>();
        var skill = Find<SkillPlayer>();
        // The smoke effect sits 0.5 below the player, 1.2 up and then 1.7 down.
        Assert.Equal(player.transform.position.y + 1.2f - 1.7f, player.smokeEfect.transform.position.y, 3);
        Assert.NotNull(Named("StartSmoke"));
        Run("frames 100");
        // The start smoke objects are gone 100 frames after Play.
        Assert.Null(Named("StartSmoke"));
        Assert.Null(Named("Effects_Start"));

        var ring = skill.shield.GetComponentInChildren<CFX2_AutoRotate>();
        Run("call UI_Manager ButtonDown_Skin_Shield", "frames 1");
        float turn = ring.transform.localRotation.eulerAngles.z;
        Run("frames 10");
        // CFX2_AutoRotate turns by speed.z degrees per second, so 10 frames at 0.02 s add 0.2 *
        // speed.z.
        Assert.Equal(turn + 10 * 0.02f * ring.speed.z, ring.transform.localRotation.eulerAngles.z, 1);

        var waves = skill.efectKillAll.GetComponentsInChildren<ParticleSystem>();
        Run("call UI_Manager Button_Skin_KillAll", "frames 1");
        // The kill-all waves have emission off in the first frame and on, with particles alive, in
        // the next.
        Assert.All(waves, w => Assert.False(w.enableEmission));
        Run("frames 1");
        Assert.All(waves, w => Assert.True(w.enableEmission && w.IsAlive()));

        // A shell placed on the player at health 10 brings up the die effect at a nonzero z
        // rotation, and it is off 150 frames later.
        Named("EnemyTankSimple").GetComponent<PoolManager>().GetObjPool_Laze(player.transform.position, 0);
        player.healthPlayer = 10;
        Run("frames 2");
        Assert.True(player.die_Efect.activeSelf);
        Assert.NotEqual(0, player.die_Efect.transform.eulerAngles.z);
        Run("frames 150");
        Assert.False(player.die_Efect.activeSelf);

        var help = Find<CFX_InspectorHelp>();
        // CFX_InspectorHelp starts Locked, and the Unlock command clears it.
        Assert.True(help.Locked);
        Run("call CFX_InspectorHelp Unlock");
        Assert.False(help.Locked);
        NoErrors();
    }
}
