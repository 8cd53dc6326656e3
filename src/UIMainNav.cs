/*
 * Sets in one call whether every button of the navigation bar responds to input, through the
 * instance stored on Awake.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main navigation bar.
/// </summary>
public class UIMainNav : MonoBehaviour
{
    public static UIMainNav Instance;

    [SerializeField] private Button[] navButtons;

    void Awake()
    {
        Instance = this;
    }

    public void SetAllButtonsInteractable(bool interactable)
    {
        foreach (Button button in navButtons)
        {
            button.interactable = interactable;
        }
    }
}
