/*
 * Serializable shot-type groups, each listing hit regions with position, dimension and a
 * prediction time.
 */
using System;
using UnityEngine;

[Serializable]
public class HitAreaForType
{
    public string _ShotType = "Drive";
    public HitArea[] _HitAreaSet;
}

[Serializable]
public class HitArea
{
    public Vector3 _HitPosition = new Vector4(0f, 0f, 0f);
    public Vector3 _HitDimension = new Vector4(1, 1, 1);
    public float _PredictTime = 0.2f;
}
