/*
 * PopupWindowUI picks a window, may Fill it, and activates it. Close then hides it, runs the
 * stored callbacks, and calls PopupWindowUI.ShowNext, which clears the open window and opens the
 * next queued popup.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A popup window: a title, an image, a body and one button, which closes it.
/// </summary>
public class PopupMessageBase : MonoBehaviour
{
    [Serializable]
    public class PopupInfo
    {
        public string title;
        public Sprite sprite;
        public string body;
        public string buttonText;
        public PopupWindowContainer.PopupIDs popupID;
        public Action onButtonPressed;
        public Action onClosed;

        /// <summary>
        /// Both callbacks may be left null; Close skips a null one.
        /// </summary>
        public PopupInfo(string title, Sprite sprite, string body, string buttonText, PopupWindowContainer.PopupIDs popupID, Action onButtonPressed = null, Action onClosed = null)
        {
            this.title = title;
            this.sprite = sprite;
            this.body = body;
            this.buttonText = buttonText;
            this.popupID = popupID;
            this.onButtonPressed = onButtonPressed;
            this.onClosed = onClosed;
        }
    }

    [SerializeField] private Text titleText, bodyText, buttonText;
    [SerializeField] private Image image;

    /// <summary>
    /// Null before the first Fill, and then Close runs no callbacks; it is kept after Close.
    /// </summary>
    private PopupInfo info;

    public void Fill(PopupInfo popupInfo)
    {
        info = popupInfo;
        titleText.text = info.title;
        image.sprite = info.sprite;
        bodyText.text = info.body;
        buttonText.text = info.buttonText;
    }

    /// <summary>
    /// The window's button: closes the window, then the next queued popup shows.
    /// </summary>
    public void Close()
    {
        gameObject.SetActive(false);

        if (info != null)
        {
            if (info.onButtonPressed != null) info.onButtonPressed();
            if (info.onClosed != null) info.onClosed();
        }

        // Runs last: a popup asked for inside a callback is queued, since this window still counts
        // as open, and it is shown here.
        PopupWindowUI.instance.ShowNext();
    }
}
