/*
 * Forwards one flag that makes all main navigation buttons interactable or not.
 */
using UnityEngine;

public class FTUEDisableMainNav : MonoBehaviour {

	public void SetMainNavEnabled(bool _interactable)
	{
		UIMainNav.Instance.SetAllButtonsInteractable(_interactable);
	}
}
