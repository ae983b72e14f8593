/// <summary>
/// State of the ball in play. Normal is the same state as None, a delivered ball nobody has played
/// yet: BallHandler tests None for a miss and GlowEffect tests Normal for a ball that hits the
/// stumps.
/// </summary>
public enum eBallState
{
    None,
    Normal = None,
    HittedByBat,
    BondaryTriggered,
    Bowled
}
