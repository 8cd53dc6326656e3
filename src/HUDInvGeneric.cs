using UnityEngine;

/// <summary>
/// A generic HUD Inventory Label for any currency type, it inherits the base currency, just sets the type which is currently null in the base.
/// </summary>
public class HUDInvGeneric : HUDInvCurrency
{
    /// <summary>
    /// The currency is chosen in the inspector, so one component serves any currency type.
    /// </summary>
    protected override Inventory.CurrencyTypes CurrencyType { get { return type; } }
    // The currency type represented by this label.
    [SerializeField] private Inventory.CurrencyTypes type;
}
