/// <summary>
/// Kind of pop-up animation AnimationCurveTest keeps; no script reads a value of it.
/// </summary>
public enum eAnimationType
{
    None
}
