/// <summary>
/// Kind of bowler; picks the pitch points BowlerEditor uses and the speed shown.
/// </summary>
public enum eBowlerType
{
    Fast,
    OffSpinner,
    LegSpinner
}
