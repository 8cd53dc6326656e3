using UnityEngine;

/// <summary>
/// The HUD's countdown. Nothing in this code runs it.
/// </summary>
public class CountDownScript : MonoBehaviour
{
}
