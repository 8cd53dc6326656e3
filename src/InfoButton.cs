/*
 * Opens a single-option popup with the inspector-set heading and body and an "Okay!" button,
 * through PopupWindowUI.PopupOrQueue.
 */
using UnityEngine;

///<summary>Shows an info popup window on press.</summary>
public class InfoButton : MonoBehaviour
{
    [SerializeField] private string heading;
    [SerializeField, TextArea(3, 10)] private string body;

    public void ShowInfo()
    {
        PopupWindowUI.instance.PopupOrQueue(new PopupMessageBase.PopupInfo(
            heading,
            null,
            body,
            "Okay!",
            PopupWindowContainer.PopupIDs.SingleOption
        ));
    }
}
