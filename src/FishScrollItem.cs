using UnityEngine;

/// <summary>
/// Holds the transform that fish are placed under for one scroll item.
/// </summary>
public class FishScrollItem : MonoBehaviour {
    #region Variables

    // We need to be referring to the fish parent child container
    public Transform fishParent;

    #endregion
}
