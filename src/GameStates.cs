/// <summary>
/// The three states of play; GameController.currentState starts at Menu.
/// </summary>
public enum GameStates
{
    Menu,
    Game,
    Pause
}
