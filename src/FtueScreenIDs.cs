/// <summary>
/// Ids of the two tutorial screens, named like the screen objects FTUEManager holds.
/// </summary>
public enum FtueScreenIDs
{
    FTUE_HatchEgg_EggReady,
    FTUE_HatchEgg_TapHatchButton
}
