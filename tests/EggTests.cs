/*
 * Tests the egg-hatching panel: its countdown display, taking time off an egg by watching an ad,
 * hatching an egg into an unlocked fish, and reading saved eggs back after a reload. Each test
 * works on HatchingUI.instance and FishTank.instance and checks the results through labels, active
 * objects and the "TankEggs" PlayerPrefs string.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EggTests : SceneTests
{
    HatchingUI hatching => HatchingUI.instance;

    /// <summary>
    /// A negative number of minutes gives an egg that is already due, and a positive one gives an
    /// egg that is still counting down.
    /// </summary>
    static Egg EggDueIn(double minutes) => new Egg { eggRarity = Egg.Rarity.Common, unlockTime = DateTime.Now.AddMinutes(minutes) };

    [Fact]
    public void HatchingPanelCountsDownThenOffersTheHatch()
    {
        Get<MainMenu>().OpenFishTank();
        FishTankUI.instance.OpenHatchUI();
        Frames(5);
        // The first egg is about an hour out, so the timer shows hours, minutes and seconds, and
        // the seconds may already have dropped into the fifties.
        Assert.Matches(@"^00 : 59 : 5\d$", TextOf("Timer"));
        Assert.Equal("WATCH AD", TextOf("Btn Watch Ad/Label"));
        Assert.Equal("Common Egg", TextOf("Egg Name"));
        Assert.Equal(0.05f, Find("Progress").GetComponent<Slider>().value, 3);

        // Init returns true for any egg. A due egg shows Hatch and hides Watch Ad, and the hidden
        // button's label reads HATCH!.
        Assert.True(hatching.Init(EggDueIn(-1)));
        Frames(1);
        Assert.True(Find("Btn Hatch").activeSelf);
        Assert.False(Find("Btn Watch Ad").activeSelf);
        Assert.Equal("00 : 00 : 00", TextOf("Timer"));
        Assert.Equal("HATCH!", TextOf("Btn Watch Ad/Label"));

        // With no egg, Init returns false and also disables the panel component.
        Assert.False(hatching.Init(null));
        Assert.False(hatching.enabled);
    }

    [Fact]
    public void WatchingAnAdTakesMinutesOffTheEgg()
    {
        Egg egg = FishTank.instance.GetEgg(0);
        DateTime unlock = egg.unlockTime;
        hatching.SkipButtonAction();

        // One skip takes exactly 30 minutes off the unlock time and saves the new time as ticks in
        // "TankEggs".
        Assert.Equal(unlock.AddMinutes(-30), egg.unlockTime);
        Assert.Contains(egg.unlockTime.Ticks.ToString(), PlayerPrefs.GetString("TankEggs"));
    }

    [Fact]
    public void HatchingUnlocksALockedFishOfTheEggsRarity()
    {
        Egg egg = FishTank.instance.GetEgg(0);
        egg.unlockTime = DateTime.Now;
        hatching.Init(egg);
        string log = Log(hatching.HatchButtonAction);

        Assert.True(CharacterSelect.IsUnlocked("Clownfish"));
        Assert.Equal(0, FishTank.instance.GetEggCount());
        Assert.True(Active("UnlockFish"));
        Assert.Equal("Clownfish", TextOf("UnlockFish/Name"));
        Assert.True(FTUEManager.instance.HasScreenAlreadyBeenShown(FtueScreenIDs.FTUE_HatchEgg_TapHatchButton.ToString()));
        Assert.Contains("Achievement posted: HatchEgg", log);
        Assert.False(hatching.enabled);

        hatching.Init(EggDueIn(-1));
        hatching.HatchButtonAction();
        // The second hatch uses an egg that was never added to the tank; Init with it is enough to
        // unlock another fish.
        Assert.Equal(2, CharacterSelect.UnlockedCharacterCount);
    }

    [Fact]
    public void AnyDueEggIsReadyToHatch()
    {
        // The tank's starting eggs are not yet due.
        Assert.False(hatching.IsEggReadyToHatch());
        // Entries are separated by ';', and each one is a rarity number, a comma and the unlock
        // ticks. The second entry is five minutes past due, so one due egg among several is
        // enough; its 2 is read back as Epic.
        PlayerPrefs.SetString("TankEggs", "0," + DateTime.Now.AddMinutes(5).Ticks + ";2," + DateTime.Now.AddMinutes(-5).Ticks);
        PlayerPrefs.SetInt("TankLevel", 2);
        Reload();
        Assert.True(hatching.IsEggReadyToHatch());
        Assert.Equal(Egg.Rarity.Epic, FishTank.instance.GetEgg(1).eggRarity);
        Assert.Equal(2, FishTank.instance.GetTankLevel());
    }
}
