/// <summary>
/// How BallHandler corrects the velocity of a well-timed shot. PlayerAnimController sets Six or
/// Four for each shot; BallHandler gives the full six velocity for None and the lower four velocity
/// for Four, so Six is the same value as None.
/// </summary>
public enum eBallVecolityErrorCorrection
{
    None,
    Six = None,
    Four
}
