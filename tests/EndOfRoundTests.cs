/*
 * Tests the end-of-round screen. Each test sets the round's score, experience and level, then
 * calls EOR_UI methods and checks labels, currencies, the fish art and the particles. Further
 * tests cover restarting, returning to each menu screen, interstitial ads and the tutorial button
 * locks.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Currency = Inventory.CurrencyTypes;

public class EndOfRoundTests : SceneTests
{
    EOR_UI eor => EOR_UI.instance;

    // The round's values as the gameplay leaves them, then the end-of-round screen.
    void EndRound(int score, int experience = 0, int level = 2)
    {
        StartRound();
        Inventory.Currencies.Set(Currency.CurrentScore, score);
        Player.instance.experience = experience;
        Player.instance.level = level;
        PanelManager.Instance.SwitchToScreen(PanelID.Game, PanelID.EOR);
    }

    /// <summary>
    /// True when the art object for the given evolution level of the first fish under "Fish
    /// Container" is active.
    /// </summary>
    bool ArtShown(int level) => Find("Fish Container").transform.GetChild(0).GetComponent<CharacterArt>().characterArtLevels[level].artGO.activeSelf;

    [Fact]
    public void InitAppliesTheScoreWithTheEvoBonus()
    {
        EndRound(200, experience: 3200);
        eor.Init();

        // A score of 200 at 3200 experience shows as 300. That same 300 is stored as both HiScore
        // and EggEXP, while the Hi Score and Egg XP labels still show the values from before.
        Assert.Equal("300", TextOf("Score Banner/Score"));
        Assert.Equal("0", TextOf("EOR_UI/Hi Score"));
        Assert.Equal("0/1000", TextOf("EOR_UI/Egg XP"));
        Assert.Equal(300, Inventory.Currencies.Get(Currency.HiScore));
        Assert.Equal(300, Inventory.Currencies.Get(Currency.EggEXP));
        Assert.True(ArtShown(2));
        Assert.False(ArtShown(0));
        // The tank button holds a spawned clone of the fish prefab.
        Assert.Equal("Guppy 1(Clone)", Find("Btn Fish Tank/Character").transform.GetChild(0).name);
        Assert.Equal(1, PlayerPrefs.GetInt("Playthroughs"));
        Assert.True(Active("FTUE_HatchEgg_EggReady"));
    }

    [Fact]
    public void TutorialLaunchKeepsTheHiScoreAndEggXPIsCapped()
    {
        Inventory.Currencies.Set(Currency.EggEXP, 900);
        EndRound(200, experience: 100);
        eor.Init(true);

        Assert.Equal(0, Inventory.Currencies.Get(Currency.HiScore));
        // 900 stored plus 200 scored is capped at 1000. Init(true) keeps HiScore at 0, and the
        // label shows the 900 held before the round.
        Assert.Equal(1000, Inventory.Currencies.Get(Currency.EggEXP));
        Assert.Equal("900/1000", TextOf("EOR_UI/Egg XP"));
        Assert.False(Active("FTUE_HatchEgg_EggReady"));
    }

    [Fact]
    public void ScoreTickFillsTheEggAndShrinksTheFish()
    {
        EndRound(200);
        eor.Init();
        eor.StartScoreTick();
        Frames(5);
        // Midway through the tick the banner has counted part of the way down, and 30 frames in
        // total bring it to 0.
        Assert.InRange(int.Parse(TextOf("Score Banner/Score")), 1, 199);
        Frames(25);
        Assert.Equal("0", TextOf("Score Banner/Score"));

        Assert.Equal("200/1000", TextOf("EOR_UI/Egg XP"));
        Assert.Equal(0.2f, Find("Egg Progress").GetComponent<Slider>().value, 3);
        // Once the tick ends, the art drops from level 2 to level 0 and only the final evolution
        // particles play.
        Assert.True(ArtShown(0));
        Assert.False(ArtShown(2));
        Assert.False(Find("Evo PFX").GetComponent<ParticleSystem>().isPlaying);
        Assert.True(Find("Final Evo PFX").GetComponent<ParticleSystem>().isPlaying);
        // The hatch notification stays off because 200 of 1000 XP is not enough for an egg.
        Assert.False(Find("EOR_UI/Btn Hatch/Notification").activeSelf);
    }

    [Fact]
    public void ZeroScoreAnimatesNothing()
    {
        EndRound(0);
        eor.Init();
        string log = Log(() => { eor.StartScoreTick(); Frames(30); });

        // With nothing to count, no tick sound is logged and the art stays at level 2.
        Assert.DoesNotContain("UI_ScoreTick", log);
        Assert.True(ArtShown(2));
    }

    [Fact]
    public void RestartGoesBackToTheGameAndNeedsAPanelAbove()
    {
        EndRound(10);
        eor.RestartGame();
        Assert.True(Active("Game"));
        Assert.False(Active("EOR"));
        // Play on the game screen stays locked until the EOR panel is enabled again.
        Assert.False(Interactable("Content/Btn Play"));
        PanelManager.Instance.EnableScreen(PanelID.EOR);
        Assert.True(Interactable("Content/Btn Play"));

        // Moved directly under the Canvas, without its panel parent, RestartGame throws
        // UnityException.
        eor.transform.SetParent(Find("Canvas").transform);
        Assert.Throws<UnityException>(() => eor.RestartGame());
    }

    [Theory]
    [InlineData("ReturnToMenu", "MainMenu", 0f)]
    [InlineData("ReturnToFishTank", "FishTank", -5f)]
    [InlineData("ReturnToHatch", "Egg", -5f)]
    [InlineData("ReturnToCharacterSelect", "CharacterSelect", -5f)]
    public void ReturnGoesToThatMenuScreen(string method, string screen, float cameraY)
    {
        EndRound(10);
        // Each return method is called by name through reflection. The camera ends at y 0 for the
        // main menu and at -5 for the other screens, and all of them leave the game in the Menu
        // state with scrolling on.
        typeof(EOR_UI).GetMethod(method).Invoke(eor, null);

        Assert.False(Active("EOR"));
        Assert.True(Active("Tank"));
        Assert.Equal(cameraY, Find("Camera").transform.localPosition.y);
        Assert.True(Active("MainNav"));
        Assert.True(Active(screen));
        Assert.True(ScreenScroller.Instance.scrollEnabled);
        Assert.Equal(GameStates.Menu, GameController.currentState);
    }

    [Fact]
    public void InterstitialShowsForAHighScoreOrByTheGameCounter()
    {
        // A score of 50 shows the ad at once, and so does each of five calls with 10.
        Assert.Contains("Interstitial ad shown", Log(() => eor.IsShowInsert(50)));
        for (int i = 0; i < 5; i++) Assert.Contains("Interstitial ad shown", Log(() => eor.IsShowInsert(10)));
    }

    [Fact]
    public void TutorialSwitchesTheBackAndHatchButtons()
    {
        eor.SetButtonsEnabledForFTUE(false);
        Assert.False(Interactable("EOR_UI/Btn Back") || Interactable("EOR_UI/Btn Hatch"));
        eor.SetButtonsEnabledForFTUE(true);
        Assert.True(Interactable("EOR_UI/Btn Back") && Interactable("EOR_UI/Btn Hatch"));
    }
}
