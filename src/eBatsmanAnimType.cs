/// <summary>
/// Animations PlayerAnimController plays on the batsman.
/// </summary>
public enum eBatsmanAnimType
{
    Idle,
    GettingReady,
    ReadyToHit,
    SquareDrive,
    OnDrive,
    StraightDrive,
    OffDrive,
    PullShot,
    Defense,
    Leave,
    WaitForNextBall,
    OutReaction
}
