/// <summary>
/// Where InputEvents is in a swipe.
/// </summary>
public enum SwipeState
{
    None,
    Swiping,
    Swiped
}
