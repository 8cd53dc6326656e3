/// <summary>
/// Seven sound id strings, each equal to its constant's name; AudioController.Play takes such a
/// string id.
/// </summary>
public static class SoundIDs
{
    public const string UI_Select = "UI_Select";
    public const string UI_Purchase = "UI_Purchase";
    public const string UI_Fail = "UI_Fail";
    public const string Spawn_Generic = "Spawn_Generic";
    public const string Music_End = "Music_End";
    public const string Music_Crash = "Music_Crash";
    public const string UI_EggHatch = "UI_EggHatch";
}
