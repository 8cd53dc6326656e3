using UnityEngine;

/// <summary>
/// The menu screens that the player swipes between; one of them shows at a time.
/// </summary>
public class ScreenScroller : MonoBehaviour
{
    public static ScreenScroller Instance;

    public bool scrollEnabled = true;
    [SerializeField] private PanelID[] screens;

    void Awake()
    {
        Instance = this;
    }

    public void DisableAllScreens()
    {
        foreach (PanelID screen in screens)
        {
            PanelManager.Instance.DisableScreen(screen);
        }
    }

    public void SetCurrentPanel(PanelID id)
    {
        DisableAllScreens();
        PanelManager.Instance.EnableScreen(id);
    }
}
