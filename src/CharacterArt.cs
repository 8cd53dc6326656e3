using System;
using UnityEngine;

/// <summary>
/// A character's art: for each art level, the object that shows it and the mesh inside.
/// </summary>
public class CharacterArt : MonoBehaviour
{
    [Serializable]
    public class ArtLevel
    {
        public GameObject meshParent;
        public GameObject artGO;
    }

    public ArtLevel[] characterArtLevels;

    /// <summary>
    /// Shows only the art of the given level, counting from 1.
    /// </summary>
    public void EnableOnlyArtForLevel(int level)
    {
        for (int i = 0; i < characterArtLevels.Length; i++)
        {
            characterArtLevels[i].artGO.SetActive(i == level - 1);
        }
    }
}
