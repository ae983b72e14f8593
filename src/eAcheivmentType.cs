/// <summary>
/// Milestone kinds: none, half century and century.
/// </summary>
public enum eAcheivmentType
{
	None,
	HalfCentury,
	Century
}
