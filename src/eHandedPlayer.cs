/// <summary>
/// The bowling hand, shown on the bowler details screen.
/// </summary>
public enum eHandedPlayer
{
    Right,
    Left
}
