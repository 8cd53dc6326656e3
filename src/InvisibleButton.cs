using UnityEngine;
using UnityEngine.UI;

///<summary>An invisible button, this works but a better solution is to disable the button component on the respective Game Object.</summary>
public class InvisibleButton : MonoBehaviour
{
    Image image;
    Button button;

    void Start()
    {
        image = GetComponent<Image>();
        button = GetComponent<Button>();

        if (image == null || button == null)
        {
            enabled = false;
        }

        // With the Image disabled, this object is not hit by the UI raycast, so only other UI
        // elements block the invoke.
        image.enabled = false;
    }

    void Update()
    {
        // On mobile, GetMouseButtonUp(0) also fires for the first touch while
        // Input.simulateMouseWithTouches is on.
        if (button.interactable && Input.GetMouseButtonUp(0) && !IsPointerOverUIObject())
        {
            button.onClick.Invoke();
        }
    }

    private bool IsPointerOverUIObject()
    {
        //Create a pointer (aka "mouse cursor") and set it to our current "finger" position (just one touch)
        UnityEngine.EventSystems.PointerEventData pointer = new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current);
        pointer.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

        //Create a list to receive all results
        System.Collections.Generic.List<UnityEngine.EventSystems.RaycastResult> results = new System.Collections.Generic.List<UnityEngine.EventSystems.RaycastResult>();

        //Raycast it
        UnityEngine.EventSystems.EventSystem.current.RaycastAll(pointer, results);

        // Any UI hit at the pointer counts as over UI.
        return results.Count > 0;
    }
}
