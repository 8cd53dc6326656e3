using UnityEngine;

/// <summary>
/// A screen that PanelManager shows and hides.
/// </summary>
public class Panel : MonoBehaviour
{
    public PanelID id;
}
