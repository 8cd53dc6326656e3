using System;

/// <summary>
/// The game's state and the hook that resets a round.
/// </summary>
public static class GameController
{
    public static GameStates currentState = GameStates.Menu;

    // A plain delegate that is never null: MainMenu and EOR_UI invoke it, HUD and HealthBar add to it.
    public static Action ResetGame = delegate { };
}
