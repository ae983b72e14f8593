/// <summary>
/// Mission step: None, or ShiftToNext to move on.
/// </summary>
public enum eMission
{
	None,
	ShiftToNext
}
