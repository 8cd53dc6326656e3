using UnityEngine;

/// <summary>
/// A more specialised instance of HUDInvCurrency that checks
/// for the Coins currency type.
/// </summary>
public class HUDInvCoins : HUDInvCurrency
{
    /// <summary>
    /// Fixes this label to Coins, so only Coins change events update it.
    /// </summary>
    protected override Inventory.CurrencyTypes CurrencyType { get { return Inventory.CurrencyTypes.Coins; } }
}
