/*
 * Hands each configured senior or junior buff popup, in array order, to
 * PopupWindowUI.instance.PopupOrQueue.
 */
using UnityEngine;

/// <summary>
/// Explains the senior and junior buffs with popups.
/// </summary>
public class BuffScript : MonoBehaviour
{
    /// <summary>
    /// The scene builder sets two senior popups and one junior popup here.
    /// </summary>
    [SerializeField] private PopupMessageBase.PopupInfo[] seniorBuffPopups, juniorBuffPopups;

    public void ShowSeniorBuffPopups()
    {
        QueuePopups(seniorBuffPopups);
    }

    public void ShowJuniorBuffPopups()
    {
        QueuePopups(juniorBuffPopups);
    }

    private void QueuePopups(PopupMessageBase.PopupInfo[] popups)
    {
        foreach (PopupMessageBase.PopupInfo popup in popups)
        {
            PopupWindowUI.instance.PopupOrQueue(popup);
        }
    }
}
