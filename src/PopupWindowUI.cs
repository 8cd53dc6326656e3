using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows one popup at a time; popups asked for while one is open wait in a queue.
/// </summary>
public class PopupWindowUI : MonoBehaviour
{
    public static PopupWindowUI instance;

    [SerializeField] private PopupWindowContainer container;

    private readonly Queue<KeyValuePair<PopupWindowContainer.PopupIDs, PopupMessageBase.PopupInfo>> queue = new Queue<KeyValuePair<PopupWindowContainer.PopupIDs, PopupMessageBase.PopupInfo>>();
    private PopupMessageBase openWindow;

    void Awake()
    {
        instance = this;
    }

    public void PopupOrQueue(PopupMessageBase.PopupInfo info)
    {
        PopupOrQueue(info.popupID, info);
    }

    /// <summary>
    /// Shows the window with the texts that it already holds.
    /// </summary>
    public void PopupOrQueue(PopupWindowContainer.PopupIDs id)
    {
        PopupOrQueue(id, null);
    }

    private void PopupOrQueue(PopupWindowContainer.PopupIDs id, PopupMessageBase.PopupInfo info)
    {
        if (openWindow != null)
        {
            queue.Enqueue(new KeyValuePair<PopupWindowContainer.PopupIDs, PopupMessageBase.PopupInfo>(id, info));
            return;
        }

        openWindow = container.Get(id);
        if (info != null)
        {
            openWindow.Fill(info);
        }
        openWindow.gameObject.SetActive(true);
    }

    /// <summary>
    /// Called when the open window closes.
    /// </summary>
    public void ShowNext()
    {
        openWindow = null;

        if (queue.Count > 0)
        {
            KeyValuePair<PopupWindowContainer.PopupIDs, PopupMessageBase.PopupInfo> next = queue.Dequeue();
            PopupOrQueue(next.Key, next.Value);
        }
    }
}
