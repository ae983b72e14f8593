using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Loads canvas prefabs by name as children of this object and keeps track of the loaded ones.
/// </summary>
public class ScreenManager : MonoBehaviour
{
	public GameObject[] _Prefabs;

	private List<GameObject> mLoaded = new List<GameObject>();

	/// <summary>
	/// A canvas already loaded is only shown again, so its state (a match in progress) is kept.
	/// </summary>
	public void LoadGUIItemManager(string pName)
	{
		GameObject lCanvas = FindLoaded(pName);
		if (lCanvas != null)
		{
			lCanvas.SetActive(true);
			return;
		}
		for (int i = 0; i < _Prefabs.Length; i++)
		{
			if (_Prefabs[i] != null && _Prefabs[i].name == pName)
			{
				// The template is switched off while copied so that the copy wakes up with its
				// name and parent already set.
				bool lActive = _Prefabs[i].activeSelf;
				_Prefabs[i].SetActive(false);
				lCanvas = Instantiate(_Prefabs[i]);
				_Prefabs[i].SetActive(lActive);
				lCanvas.name = pName;
				lCanvas.transform.SetParent(transform);
				mLoaded.Add(lCanvas);
				lCanvas.SetActive(true);
				return;
			}
		}
		Debug.LogError("ScreenManager: no prefab named " + pName);
	}

	public void RemoveGUIItemManager(string pName)
	{
		GameObject lCanvas = FindLoaded(pName);
		if (lCanvas != null)
		{
			mLoaded.Remove(lCanvas);
			Destroy(lCanvas);
		}
	}

	public GUIItemsManager GetGUIItemManagerWithName(string pName)
	{
		GameObject lCanvas = FindLoaded(pName);
		return lCanvas != null ? lCanvas.GetComponent<GUIItemsManager>() : null;
	}

	public void SetEnable(bool pEnable)
	{
		for (int i = 0; i < mLoaded.Count; i++)
		{
			mLoaded[i].SetActive(pEnable);
		}
	}

	GameObject FindLoaded(string pName)
	{
		// Canvases destroyed from elsewhere are dropped.
		mLoaded.RemoveAll(lCanvas => lCanvas == null);
		return mLoaded.Find(lCanvas => lCanvas.name == pName);
	}
}
