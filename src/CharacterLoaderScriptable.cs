/// <summary>
/// One of the game's characters.
/// </summary>
public class CharacterLoaderScriptable
{
    public string name;
    public Egg.Rarity rarity;
    public CharacterArt artObj;
    // Sound played when the fish spawns; empty for none.
    public string VOSpawn;
}
