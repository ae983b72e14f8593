/*
 * An inspector-serialized record of one fielder's animation, palm, dive references and start
 * position.
 */
using UnityEngine;
[System.Serializable]
public class HorseDetails
{
    public Animation _HorseAnimation;
    public Transform _HandReferencePoint,_LeftReference, _RightReference;
    public Vector3 _PrePosition;
    public Vector3 mvPrePosition;
}
