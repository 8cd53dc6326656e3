/// <summary>
/// Four named camera positions: main menu, fish tank, eggs and feed.
/// </summary>
public enum CameraPositions
{
    MainMenu,
    Fishtank,
    Eggs,
    Feed
}
