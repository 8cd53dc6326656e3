// Stand-in for the app store that IAPManager buys through. No store is reachable here, so every
// purchase is answered unpaid.
using System;
using UnityEngine;

public class AppStore
{
    public virtual void Purchase(string productId, Action<bool> onAnswer)
    {
        Debug.Log("Store: " + productId + " not paid");
        onAnswer(false);
    }
}
