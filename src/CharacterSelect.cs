using UnityEngine;

/// <summary>
/// The character select screen, and the unlocked characters, kept in PlayerPrefs. On first run the
/// first character is unlocked and selected.
/// </summary>
public class CharacterSelect : MonoBehaviour
{
    public static CharacterSelect instance;

    [SerializeField] private FishScrollItem scrollItemPrefab;
    [SerializeField] private Transform list;

    public static int UnlockedCharacterCount
    {
        get
        {
            int count = 0;
            for (int i = 0; i < CharacterArtLoader.Count; i++)
            {
                if (IsUnlocked(CharacterArtLoader.GetArtObj(i).name))
                {
                    count++;
                }
            }
            return count;
        }
    }

    void Awake()
    {
        instance = this;

        if (!PlayerPrefs.HasKey("selectedCharacter"))
        {
            CharacterLoaderScriptable first = CharacterArtLoader.GetArtObj(0);
            AddUnlockedCharacter(first.name, first.rarity);
            PlayerPrefs.SetString("selectedCharacter", first.name);
        }
    }

    public static bool IsUnlocked(string name)
    {
        return PlayerPrefs.HasKey("UnlockedCharacter_" + name);
    }

    /// <summary>
    /// Saves the character as unlocked, with the rarity that it came from.
    /// </summary>
    public static void AddUnlockedCharacter(string name, Egg.Rarity rarity)
    {
        PlayerPrefs.SetInt("UnlockedCharacter_" + name, (int)rarity);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Fills the list with one item per character, its first art level inside.
    /// </summary>
    public void Open()
    {
        for (int i = list.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(list.GetChild(i).gameObject);
        }

        for (int i = 0; i < CharacterArtLoader.Count; i++)
        {
            CharacterLoaderScriptable character = CharacterArtLoader.GetArtObj(i);
            FishScrollItem item = Instantiate(scrollItemPrefab, list);
            item.name = character.name;
            Instantiate(character.artObj.characterArtLevels[0].meshParent, item.fishParent);
        }
    }
}
