using UnityEngine;

/// <summary>
/// Bridge to the phone's native side (Platform.NativeSide): ads, game services, rating,
/// notifications, mic opt-out and quit. Answers come back as (type, data, status), status being
/// "true" or "false".
/// </summary>
public class ExternalInterfaceHandler : MonoBehaviour
{
	public delegate void ReceivedCallBack(eEXTERNAL_REQ_TYPE pReqType, string pData, string pStatus);

	public static ExternalInterfaceHandler Instance;

	public eEXTERNAL_Build_Type BuildType;
	public eEXTERNAL_BackGround_FullAds ExternalBackGroundAds;

	public bool IsMicOn
	{
		get { return Platform.NativeSide.MicOn; }
	}

	public bool IsUserSignedIn
	{
		get { return Platform.NativeSide.SignedIn; }
	}

	void Awake()
	{
		// Kept over scene loads; a second copy removes itself.
		if (Instance != null && Instance != this)
		{
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void SendRequest(eEXTERNAL_REQ_TYPE pReqType, string pData = "", ReceivedCallBack pCallBack = null)
	{
		var lAnswer = Platform.NativeSide.Request(pReqType.ToString(), pData);
		if (pCallBack != null)
		{
			pCallBack(pReqType, lAnswer.Data, lAnswer.Status ? "true" : "false");
		}
	}

	public void SendNotification(int pId, int pDelaySeconds, string pTitle, string pMessage, Color32 pColor, bool pSound,
		bool pVibrate, bool pLights, string pBigIcon, NotificationExecuteMode pMode)
	{
		Platform.NativeSide.Notify(pId, pDelaySeconds, pTitle, pMessage);
	}
}

public enum eEXTERNAL_REQ_TYPE
{
	InitExternalSDK,
	Initialize,
	SignIn,
	SignOut,
	Show_Banner_Top_Ads,
	Hide_Banner_Ads,
	Show_FullScreen_Ads,
	Show_Video_Ads,
	Show_Score,
	Show_Achievement,
	Send_Score,
	Send_Achievement,
	RateApplication,
	MicStatus,
	ApplicationQuit
}

public enum eEXTERNAL_Build_Type
{
	Free,
	Premium,
	Custom,
	CustomWithQuit,
	CustomWithIAP,
	FreeWithOutIAP,
	FreeWithAlphonso
}

public enum eEXTERNAL_BackGround_FullAds
{
	Activate,
	Deactivate
}

public enum NotificationExecuteMode
{
	Inexact
}
