using UnityEngine;
using System;
using PlayFab;
using PlayFab.ClientModels;

/// <summary>
/// PlayFab login and the player's cloud-saved data (_UserData), kept on the device between syncs.
/// </summary>
public class CPlayFabHelper
{
	private static CPlayFabHelper mInstance;
	public static CPlayFabHelper Instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = new CPlayFabHelper();
			}
			return mInstance;
		}
	}

	public CPlayFabUserData _UserData = new CPlayFabUserData();
	public bool _IsLoggedIn;
	public string _PlayFabId;

	/// <summary>
	/// Sets the title and reloads _UserData from the device.
	/// </summary>
	public void Initialize(string pTitleId)
	{
		PlayFabSettings.TitleId = pTitleId;
		_UserData.Initialize();
	}

	/// <summary>
	/// Logs in with pCustomId, creating the account if needed. The callback gets "new account" for
	/// a new one, "existing account" for an older one, or false and the error text.
	/// </summary>
	public void Login(Action<bool, string> pCallBack, string pCustomId)
	{
		var lRequest = new LoginWithCustomIDRequest { TitleId = PlayFabSettings.TitleId, CustomId = pCustomId, CreateAccount = true };
		PlayFabClientAPI.LoginWithCustomID(lRequest, (result) => {
			_IsLoggedIn = true;
			_PlayFabId = result.PlayFabId;
			if (pCallBack != null) pCallBack(true, result.NewlyCreated ? "new account" : "existing account");
		}, (error) => {
			_IsLoggedIn = false;
			Debug.Log("PlayFab login failed: " + error.ErrorMessage);
			if (pCallBack != null) pCallBack(false, error.ErrorMessage);
		});
	}
}
