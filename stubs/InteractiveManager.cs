// Stand-in for the interstitial-ad network: prints that an interstitial was shown.
using UnityEngine;

public class InteractiveManager
{
    public static readonly InteractiveManager Instance = new InteractiveManager();

    public void show_insert()
    {
        Debug.Log("Interstitial ad shown");
    }
}
