/*
 * Shows a newly unlocked character: Awake publishes the component as the static instance, and
 * PopulateUnlockedCharacter clears the holder, adds a copy of the character's first-level mesh and
 * writes its name.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The screen that shows a newly unlocked fish.
/// </summary>
public class CharacterUnlock : MonoBehaviour
{
    public static CharacterUnlock instance;

    [SerializeField] private Transform fishHolder;
    [SerializeField] private Text nameText;

    void Awake()
    {
        instance = this;
    }

    public void PopulateUnlockedCharacter(string name)
    {
        for (int i = 0; i < fishHolder.childCount; i++)
        {
            // Destroy waits until the frame ends, so childCount stays the same and every old child
            // is removed.
            Destroy(fishHolder.GetChild(i).gameObject);
        }

        // An unknown name makes GetArtObj return null, so this line throws.
        Instantiate(CharacterArtLoader.GetArtObj(name).artObj.characterArtLevels[0].meshParent, fishHolder);
        nameText.text = name;
    }
}
