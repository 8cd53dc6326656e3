using System;
using UnityEngine;

/// <summary>
/// The tutorial (first-time user experience) screens. Each shows until it is completed; which ones
/// were shown is kept in PlayerPrefs.
/// </summary>
public class FTUEManager : MonoBehaviour
{
    public static FTUEManager instance;

    // The tutorial screens, each named after its FtueScreenIDs value.
    [SerializeField] private GameObject[] screens;

    private GameObject openScreen;

    void Awake()
    {
        instance = this;
    }

    public bool HasScreenAlreadyBeenShown(string id)
    {
        return PlayerPrefs.GetInt("FTUE_" + id, 0) == 1;
    }

    public void SetScreenAsShown(string id, bool shown)
    {
        PlayerPrefs.SetInt("FTUE_" + id, shown ? 1 : 0);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Shows the tutorial screen unless it was shown before. Returns true when it shows.
    /// </summary>
    public bool ShowScreenIfNecessary(string id)
    {
        if (HasScreenAlreadyBeenShown(id))
        {
            return false;
        }

        openScreen = Array.Find(screens, screen => screen.name == id);
        openScreen.SetActive(true);
        return true;
    }

    /// <summary>
    /// Closes the open tutorial screen, if any, and marks it as shown.
    /// </summary>
    public void CompleteFTUEScreenIfNecessary()
    {
        if (openScreen == null)
        {
            return;
        }

        openScreen.SetActive(false);
        SetScreenAsShown(openScreen.name, true);
        openScreen = null;
    }
}
