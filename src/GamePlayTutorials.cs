using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Tutorial screen that only runs the shared GUI entry setup.
/// </summary>
public class GamePlayTutorials : GUIItemsManager     //Derived From Base Class Of  GUIItemsManager
{
    void Start()
    {
        BeginEntry();        //Invokes Base Class Method
    }

    void Update()
    {

    }
}
