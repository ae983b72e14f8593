/// <summary>
/// Four choices: increase or decrease along X, or along Y.
/// </summary>
public enum _TileOffset
{
	X_Inc,
	X_Dec,
	Y_Inc,
	Y_Dec
}
