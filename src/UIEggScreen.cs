using UnityEngine;

/// <summary>
/// The egg screen: shows the tank's first egg in the hatching panel each time it opens.
/// </summary>
public class UIEggScreen : MonoBehaviour
{
    public static UIEggScreen instance;

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        Init();
    }

    /// <summary>
    /// Hands the tank's first egg, or null when it has none, to the hatching panel.
    /// </summary>
    public void Init()
    {
        HatchingUI.instance.Init(FishTank.instance.GetEggCount() > 0 ? FishTank.instance.GetEgg(0) : null);
    }
}
