using System;
using UnityEngine;

/// <summary>
/// The player's fish. The gameplay that moves it is not in this code: it sets the round's values
/// (level, experience) and raises the events below.
/// </summary>
public class Player : MonoBehaviour
{
    public static Player instance;

    // Plain delegates like GameController.ResetGame: (old health, new health) and experience gained.
    public static Action<float, float> OnHealthChanged = delegate { };
    public static Action<int> onEXPAdded = delegate { };

    public GameStates currentState;
    // Art level index of the fish this round.
    public int level;
    public int experience;
    // Experience needed for each level.
    public AnimationCurve experienceCurve;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// The last art level index of the selected character.
    /// </summary>
    public int GetLevelCap()
    {
        return CharacterArtLoader.GetSelectedCharacter().artObj.characterArtLevels.Length - 1;
    }

    /// <summary>
    /// The number of levels on experienceCurve that the experience has reached.
    /// </summary>
    public int GetEvoLevel()
    {
        int evoLevel = 0;
        while (evoLevel + 1 < experienceCurve.length && experience >= experienceCurve.Evaluate(evoLevel + 1))
        {
            evoLevel++;
        }
        return evoLevel;
    }
}
