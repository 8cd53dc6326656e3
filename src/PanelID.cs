/// <summary>
/// Ids of the twelve screens; Panel.id and PanelManager look panels up by them.
/// </summary>
public enum PanelID
{
    Game,
    Pause,
    MainNav,
    MainMenu,
    CharacterSelect,
    Settings,
    FishTank,
    Egg,
    Currency,
    HatchScreen,
    UnlockFish,
    EOR
}
