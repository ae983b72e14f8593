/*
 * Runs once when the loading scene starts: sets up the external SDK, waits three seconds, signs
 * in, schedules a notification and loads the next level based on whether the tutorial is done.
 */
using UnityEngine;

public class LoadingScene : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		// Initialises the SDK, hides banner ads and switches background full-screen ads off before
		// the delayed sign-in.
		ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.InitExternalSDK, string.Empty, null);

		ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty, null);
		ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Deactivate;
        // Invoke calls by method name, so renaming LoadGamePlay breaks the call without a compile
        // error.
        Invoke ("LoadGamePlay", 3f);
    }
    void LoadGamePlay()
    {
		ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.Initialize, string.Empty, null);
		// The scene changes only inside the sign-in callback.
		ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.SignIn, string.Empty, new ExternalInterfaceHandler.ReceivedCallBack (SignInCallBack));
	}

	void SignInCallBack(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus)
    {
		  // Notification id 1000; the delay argument 60*60*24 equals 86400.
		  ExternalInterfaceHandler.Instance.SendNotification (1000, 60 * 60 * 24, "Crowd is waiting for you to Cheer!!", "Get back and Hit SIX!!",
	              new Color32(0xff, 0x44, 0x44, 0xff), true, false, true, string.Empty, NotificationExecuteMode.Inexact);
		// A Tutorials value of 0 loads level 2 and 1 loads level 1; any other value leaves this
		// scene loaded.
		switch (PlayerPrefs.GetInt ("Tutorials"))         
		{
		case 0:
			Application.LoadLevel(2);
			break;
		case 1:
			Application.LoadLevel(1);
			break;

		}
	}
}
