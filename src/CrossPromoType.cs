/// <summary>
/// Tags for cross-promo entries; the main menu's entries use Monkey and Ice.
/// </summary>
public enum CrossPromoType
{
    None,
    Monkey,
    Ice
}
