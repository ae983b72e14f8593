/*
 * Runs the multiplier pop-up. Player controls are off while it is open, and it either closes with
 * double scoring off or requests a video ad whose success turns double scoring on.
 */
using UnityEngine;

/// <summary>
/// This class updates the Multiplier pop up page and shows video ads to double the user's points.
/// </summary>
public class MultiplierCanvas : GUIItemsManager
{
	/// <summary>
	/// Item Handling.
	/// </summary>
	/// <param name="pItem">P item.</param>
	public override void OnSelectedEvent(GUIItem pItem)
	{
		base.OnSelectedEvent(pItem);
		SoundHandler.instance.ButtonSound();
		switch (pItem.name)
		{
		case "CloseButton":
			GuiHandler.instance.LoadBowlerDetailsCanvas ();
			GameHandler.instance._bDoubleScore = false;
			PlayerHandler.instance._ControlsPlay = true;
			break;
		case "VideoAdButton":
			// ShowVideoAds receives the result, and the id 1 is passed through to the external
			// layer.
			ExternalInterfaceHandler.Instance.SendRequest (eEXTERNAL_REQ_TYPE.Show_Video_Ads, "1", ShowVideoAds);
			break;
		}
	}

	void Awake()
	{
		PlayerHandler.instance._ControlsPlay = false;
	}

	void Start()
	{
		BeginEntry ();
	}

	void ShowVideoAds(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus)
	{
        Debug.Log("ShowVideoAds().....Data Received..." + receivedStatus);
		if (reqType != eEXTERNAL_REQ_TYPE.Show_Video_Ads)
		{
            Debug.Log("ShowVideoAds()....Invalid received Data");
			return;
		}

		// Only the exact status true grants the bonus; any other status loads no screen and leaves
		// controls disabled.
		if (receivedStatus == "true")
		{
			GameHandler.instance._MutiplerBallCount = 0;
			GuiHandler.instance.LoadBowlerDetailsCanvas ();
			GameHandler.instance._bDoubleScore = true;
			GuiHandler.instance.UpdateMultiplerValue ();
			PlayerHandler.instance._ControlsPlay = true;
		}
	}

	void Update()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			GuiHandler.instance.LoadBowlerDetailsCanvas ();
			GameHandler.instance._bDoubleScore = false;
		}
	}
}
