/*
 * Plain per-ball flags for ground contact and boundary arrival.
 */
using System;
using UnityEngine;

[Serializable]
public class BALLSTATSDATA {
	public bool _IsBallPitchedOnGround;
	public bool _IsBoundaryReached;
    public BALLSTATSDATA()
    {
        
    }
}
