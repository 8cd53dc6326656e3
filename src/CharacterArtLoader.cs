using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's characters. Their art is a blank placeholder: empty objects, one per art level.
/// </summary>
public static class CharacterArtLoader
{
    private static readonly System.Random random = new System.Random();
    private static GameObject artHolder;
    private static List<CharacterLoaderScriptable> characters;

    public static int Count { get { return Characters.Count; } }

    private static List<CharacterLoaderScriptable> Characters
    {
        get
        {
            // The art lives in the scene, so it is made again after the scene was unloaded.
            if (!artHolder)
            {
                // Inactive, so the art itself never shows; the copies made of it do.
                artHolder = new GameObject("Character Art");
                artHolder.SetActive(false);
                characters = new List<CharacterLoaderScriptable>
                {
                    Character("Guppy", Egg.Rarity.Common, 4, ""),
                    Character("Clownfish", Egg.Rarity.Common, 4, "VO_Clownfish"),
                    Character("Pufferfish", Egg.Rarity.Rare, 5, ""),
                    Character("Swordfish", Egg.Rarity.Epic, 6, "VO_Swordfish"),
                    Character("Anglerfish", Egg.Rarity.Spooky, 6, "VO_Anglerfish")
                };
            }
            return characters;
        }
    }

    private static CharacterLoaderScriptable Character(string name, Egg.Rarity rarity, int artLevels, string voSpawn)
    {
        CharacterArt art = new GameObject(name).AddComponent<CharacterArt>();
        art.transform.SetParent(artHolder.transform);
        art.characterArtLevels = new CharacterArt.ArtLevel[artLevels];

        for (int i = 0; i < artLevels; i++)
        {
            GameObject artGO = new GameObject("Level " + (i + 1));
            artGO.transform.SetParent(art.transform);
            GameObject mesh = new GameObject(name + " " + (i + 1));
            mesh.transform.SetParent(artGO.transform);
            art.characterArtLevels[i] = new CharacterArt.ArtLevel { meshParent = mesh, artGO = artGO };
        }

        return new CharacterLoaderScriptable { name = name, rarity = rarity, artObj = art, VOSpawn = voSpawn };
    }

    /// <summary>
    /// Returns null when no character has that name.
    /// </summary>
    public static CharacterLoaderScriptable GetArtObj(string name)
    {
        return Characters.Find(character => character.name == name);
    }

    public static CharacterLoaderScriptable GetArtObj(int index)
    {
        return Characters[index];
    }

    /// <summary>
    /// The first character when the saved name is not found, as the main menu shows it.
    /// </summary>
    public static CharacterLoaderScriptable GetSelectedCharacter()
    {
        return GetArtObj(PlayerPrefs.GetString("selectedCharacter")) ?? GetArtObj(0);
    }

    public static bool GetRarityHasRemainingCharacter(Egg.Rarity rarity)
    {
        return GetLockedCharacters(rarity).Count > 0;
    }

    /// <summary>
    /// A random locked character of the rarity, or null when every one of them is unlocked.
    /// </summary>
    public static string GetRandomCharacterToUnlock(Egg.Rarity rarity, out Egg.Rarity unlockedRarity)
    {
        unlockedRarity = rarity;
        List<CharacterLoaderScriptable> locked = GetLockedCharacters(rarity);
        return locked.Count == 0 ? null : locked[random.Next(locked.Count)].name;
    }

    private static List<CharacterLoaderScriptable> GetLockedCharacters(Egg.Rarity rarity)
    {
        return Characters.FindAll(character => character.rarity == rarity && !CharacterSelect.IsUnlocked(character.name));
    }
}
