using UnityEngine;

/// <summary>
/// A button of a canvas. Selecting it tells the nearest GUIItemsManager above it, which tells the
/// buttons apart by GameObject name.
/// </summary>
public class GUIItem : MonoBehaviour
{
	public void OnClick()
	{
		// Walks up from this object, as GetComponentInParent does, to the first canvas manager.
		Transform lParent = transform;
		while (lParent != null)
		{
			GUIItemsManager lManager = lParent.GetComponent<GUIItemsManager>();
			if (lManager != null)
			{
				lManager.OnSelectedEvent(this);
				return;
			}
			lParent = lParent.parent;
		}
	}
}
