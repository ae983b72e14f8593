/*
 * Holds a serialized bar object; its Start and Update do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissioncanvasBar : GUIItemsManager
{
    [SerializeField]
    private GameObject _Bar;

    void Start()
    {
    }

    void Update()
    {
        
    }
}
