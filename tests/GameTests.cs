/*
 * Drives the in-round HUD through the test scene and checks what it shows: the experience fill,
 * the per-level fish icons, pausing, the frenzy strips, the queued buff popups, the health bar,
 * alpha culling, taps, and the state log. Most tests first call StartRound so the game is in play.
 * Some then step frames with Frames so per-frame updates run before an assertion reads a value.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : SceneTests
{
    [Fact]
    public void ExperienceFillsTheBarByLevelAndAResetEmptiesIt()
    {
        StartRound();
        Image bar = Find("XP Fill").GetComponent<Image>();
        // The test expects 175 experience to fill the bar to exactly 0.5 after two frames.
        Player.onEXPAdded(175);
        Frames(2);
        Assert.Equal(0.5f, bar.fillAmount, 3);

        // A reset must empty the fill and the fish-eaten counter at once, without waiting for
        // frames.
        GameController.ResetGame();
        Assert.Equal(0f, bar.fillAmount);
        Assert.Equal("0", TextOf("Fish Eaten"));
    }

    [Fact]
    public void FishIconsShowOnlyTheCurrentLevel()
    {
        HUD hud = Get<HUD>();
        Transform icons = Find("Fish Icons").transform;
        // After the Guppy call there should be exactly four icons, so the second call must replace
        // the Swordfish set rather than add to it.
        hud.UpdateFishIcons(CharacterArtLoader.GetArtObj("Swordfish").artObj);
        hud.UpdateFishIcons(CharacterArtLoader.GetArtObj("Guppy").artObj);
        Assert.Equal(4, icons.childCount);
        Assert.Equal("Art Level - 3", icons.GetChild(3).name);

        // The first call turns icon 1 on. The second call, which passes 1 first, must turn that
        // same icon off, so only the current level stays visible.
        hud.UpdateFishIcon(0, 1);
        Assert.True(icons.GetChild(1).gameObject.activeSelf);
        hud.UpdateFishIcon(1, 9);
        Assert.False(icons.GetChild(1).gameObject.activeSelf);
    }

    [Fact]
    public void PauseSwitchesToThePauseScreen()
    {
        StartRound();
        Assert.False(Find("Btn Pause").activeSelf);
        Get<HUD>().Pause();
        Assert.Equal(GameStates.Pause, GameController.currentState);
        Assert.True(Active("Pause"));
        Assert.False(Active("Game"));

        // The pause button is only expected back after this tutorial screen is marked as shown and
        // the pause panel is closed.
        FTUEManager.instance.SetScreenAsShown(FtueScreenIDs.FTUE_HatchEgg_TapHatchButton.ToString(), true);
        PanelManager.Instance.NavigateBack();
        Assert.True(Active("Btn Pause"));
    }

    [Fact]
    public void FrenzyShowsTheVignetteAndLightsTheFirstStrips()
    {
        Get<HUD>().ToggleFrenzy(true);
        FrenzyUI frenzy = Get<FrenzyUI>();
        // Init builds three strips. Setting two enabled should light indexes 0 and 1 and leave
        // index 2 dark.
        frenzy.Init(3);
        frenzy.SetEnabledStrips(2);

        Transform strips = Find("Strips").transform;
        Assert.True(Find("Vignette").activeSelf);
        Assert.Equal(3, strips.childCount);
        Assert.True(strips.GetChild(1).Find("On").GetComponent<Image>().enabled);
        Assert.False(strips.GetChild(2).Find("On").GetComponent<Image>().enabled);
    }

    [Fact]
    public void BuffButtonsQueueTheirPopups()
    {
        HUD hud = Get<HUD>();
        // ClosePopup needs exactly one active popup, so the two clicks must queue their popups
        // rather than stack them. The senior text shows first.
        hud.SeniorBuffBtnClick();
        hud.JuniorBuffBtnClick();
        Assert.Equal("Big fish grow faster for a while.", TextOf("SingleOption/Body"));
        ClosePopup();
        Assert.Equal("Eat small fish to keep it going.", TextOf("SingleOption/Body"));
        ClosePopup();
        Assert.Equal("Junior Buff", TextOf("SingleOption/Title"));
    }

    [Fact]
    public void HealthBarFollowsTheHealth()
    {
        StartRound();
        // At level 2 the bar's expected width is 1.4 + 0.8 × 2/3, about 1.933. At full health the
        // fill is expected to sit at angle 0 and be fully green.
        Player.instance.level = 2;
        HealthBar bar = Get<HealthBar>();
        Player.OnHealthChanged(0f, 40f);
        Frames(20);

        Transform fill = Find("Health Bar/Fill").transform;
        Assert.Equal("Add", fill.GetComponent<Animator>().state);
        Assert.Equal(1.4f + 0.8f * 2 / 3, Find("Health Bar/Bar").transform.localScale.x, 3);
        Assert.True(Find("Evolve PFX").GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal(0f, fill.localEulerAngles.z, 1);
        Assert.Equal(1f, fill.GetComponent<Image>().color.g, 2);

        // A new game with less health than the last one starts its bar over.
        GameController.ResetGame();
        Player.instance.level = 0;
        Player.OnHealthChanged(0f, 20f);
        Frames(20);
        Assert.Equal(1.4f, Find("Health Bar/Bar").transform.localScale.x, 3);
        // Dropping from 20 to 10 health is expected to turn the fill to -62 degrees.
        Player.OnHealthChanged(20f, 10f);
        Frames(20);
        Assert.Equal(-62f, fill.localEulerAngles.z, 1);

        Image background = Find("Health Bar/Background").GetComponent<Image>();
        bar.SetBgColor(BuffMode.SeniorBuff);
        Assert.Equal(bar.seniorBuffColor, background.color);
        bar.SetDefaultBgColor();
        Assert.Equal(bar.normalColor, background.color);
    }

    [Fact]
    public void ImageWithNoAlphaIsSwitchedOff()
    {
        Image image = Find("Culled Image").GetComponent<Image>();
        // One frame with zero alpha should disable the image, and one frame with alpha back at 1
        // should enable it again.
        image.color = new Color(1f, 1f, 1f, 0f);
        Frames(1);
        Assert.False(image.enabled);
        image.color = new Color(1f, 1f, 1f, 1f);
        Frames(1);
        Assert.True(image.enabled);
    }

    [Fact]
    public void TapOutsideTheUIPlays()
    {
        // A tap at height 400 keeps the menu nav up. A tap at height 1000 is expected to start
        // play and hide it.
        Engine.Tap(540f, 400f);
        Assert.True(Active("MainNav"));
        Engine.Tap(540f, 1000f);
        Assert.False(Active("MainNav"));
    }

    [Fact]
    public void LogGameStatePrintsTheState()
    {
        StartRound();
        // Log captures the console output while LogGameState runs, so the assertions read its
        // printed lines.
        string log = Log(Get<DebugLogGameState>().LogGameState);
        Assert.Contains("Current state: Game", log);
        Assert.Contains("Player state: Menu", log);
        Assert.Contains("EOR UI: True", log);
        Assert.Contains("Game UI: True", log);
    }
}
