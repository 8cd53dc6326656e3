using System;

/// <summary>
/// An egg in the fish tank. It hatches into a fish of its rarity once its unlock time has passed.
/// </summary>
[Serializable]
public class Egg
{
    public enum Rarity
    {
        Common,
        Rare,
        Epic,
        Spooky
    }

    public Rarity eggRarity;
    public DateTime unlockTime;
}
