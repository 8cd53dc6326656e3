/// <summary>
/// The game's settings. They ship with the code as these field values.
/// </summary>
public class SettingsContainer
{
    public static readonly SettingsContainer Get = new SettingsContainer();

    // Coins to upgrade the tank from each level; the top level has an entry too.
    public int[] tankUpgradeCosts = { 500, 1500, 4000, 10000, 0 };
    // Treasure chest coins earned per minute, and the chest's size, for each tank level.
    public int[] coinsPerMinute = { 1, 2, 4, 8, 16 };
    public int[] chestSizes = { 60, 150, 400, 1000, 2500 };

    // Minutes until an egg hatches, indexed by Egg.Rarity.
    public int[] unlockTimers = { 60, 180, 480, 720 };
    public int minutesRemovedForWatchingAd = 30;

    // Share of the score added to egg XP from evo level 9.
    public float eggXPBonus = 0.5f;

    // First-run amounts, indexed by Inventory.CurrencyTypes.
    public int[] startingCurrencies = { 0, 250, 20, 50, 0, 1000, 0, 0 };
}
