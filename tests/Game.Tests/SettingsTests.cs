/*
 * Covers the settings controls without a server: each test adds a control, clicks it, checks the
 * GameData flag and the control's own state, then calls Restart and checks that the flag was kept.
 * The toggles cover menu music, sound effects, shock, auto attack and control mode. The race-mode
 * buttons are checked for switching between the PLAY and BUTTON_PLAY boards and for their tip. The
 * sensitivity dial is checked for its label, fill and pointer.
 */
using UnityEngine;
using Xunit;

public class SettingsTests : GameTest
{
    [Fact]
    public void MusicToggleSwitchesTheMenuMusicAndIsKept()
    {
        var sound = Add<SoundManager>();
        var button = Add<MusicToggleButton>();
        // A frame is needed so the new components run their start-up and the music starts before
        // the first checks.
        Host.Frame();
        Assert.True(sound.menuMusic.isPlaying);
        Assert.True(button.toggle.value);

        Click(button);
        Host.Frame();
        Assert.True(GameData.isMusicPaused);
        Assert.False(sound.menuMusic.isPlaying);
        Assert.False(button.toggle.value);

        // After the restart the old SoundManager is gone, so a new one is added to show that the
        // paused flag alone keeps the menu music off.
        Restart();
        Assert.True(GameData.isMusicPaused);
        sound = Add<SoundManager>();
        Host.Frame();
        Assert.False(sound.menuMusic.isPlaying);
    }

    [Fact]
    public void EffectToggleMutesTheEffectSourcesAndIsKept()
    {
        var sound = Add<SoundManager>();
        var source = new GameObject("effect source");
        source.AddComponent<AudioSource>();
        source.AddComponent<IsEnableAudio>();
        var button = Add<EffectToggleButton>();

        Click(button);
        Host.Frame();
        Assert.True(GameData.isEffectPaused);
        Assert.True(source.audio.mute);
        Assert.False(button.toggle.value);
        // With effects paused, playing a sound must leave no last-played clip, not only mute the
        // sources that exist.
        sound.PlayBuySuccess();
        Assert.Null(sound.effect.lastPlayed);

        Restart();
        Assert.True(GameData.isEffectPaused);
        // After the restart the kept flag starts as paused, so one click turns effects back on.
        Click(Add<EffectToggleButton>());
        Assert.False(GameData.isEffectPaused);
    }

    [Fact]
    public void ShockToggleIsKept()
    {
        var button = Add<ShockToggleButton>();
        Assert.True(GameData.isShockOpened);
        Click(button);
        Host.Frame();
        Assert.False(button.toggle.value);
        Restart();
        Assert.False(GameData.isShockOpened);
    }

    [Fact]
    public void AutoAttackAndControlModeTogglesAreKeptButIgnoredInTheGuide()
    {
        var attack = Add<AutoAttackToggleButton>();
        var mode = Add<ModeToggleButton>();
        bool attackBefore = GameData.isAutoAttack, modeBefore = GameData.isButtonMode;

        // While the guide scene flag is set, both clicks must leave the settings as they were.
        GameData.isInGuideScene = true;
        Click(attack);
        Click(mode);
        Assert.Equal(attackBefore, GameData.isAutoAttack);
        Assert.Equal(modeBefore, GameData.isButtonMode);

        GameData.isInGuideScene = false;
        Click(attack);
        Click(mode);
        Host.Frame();
        Assert.Equal(!attackBefore, attack.toggle.value);
        Assert.Equal(!modeBefore, mode.toggle.value);

        Restart();
        Assert.Equal(!attackBefore, GameData.isAutoAttack);
        Assert.Equal(!modeBefore, GameData.isButtonMode);
    }

    [Fact]
    public void RaceModeButtonsSwitchTheBoardAndHideTheTipAfterTwoClicks()
    {
        var root = Add<MenuRootController>();
        // The menus array is sized to every MenuType so ShowMenu can index any of them, but only
        // the two boards this test uses get objects.
        root.menus = new GameObject[System.Enum.GetValues(typeof(MenuType)).Length];
        root.menus[(int)MenuType.PLAY] = new GameObject("play board");
        root.menus[(int)MenuType.BUTTON_PLAY] = new GameObject("button board");
        root.ShowMenu(MenuType.PLAY);
        var gravity = Add<GravityModeButton>();
        var buttons = Add<ButtonModeButton>();
        Host.Frame();

        // isTurnLeft is set first to show that switching to button mode clears it.
        GameData.isTurnLeft = true;
        gravity.OnClick();
        Assert.Equal(MenuType.BUTTON_PLAY, root.currentType());
        Assert.False(root.menus[(int)MenuType.PLAY].activeSelf);
        Assert.True(GameData.isButtonMode);
        Assert.False(GameData.isTurnLeft);
        // After one click the tip is still showing; the second click, on the other button, hides
        // it.
        Assert.True(gravity.tips.activeSelf);

        buttons.OnClick();
        Assert.Equal(MenuType.PLAY, root.currentType());
        Assert.False(GameData.isButtonMode);
        Assert.False(buttons.tips.activeSelf);

        Restart();
        // The click count is kept across the restart, and at 2 a newly added gravity button starts
        // with its tip hidden.
        Assert.Equal(2, GameData.clickModeButtonTimes);
        var again = Add<GravityModeButton>();
        Host.Frame();
        Assert.False(again.tips.activeSelf);
    }

    [Fact]
    public void SensitivityDialShowsTheValueAndSavesItOnRelease()
    {
        var dial = Add<SensitivityTurnButton>();
        Host.Frame();
        Assert.Equal("50%", dial.label.text);

        GameData.sensitivityValue = 0.25f;
        Host.Frame();
        Assert.Equal("25%", dial.label.text);
        Assert.Equal(0.25f, dial.spt.fillAmount);
        // 0.25 is shown as "25%" with a fill of 0.25, and the pointer sits at 270 degrees about z,
        // checked to one decimal place.
        Assert.Equal(270f, dial.lightGO.transform.rotation.eulerAngles.z, 1);

        // Releasing the mouse button is what saves the value; the restart then shows 0.25 was
        // kept.
        Input.ReleaseMouse(0);
        Host.Frame();
        Restart();
        Assert.Equal(0.25f, GameData.sensitivityValue);
    }
}
