using UnityEngine;

public static class InputHandler
{
    /// <summary>
    /// Where the pointer (the mouse, or the first touch) is on the screen.
    /// </summary>
    public static Vector3 GetTouchPos()
    {
        return Input.mousePosition;
    }
}
