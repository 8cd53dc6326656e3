using UnityEngine;

/// <summary>
/// Holds the popup windows, one for each PopupIDs value in that order.
/// </summary>
public class PopupWindowContainer : MonoBehaviour
{
    public enum PopupIDs
    {
        SingleOption,
        SpookyUpdate1,
        SpookyUpdate2,
        CrossPromo
    }

    [SerializeField] private PopupMessageBase[] popupWindows;

    public PopupMessageBase Get(PopupIDs id)
    {
        return popupWindows[(int)id];
    }
}
