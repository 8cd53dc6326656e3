/*
 * Tests the shop and currency widgets: product and egg purchases, the mega chest lock, the
 * counting currency labels and their fill bars, the max bar fade, info popups, and the tutorial
 * nav lock. Purchases go through the static IAPManager.store. One test swaps in a store that
 * always approves and puts a new AppStore back afterwards.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Currency = Inventory.CurrencyTypes;

public class ShopTests : SceneTests
{
    // A store that takes the payment; only these tests use it.
    class PaidStore : AppStore
    {
        /// <summary>
        /// Every purchase is answered true at once, so the success path runs inside the same call.
        /// </summary>
        public override void Purchase(string productId, Action<bool> onAnswer) => onAnswer(true);
    }

    [Fact]
    public void ProductButtonBuysThroughTheStore()
    {
        Assert.Equal("$0.99", TextOf("Coins Pack/Cost"));
        Assert.Equal("1000", TextOf("Coins Pack/Quantity"));
        IAPPurchaseButton button = Get<IAPPurchaseButton>();
        // With the default store the purchase must log UI_Fail before UI_Select. The (?s) flag
        // lets the dot cross log lines.
        Assert.Matches("(?s)Sound: UI_Fail.*Sound: UI_Select", Log(button.PurchaseIAP));

        IAPManager.store = new PaidStore();
        try
        {
            Assert.Contains("Sound: UI_Purchase", Log(button.PurchaseIAP));
        }
        finally
        {
            // The store is static and shared by every test, so it is reset even if the assertion
            // throws.
            IAPManager.store = new AppStore();
        }
    }

    [Fact]
    public void EggPackFailsWhenEveryFishOfItsRarityIsOwned()
    {
        EggIAPPurchaseButton button = Get<EggIAPPurchaseButton>();
        Assert.Contains("Store: egg_rare not paid", Log(button.PurchaseIAP));

        // With the rare fish unlocked, the egg pack should fail before reaching the store. No
        // "Store:" line is logged, and a Failed popup appears instead.
        CharacterSelect.AddUnlockedCharacter("Pufferfish", Egg.Rarity.Rare);
        string log = Log(button.PurchaseIAP);
        Assert.DoesNotContain("Store:", log);
        Assert.Contains("Sound: UI_Fail", log);
        Assert.Equal("Failed", TextOf("SingleOption/Title"));
    }

    [Fact]
    public void MegaChestIsOffOnceBought()
    {
        Get<MainMenu>().OpenFishTank();
        Frames(1);
        Assert.True(Interactable("Mega Chest"));
        // The button reads this preference on a later frame, so one frame after setting it the
        // chest is disabled.
        PlayerPrefs.SetInt("MegaChestPurchased", 1);
        Frames(1);
        Assert.False(Interactable("Mega Chest"));
    }

    [Fact]
    public void CurrencyLabelCountsUpToItsOwnCurrency()
    {
        Assert.Equal("250", TextOf("Coins"));
        // Changing fish food must leave the coin label at 250. Its own label reads 30 with a fill
        // of 0.6.
        Inventory.Currencies.Set(Currency.FishFood, 30);
        Frames(20);
        Assert.Equal("250", TextOf("Coins"));
        Assert.Equal("30", TextOf("Fish Food"));
        Assert.Equal(0.6f, Find("Fish Food/Fill").GetComponent<Image>().fillAmount, 3);

        Inventory.Currencies.Set(Currency.Coins, 1250);
        Frames(5);
        // Five frames in, the coin label is mid-count. By fifteen frames it shows the full amount
        // in the form "01250".
        Assert.InRange(int.Parse(TextOf("Coins")), 251, 1249);
        Frames(10);
        Assert.Equal("01250", TextOf("Coins"));
    }

    [Fact]
    public void MaxTypeBarShowsTheInvertedRatio()
    {
        Inventory.Currencies.Set(Currency.EggEXP, 250);
        // Reload rebuilds the scene so the bar starts with 250 egg experience, which shows as a
        // 0.25 fill.
        Reload();
        Assert.Equal(0.25f, Find("Egg XP Max/Fill").GetComponent<Image>().fillAmount, 3);
    }

    [Fact]
    public void MaxCurrencyBarShowsThenFades()
    {
        CanvasGroup bar = Find("Max Bar").GetComponent<CanvasGroup>();
        bar.alpha = 0f;
        HUDInvGeneric label = Get<HUDInvGeneric>();
        // Starting from zero alpha, the bar is fully shown after 30 frames and faded back to zero
        // 20 frames later.
        label.ToggleMaxCurrencyBar();
        Frames(30);
        Assert.Equal(1f, bar.alpha);
        Frames(20);
        Assert.Equal(0f, bar.alpha);
    }

    [Fact]
    public void InfoButtonShowsItsText()
    {
        Get<InfoButton>().ShowInfo();
        Assert.Equal("Fish Food", TextOf("SingleOption/Title"));
        Assert.Equal("Fish food keeps your fish fed while you are away.", TextOf("SingleOption/Body"));
        Assert.Equal("Okay!", TextOf("SingleOption/Button/Label"));
    }

    [Fact]
    public void TutorialSwitchesTheMainNav()
    {
        FTUEDisableMainNav nav = Get<FTUEDisableMainNav>();
        // Both nav buttons follow the single flag together.
        nav.SetMainNavEnabled(false);
        Assert.False(Interactable("Nav Menu") || Interactable("Nav Eggs"));
        nav.SetMainNavEnabled(true);
        Assert.True(Interactable("Nav Menu") && Interactable("Nav Eggs"));
    }
}
