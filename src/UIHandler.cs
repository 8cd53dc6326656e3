/*
 * Fills the cross-promo window's texts and image from a PopupData without opening it, so a later
 * PopupWindowUI.PopupOrQueue by id alone shows them.
 */
using UnityEngine;

/// <summary>
/// Fills popup windows from the menus' data.
/// </summary>
public class UIHandler : MonoBehaviour
{
    public static UIHandler Instance;

    [SerializeField] private PopupWindowContainer popupWindows;

    void Awake()
    {
        Instance = this;
    }

    public void OpenCrossPromo(PopupData data)
    {
        PopupWindowContainer.PopupIDs id = PopupWindowContainer.PopupIDs.CrossPromo;
        popupWindows.Get(id).Fill(new PopupMessageBase.PopupInfo(data.titleText, data.popupSprite, data.bodyText, data.buttonText, id));
    }
}
