/*
 * Checks the Home scene: the loading screen on the way to GamePlay, the exit panel, and the sound
 * setting that is saved in PlayerPrefs and read again by GamePlay.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The Home scene.
public class HomeTests : GameTest
{
    [Fact]
    public void PlayShowsTheLoadingScreenThenLoadsGamePlayAtNormalSpeed()
    {
        // timeScale is zeroed first, so the final check shows that loading restores normal speed.
        Time.timeScale = 0;
        Run("call UI_Home PlayGame", "frames 1");
        var loading = Find<LoadingScreen>();
        Assert.True(loading.backGround.activeSelf);
        // One frame after PlayGame, the loading screen shows 0 % with an empty bar. The next
        // frame, GamePlay is loaded.
        Assert.Equal("0 %", loading.numberLoad_text.text);
        Assert.Equal(0, loading.progressBar.GetComponent<Image>().fillAmount);
        Run("frames 1");
        Assert.Equal("GamePlay", Host.Scene);
        Assert.Equal(1, Time.timeScale);
        NoErrors();
    }

    [Fact]
    public void EscapeShowsTheExitPanelThatNoHidesAndYesQuits()
    {
        var home = Find<UI_Home>();
        Run("frames 1");
        Assert.False(home.Exit.activeSelf);
        Run("key Escape", "frames 1");
        Assert.True(home.Exit.activeSelf);
        Run("call UI_Home ExitNo");
        Assert.False(home.Exit.activeSelf);
        // ExitYes makes Execute return false and sets Host.QuitRequested.
        Assert.False(Commands.Execute("call UI_Home ExitYes"));
        Assert.True(Host.QuitRequested);
        NoErrors();
    }

    [Fact]
    public void SoundSettingFlipsIconsAndIsSavedForGamePlay()
    {
        Run("frames 1", "call UI_Home ControllerSound");
        var home = Find<UI_Home>();
        Assert.False(Sound_Manager.isPlaySound);
        // IsSound 1 means sound off and 0 means on, as the later checks after turning it back on
        // show.
        Assert.Equal(1, PlayerPrefs.GetInt("IsSound"));
        Assert.True(home.Im_Sound_Off.activeSelf);
        Assert.False(home.Im_Sound_On.activeSelf);

        Play();
        var ui = Find<UI_Manager>();
        Assert.False(Sound_Manager.isPlaySound);
        Assert.True(ui.Im_Sound_Off.activeSelf);
        // In GamePlay, the saved off setting also disables the player's move audio.
        Assert.False(Find<Player>().moveAudi.enabled);
        Run("call UI_Manager ControllerSound", "frames 1");
        Assert.True(Sound_Manager.isPlaySound);
        Assert.Equal(0, PlayerPrefs.GetInt("IsSound"));
        Assert.True(ui.Im_Sound_On.activeSelf);
        Assert.True(Find<Player>().moveAudi.enabled);
        NoErrors();
    }

    // Mend: Home starts from the saved IsSound, so with sound saved off the first press turns it on.
    [Fact]
    public void HomeStartsFromTheSavedSoundSetting()
    {
        // The setting is saved before Home's first frame, so Home must start from it.
        PlayerPrefs.SetInt("IsSound", 1);
        Run("frames 1");
        var home = Find<UI_Home>();
        Assert.False(Sound_Manager.isPlaySound);
        Assert.True(home.Im_Sound_Off.activeSelf);
        Assert.False(home.Im_Sound_On.activeSelf);
        Run("call UI_Home ControllerSound");
        Assert.True(Sound_Manager.isPlaySound);
        Assert.Equal(0, PlayerPrefs.GetInt("IsSound"));
        NoErrors();
    }
}
