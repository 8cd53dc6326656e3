using System;
using System.Collections.Generic;

/// <summary>
/// In-app purchases: the game's products, bought through the app store.
/// </summary>
public static class IAPManager
{
    // Product id, then its price text and quantity.
    private static readonly Dictionary<string, KeyValuePair<string, int>> products = new Dictionary<string, KeyValuePair<string, int>>
    {
        { "coins_small", new KeyValuePair<string, int>("$0.99", 1000) },
        { "egg_rare", new KeyValuePair<string, int>("$1.99", 1) }
    };

    public static AppStore store = new AppStore();

    public static string GetCostText(string id)
    {
        return products[id].Key;
    }

    public static int GetProductQuantity(string id)
    {
        return products[id].Value;
    }

    /// <summary>
    /// Calls onSuccess or onFail with the product id once the store has answered.
    /// </summary>
    public static void BuyProduct(string id, Action<string> onSuccess, Action<string> onFail)
    {
        store.Purchase(id, paid =>
        {
            if (paid) onSuccess(id);
            else onFail(id);
        });
    }
}
