/*
 * Tests the fish tank screen: its level display and upgrade purchase, the chest count, previewing,
 * buying and equipping skins, moving to the egg and menu screens, and buying fish food. Results
 * are read from labels, active objects, Animator states and the currency balances, with Coins as
 * the coin total.
 */
using UnityEngine;
using Xunit;
using Currency = Inventory.CurrencyTypes;

public class FishTankTests : SceneTests
{
    FishTankUI tankUI => FishTankUI.instance;

    [Fact]
    public void TankScreenShowsTheTankLevel()
    {
        // A stored tank level of 0 displays as "LEVEL 1", so the label is the stored level plus
        // one.
        Assert.Equal("LEVEL 1", TextOf("Tank Level"));
        Assert.True(Find("Level Node 1").activeSelf);
        Assert.False(Find("Level Node 2").activeSelf);
        Assert.True(Find("Description 1").activeSelf && Find("Button Label 1").activeSelf);
        Assert.Equal("500", TextOf("FishTank/Cost"));
        Assert.Equal("1", TextOf("Coins Per Minute"));
        Assert.Equal("1/5", TextOf("Fish Count"));
        Assert.Equal("Coral Reef", TextOf("Coral Reef/Name"));

        tankUI.Init();
        // The upgrade button becomes interactable once EggEXP reaches 1000, but only after Init
        // runs again. The purchase itself is paid in coins.
        Assert.False(Interactable("Btn Upgrade"));
        Inventory.Currencies.Set(Currency.EggEXP, 1000);
        tankUI.Init();
        Assert.True(Interactable("Btn Upgrade"));
    }

    [Fact]
    public void TopTankLevelHidesTheUpgrade()
    {
        PlayerPrefs.SetInt("TankLevel", 4);
        Reload();
        Assert.False(Find("Btn Upgrade").activeSelf);
        Assert.Equal("LEVEL 5", TextOf("Tank Level"));
    }

    [Fact]
    public void UpgradePaysAndLevelsUpTheTank()
    {
        // Without enough coins, the purchase changes nothing and the level stays at 0.
        tankUI.PurchaseUpgrade();
        Assert.Equal(0, FishTank.instance.GetTankLevel());

        Inventory.Currencies.Set(Currency.Coins, 600);
        string log = Log(tankUI.PurchaseUpgrade);
        // 600 coins minus the 500 cost leaves 100, and the next level costs 1500.
        Assert.Equal(100, Coins);
        Assert.Equal("LEVEL 2", TextOf("Tank Level"));
        Assert.Equal("1500", TextOf("FishTank/Cost"));
        Assert.Contains("Achievement posted: UpgradeTank", log);
        Assert.True(Find("Level Up Overlay").activeSelf);
        // The level-up overlay hides the navigation and currency bars until it is dismissed.
        Assert.False(Active("MainNav") || Active("Currency"));

        tankUI.DisableLevelUpOverlay();
        Assert.False(Find("Level Up Overlay").activeSelf);
        Assert.True(Active("MainNav") && Active("Currency"));
    }

    [Fact]
    public void ChestCountIsClamped()
    {
        tankUI.UpdateChestUI(200, 150);
        // A count of 200 is clamped to the capacity, so it shows 150/150.
        Assert.Equal("150/150", TextOf("Chest Coins"));
    }

    [Fact]
    public void SkinsPreviewBuyAndEquip()
    {
        tankUI.PreviewSkin(1);
        // Skin index 1 is the object "Skin 2". Toggling it without enough coins charges nothing
        // and leaves the Purchase button showing.
        Assert.True(Find("Skin 2").activeSelf);
        Assert.Equal("Sunken Ship", TextOf("Skin Name"));
        Assert.Equal("600", TextOf("Skin Price"));
        Assert.Equal("On", Find("Preview Panel").GetComponent<Animator>().state);
        tankUI.ToggleSkin();
        Assert.Equal(250, Coins);
        Assert.True(Find("Sunken Ship/Purchase").activeSelf);

        Inventory.Currencies.Set(Currency.Coins, 1000);
        tankUI.ToggleSkin();
        // 1000 minus the 600 price leaves 400. Buying ends the preview, which is back to -1, and
        // equips the skin.
        Assert.Equal(400, Coins);
        Assert.Equal(-1, FishTankUI.skinBeingPreviewed);
        Assert.True(Find("Sunken Ship/Unequip").activeSelf);
        Assert.False(Find("Sunken Ship/Purchase").activeSelf);
        Assert.True(Find("Skin 2").activeSelf);

        // Toggling an owned, equipped skin unequips it and hides it at no cost.
        tankUI.ToggleSkin(1);
        Assert.True(Find("Sunken Ship/Equip").activeSelf);
        Assert.False(Find("Skin 2").activeSelf);
        Assert.Equal(400, Coins);
    }

    [Fact]
    public void CancelPreviewShowsTheEquippedSkin()
    {
        tankUI.PreviewSkin(2);
        tankUI.CancelPreview();
        // Cancelling hides the previewed "Skin 3" and plays "Off" on the preview panel.
        Assert.False(Find("Skin 3").activeSelf);
        Assert.Equal("Off", Find("Preview Panel").GetComponent<Animator>().state);
    }

    [Fact]
    public void TankScreenLeadsToTheMenuAndTheEggs()
    {
        Get<MainMenu>().OpenFishTank();
        tankUI.OpenHatchUI();
        Assert.True(Active("Egg"));
        Assert.False(Active("FishTank"));

        // TurnOffFishTank returns to the main menu.
        PanelManager.Instance.SwitchToScreen(PanelID.Egg, PanelID.FishTank);
        tankUI.TurnOffFishTank();
        Assert.True(Active("MainMenu"));
        Assert.False(Active("FishTank"));
    }

    [Fact]
    public void FishFoodIsBoughtUpToTheFreeRoom()
    {
        Assert.Equal("10", TextOf("Fish Food Pack/Amount"));
        Assert.Equal("50", TextOf("Fish Food Pack/Cost"));
        FishFoodPurchase food = Get<FishFoodPurchase>();

        Inventory.Currencies.Set(Currency.FishFood, 45);
        food.Purchase();
        // With 45 food and a cap of 50, only 5 of the pack of 10 are bought, at a prorated 25
        // coins: 250 becomes 225.
        Assert.Equal(50, Inventory.Currencies.Get(Currency.FishFood));
        Assert.Equal(225, Coins);
        Assert.Equal("Purchased 5 FISH FOOD", TextOf("SingleOption/Body"));
        ClosePopup();

        food.Purchase();
        // At full food, a second purchase shows the failure popup and charges nothing.
        Assert.Equal("Purchase Failed", TextOf("SingleOption/Title"));
        Assert.Equal(225, Coins);
    }

    [Fact]
    public void FishFoodNeedsTheCoins()
    {
        Inventory.Currencies.Set(Currency.Coins, 10);
        Get<FishFoodPurchase>().Purchase();
        // 10 coins are below the 50 cost, so the food stays at 20 and no popup opens.
        Assert.Equal(20, Inventory.Currencies.Get(Currency.FishFood));
        Assert.Equal(10, Coins);
        Assert.False(Active("SingleOption"));
    }
}
