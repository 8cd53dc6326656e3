/*
 * Makes its Button non-interactable once the MegaChestPurchased PlayerPrefs key exists, checking
 * every frame; nothing here turns it back on.
 */
using UnityEngine;

[RequireComponent(typeof(UnityEngine.UI.Button))]
public class MegaChestButton : MonoBehaviour
{
    UnityEngine.UI.Button button;

    void Awake()
    {
        button = GetComponent<UnityEngine.UI.Button>();
    }

    void Update()
    {
        if (PlayerPrefs.HasKey("MegaChestPurchased"))
        {
            button.interactable = false;
        }
    }
}
