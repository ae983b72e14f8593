/// <summary>
/// State of the game screens as GameHandler keeps it; play itself is GameManager.eGameState.
/// </summary>
public enum eGameState
{
    None,
    GameUI,
    Pause,
    Ended
}
