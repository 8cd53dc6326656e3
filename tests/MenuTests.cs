/*
 * Checks the main menu scene: which fish it shows, how Play hands over to the intro and then to
 * the game, the menu buttons and panel navigation, the update popups, and the cross-promo panel.
 * The selected fish comes from the "selectedCharacter" preference. An unknown name falls back to
 * Guppy. Tests that need the preference read at scene build call Reload after setting it.
 */
using UnityEngine;
using Xunit;

public class MenuTests : SceneTests
{
    [Theory]
    [InlineData("Clownfish", "Clownfish 1(Clone)")]
    [InlineData("Nobody", "Guppy 1(Clone)")]
    public void MainMenuShowsTheSelectedFishElseTheFirst(string selected, string shown)
    {
        // Reload rebuilds the scene so the menu reads the new preference when it starts.
        PlayerPrefs.SetString("selectedCharacter", selected);
        Reload();

        Transform fish = Find("MainMenu/Fish Holder").transform.GetChild(0);
        Assert.Equal(shown, fish.name);
        // The menu fish is expected at scale 100 and on layer 5, Unity's default UI layer.
        Assert.Equal(100f, fish.localScale.x);
        Assert.Equal(5, fish.gameObject.layer);
        Assert.True(Active("Tank"));
    }

    [Theory]
    [InlineData("Clownfish", "Clownfish 1(Clone)")]
    [InlineData("Nobody", "Guppy 1(Clone)")]
    public void PlayStartsTheIntro(string selected, string shown)
    {
        PlayerPrefs.SetString("selectedCharacter", selected);
        // No reload is done here, so StartGame itself must read the preference when it spawns the
        // player art.
        Get<MainMenu>().StartGame();

        Assert.Equal(shown, Find("Player Art Locator").transform.GetChild(0).name);
        Assert.Equal("ANM_IntroSequence", Get<IntroSequence>().GetComponent<Animator>().state);
        Assert.False(Active("Tank"));
        Assert.False(Active("MainNav"));
        Assert.False(Active("MainMenu"));
        // Play is disabled once the intro starts. OnMenuEnabled is what turns it back on.
        Assert.False(Interactable("MainMenu/Btn Play"));
    }

    [Fact]
    public void PlayIsBlockedByTheBackKeyAndTheAdCrab()
    {
        MainMenu menu = Get<MainMenu>();
        // Each StartGame call follows a different blocking condition: the Escape key, a tap at
        // (900, 1700), and a tap at (100, 100) with the Ad Crab instruction shown. A null Animator
        // state afterwards means none of them started the intro.
        Engine.Press(KeyCode.Escape);
        menu.StartGame();
        Frames(1);
        Engine.Tap(900f, 1700f);
        menu.StartGame();
        Find("Ad Crab/Instruction").SetActive(true);
        Engine.Tap(100f, 100f);
        menu.StartGame();

        Assert.Null(Get<IntroSequence>().GetComponent<Animator>().state);
        Assert.True(Active("MainNav"));
        Assert.True(Active("Tank"));
    }

    [Fact]
    public void IntroEntersTheGame()
    {
        PlayerPrefs.SetString("selectedCharacter", "Clownfish");
        IntroSequence intro = Get<IntroSequence>();
        // Init spawns the fish art under the locator but leaves the player object inactive until
        // EnterGame.
        intro.Init();
        Assert.Equal("Clownfish 1(Clone)", Find("Player Art Locator").transform.GetChild(0).name);
        Assert.False(Active("Player"));

        // EnterGame is expected to print a voice sound named after the selected fish.
        string log = Log(intro.EnterGame);
        intro.PlayWhiteFlash("Flash");

        Assert.True(Active("Game/Player"));
        Assert.Equal(GameStates.Game, GameController.currentState);
        Assert.Contains("Sound: VO_Clownfish", log);
        Assert.Equal("Flash", Get<WhiteFlash>().GetComponent<Animator>().state);
        // The intro art is expected to be gone from the locator one frame after entering the game.
        Frames(1);
        Assert.Equal(0, Find("Player Art Locator").transform.childCount);
    }

    [Fact]
    public void MenuButtonsSwitchScreens()
    {
        MainMenu menu = Get<MainMenu>();
        menu.OpenCharSelect();
        // This is called twice, yet the list must hold exactly one item per loaded fish, so a
        // repeat call must not add a second set.
        menu.OpenCharSelect();
        Transform list = Find("CharacterSelect/List").transform;
        Assert.True(list.gameObject.activeInHierarchy);
        Assert.False(Active("MainMenu"));
        Assert.Equal(CharacterArtLoader.Count, list.childCount);
        Assert.Equal("Swordfish 1(Clone)", list.Find("Swordfish").GetComponent<FishScrollItem>().fishParent.GetChild(0).name);

        PanelManager.Instance.ReturnToScreen(PanelID.MainMenu);
        menu.OpenSettings();
        Assert.True(Active("Settings"));
        // Going back from Settings and then opening the fish tank should leave only FishTank
        // active.
        PanelManager.Instance.NavigateBack();
        menu.OpenFishTank();
        Assert.True(Active("FishTank"));
        Assert.False(Active("Settings"));
    }

    [Fact]
    public void MenuEnabledQueuesTheUpdatePopupsOnceAfterTheEggTutorial()
    {
        MainMenu menu = Get<MainMenu>();
        menu.StartGame();
        // Before the egg tutorial has been seen, enabling the menu re-enables Play but queues no
        // update popup.
        menu.OnMenuEnabled();
        Assert.True(Interactable("MainMenu/Btn Play"));
        Assert.False(Active("SpookyUpdate1"));

        // Once the egg tutorial is marked shown, the two update popups come one at a time, along
        // with both buff buttons.
        FTUEManager.instance.SetScreenAsShown(FtueScreenIDs.FTUE_HatchEgg_EggReady.ToString(), true);
        menu.OnMenuEnabled();
        Assert.True(Active("SpookyUpdate1"));
        Assert.False(Active("SpookyUpdate2"));
        Assert.True(Find("Btn Senior Buff").activeSelf && Find("Btn Junior Buff").activeSelf);
        ClosePopup();
        Assert.True(Active("SpookyUpdate2"));
        ClosePopup();

        // After both popups are closed, a further menu enable must not show them again.
        menu.OnMenuEnabled();
        Assert.False(Active("SpookyUpdate1"));
    }

    [Fact]
    public void CrossPromoAlternatesThePromos()
    {
        MainMenu menu = Get<MainMenu>();
        // Opening the promo alternates between two titles and backdrops. The first open shows
        // "Monkey Run" with Snow, the next "Ice Slide" with Monkey.
        menu.OpenCrossPromo();
        Assert.Equal("Monkey Run", TextOf("CrossPromo/Title"));
        Assert.True(Active("CrossPromo"));
        Assert.True(Active("Snow"));
        Assert.False(Active("Monkey"));
        ClosePopup();

        menu.OpenCrossPromo();
        Assert.Equal("Ice Slide", TextOf("CrossPromo/Title"));
        Assert.True(Active("Monkey"));
        Assert.False(Active("Snow"));
    }
}
