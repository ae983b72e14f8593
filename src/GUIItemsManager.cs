using UnityEngine;
using System;

/// <summary>
/// Base of every canvas. Its GUIItems report to OnSelectedEvent; BeginEntry plays the entry.
/// </summary>
public class GUIItemsManager : MonoBehaviour
{
	public virtual void OnSelectedEvent(GUIItem pItem)
	{
	}

	public virtual void OnBackButtonPressed()
	{
	}

	/// <summary>
	/// Moves each GUIAnimator of this canvas to the position of its last animation state, then
	/// calls pCallBack.
	/// </summary>
	public void BeginEntry(Action pCallBack = null)
	{
		PlayEntry(transform);
		if (pCallBack != null)
		{
			pCallBack();
		}
	}

	void PlayEntry(Transform pTransform)
	{
		GUIAnimator lAnimator = pTransform.GetComponent<GUIAnimator>();
		if (lAnimator != null && lAnimator._GUIAnimationState != null && lAnimator._GUIAnimationState.Length > 0)
		{
			pTransform.localPosition = lAnimator._GUIAnimationState[lAnimator._GUIAnimationState.Length - 1]._Position;
		}
		for (int i = 0; i < pTransform.childCount; i++)
		{
			PlayEntry(pTransform.GetChild(i));
		}
	}
}
