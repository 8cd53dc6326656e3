using System;
using UnityEngine;

/// <summary>
/// Shows and hides the screens. Every Panel is active when the scene loads, so that each one wakes;
/// on Start only the start screens stay on.
/// </summary>
public class PanelManager : MonoBehaviour
{
    public static PanelManager Instance;

    [SerializeField] private Panel[] panels;
    [SerializeField] private PanelID[] startScreens;

    private PanelID lastFrom, lastTo;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        foreach (Panel panel in panels)
        {
            panel.gameObject.SetActive(Array.IndexOf(startScreens, panel.id) >= 0);
        }
    }

    public void EnableScreen(PanelID id)
    {
        GetPanel(id).gameObject.SetActive(true);
    }

    public void DisableScreen(PanelID id)
    {
        GetPanel(id).gameObject.SetActive(false);
    }

    public void SwitchToScreen(PanelID from, PanelID to)
    {
        DisableScreen(from);
        EnableScreen(to);
        lastFrom = from;
        lastTo = to;
    }

    /// <summary>
    /// Leaves the screen that the last switch opened for the given one.
    /// </summary>
    public void ReturnToScreen(PanelID id)
    {
        SwitchToScreen(lastTo, id);
    }

    /// <summary>
    /// Goes back to the screen before the last switch.
    /// </summary>
    public void NavigateBack()
    {
        SwitchToScreen(lastTo, lastFrom);
    }

    private Panel GetPanel(PanelID id)
    {
        return Array.Find(panels, panel => panel.id == id);
    }
}
