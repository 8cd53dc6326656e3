using UnityEngine;

/// <summary>
/// The on-screen stick of the game screen.
/// </summary>
public class JoyStick : MonoBehaviour
{
    public static JoyStick instance;

    void Awake()
    {
        instance = this;
    }
}
