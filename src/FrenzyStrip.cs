/*
 * Shows or hides the strip's on-image to mark one frenzy segment lit.
 */
using UnityEngine;
using UnityEngine.UI;

public class FrenzyStrip : MonoBehaviour {

	[SerializeField]
	Image onImage;

	public void Toggle(bool status)
	{
		onImage.enabled = status;
	}
}
