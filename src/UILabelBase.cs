using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A label: finds the Text on its own object.
/// </summary>
public abstract class UILabelBase : MonoBehaviour
{
    protected Text LabelText;

    protected virtual void Awake()
    {
        LabelText = GetComponent<Text>();
    }
}
