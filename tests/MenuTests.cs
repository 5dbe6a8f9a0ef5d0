/*
 * Exercises the main menu, settings toggles, level select and screen effects by issuing click and
 * wait commands. It then inspects the resulting scene, sound sources, quality level and materials.
 * Each test returns early without asserting unless InFreshStart reports true. The URL buttons are
 * checked through the logged Output text.
 */
using MadLevelManager;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MainMenuButtonsDoTheirWorkAndPlayTheButtonSound()
    {
        if (!InFreshStart()) return;
        AudioSource effects = Managers.Instance.GetSoundManager.sfxSource;
        Run("click mm_Settings");
        Assert.NotNull(Find("SettingsPanel"));
        // The settings click itself must start the shared effects source on the clip named Button.
        Assert.True(effects.isPlaying);
        Assert.Equal("Button", effects.clip.name);
        Run("click mm_RateUs", "click mm_MoreGames");
        Assert.Contains("OpenURL market://details?id=" + Application.identifier, Output);
        Assert.Contains("OpenURL market://search?q=example+studio+games", Output);
        // Quality indices run 2, 1 and 0 for high, medium and low.
        Run("click mm_HighGraphics");
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Run("click mm_MediumGraphics");
        Assert.Equal(1, QualitySettings.GetQualityLevel());
        Run("click mm_LowGraphics");
        Assert.Equal(0, QualitySettings.GetQualityLevel());
        Run("click mm_Play");
        Assert.Equal("LevelSelect", Scene);
    }

    [Fact]
    public void MusicAndSfxTogglesMuteAndUnmuteTheirSources()
    {
        if (!InFreshStart()) return;
        SoundManager sound = Managers.Instance.GetSoundManager;
        Run("click mm_Settings", "click Music");
        Assert.True(sound.musicSource.mute);
        Assert.False(sound.sfxSource.mute);
        // A second Music click unmutes music, while the single SFX click mutes only the effects
        // source, so each toggle flips just its own source.
        Run("click SFX", "click Music");
        Assert.False(sound.musicSource.mute);
        Assert.True(sound.sfxSource.mute);
    }

    [Fact]
    public void LockedLevelsCannotBePressedAndBackReturnsToOneMainMenu()
    {
        if (!InFreshStart()) return;
        Managers managers = Managers.Instance;
        Run("click mm_Play", "click Level2");
        // Clicking the locked Level2 button must leave the scene on LevelSelect.
        Assert.False(Find("Level2").GetComponent<Button>().interactable);
        Assert.Equal("LevelSelect", Scene);
        Run("click Back");
        Assert.Equal("MainMenu", Scene);
        // Returning to MainMenu must not spawn a second Managers object, and the same instance
        // survives the round trip.
        Assert.Equal(1, Count("Managers"));
        Assert.Same(managers, Managers.Instance);
        Run("click mm_Play", "click Level1");
        Assert.Equal("GamePlay", Scene);
        Assert.Equal("Level1", MadLevel.currentLevelName);
        Assert.Equal("0", MadLevel.arguments);
    }

    [Fact]
    public void TwirlAndVortexPassEachFrameThroughTheirDistortion()
    {
        if (!InFreshStart()) return;
        TwirlEffect twirl = Object.FindObjectOfType<TwirlEffect>();
        VortexEffect vortex = Object.FindObjectOfType<VortexEffect>();
        twirl.angle = 30;
        // The short wait lets a frame pass through the effects so their materials pick up the
        // current properties.
        Run("wait 0.02");
        Assert.Equal(30, twirl.material.GetFloat("_Angle"));
        Assert.Equal(twirl.center, twirl.material.GetVector("_Center"));
        Assert.Equal(vortex.radius, vortex.material.GetVector("_Radius"));
        // Separate materials keep the twirl's settings from leaking into the vortex.
        Assert.NotSame(twirl.material, vortex.material);
    }
}
