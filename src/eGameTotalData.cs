/// <summary>
/// Names the totals kept: score, overs, Six, Four, MatchCount, One, Two, Three.
/// </summary>
public enum eGameTotalData
{
	Score,
	Overs,
	Six,
	Four,
	MatchCount,
	One,
	Two,
	Three
}
