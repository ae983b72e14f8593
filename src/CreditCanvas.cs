/*
 * Drives the credits screen: a BackButton selection or Escape closes it through GuiHandler, and a
 * MoreGamesButton selection opens an external page.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CreditCanvas : GUIItemsManager
{
	public GameObject _MoreGamesButton;

    public override void OnSelectedEvent(GUIItem pItem)
    {
        base.OnSelectedEvent(pItem);
        // Routes on the selected object's name, so renaming these objects in the scene stops their
        // handling; other names do nothing here.
        switch (pItem.name)
        {
            case "BackButton":
                GuiHandler.instance.CloseCreditsScreen();
                break;
            case "MoreGamesButton":
                Application.OpenURL("https://moregames.example/developer");
                Debug.Log("Open Url");
                break;
        }
    }

    void Start()
    {
        BeginEntry();
        // Hides the more-games button for the three custom build types; every other build type
        // keeps it as set in the scene.
        if (ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom || ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.CustomWithQuit || ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.CustomWithIAP)
        {
            _MoreGamesButton.SetActive(false);
        }

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            GuiHandler.instance.CloseCreditsScreen();
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);
        }
    }
}
