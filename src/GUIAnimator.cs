using UnityEngine;
using System;

/// <summary>
/// Positions a canvas element passes through on entry; GUIItemsManager.BeginEntry ends it at the
/// last one.
/// </summary>
public class GUIAnimator : MonoBehaviour
{
	[Serializable]
	public class GUIAnimationState
	{
		public Vector3 _Position;
	}

	public GUIAnimationState[] _GUIAnimationState;
}
