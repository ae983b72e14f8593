/// <summary>
/// Values of the "SoundStatus" pref: 0, also a fresh install, is sound on; 1 is muted.
/// </summary>
public enum eSoundStates
{
	Enable = 0,
	Disable = 1
}
