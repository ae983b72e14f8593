/*
 * Handles the profile setup screen, where the player types a name or logs in with Facebook before
 * going on to the menu. Start runs the base entry sequence, and button presses come through
 * OnSelectedEvent. The Facebook button shows a loading bar for two seconds. Once the helper
 * reports a session, it loads the menu, chains the leaderboard and non-playing friend loads with
 * 50 friends each, sets DataHandler.FaceBookLogin and stores the "FBLogin" flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProfileDetailCanvas : GUIItemsManager 
{
	public GameObject _GoRHBBtnNormal;
	public GameObject _GoLHBBtnNormal;

	public Text _TPlayerName;
	public InputField _IInputfield;
	public GameObject _ContinueButton;
	public GameObject _FbLoginButton;
	public GameObject _LoadingBar;

	void Start ()
	{
		ChangeBatsMan();

		BeginEntry();
		BeginEntry(OnEntryComplete);
	}

	private void OnEntryComplete()
	{
		if(!CFBHelper.Instance.IsFBEnabled)
			return;
	}

	void SetFbFriendPanelAtLoadEvent()
	{
		if(CFBHelper.Instance.IsFBLoggedIn)
		{
			GuiHandler.instance.RestorePopUp();
		}
	}

	void OnDestroy()
	{
	}

	/// <summary>
	/// Hides login and shows Continue, then shows login again only when no session exists;
	/// FaceBookLogin becomes 1 either way.
	/// </summary>
	private void SetFbFriendPanel()
	{
		_FbLoginButton.SetActive(false);
		_ContinueButton.SetActive(true);
		DataHandler.FaceBookLogin=1;
		if(!CFBHelper.Instance.IsFBLoggedIn)
		{
			_FbLoginButton.SetActive(true);
            Debug.Log("LOGIN");
		}
	}

	public override void OnSelectedEvent( GUIItem pItem )
	{
		base.OnSelectedEvent(pItem);
		switch(pItem.name)
		{
        case "LoginButton":
        // The bar is shown before the login call and hides itself 2 seconds later through Invoke,
        // whatever the login outcome.
        EnableLoadingPage();
            CFBHelper.Instance.LogIn(FBLoginCallBack);
			 break;
		case "RHBBtnNormal":
			OnRightHandBtn();
			break;
		case "LHBBtnNormal":
			OnLeftHandBtn();
			break;
		case "ContinueButton":
			GuiHandler.instance.LoadMenuScreen();
			break;
		}
	}
	private void FBLoginCallBack(string pResponse)
	{
		
		// pResponse is not read; the helper's login state decides.
		if(CFBHelper.Instance.IsFBLoggedIn)
		{

      GuiHandler.instance.LoadMenuScreen();

      CFBHelper.Instance.LoadFBLeaderBoardFriends(FBLeaderboardFriendsCallBack, 50);
			
			GuiHandler.instance.RestorePopUp();

			_FbLoginButton.SetActive(false);
			_ContinueButton.SetActive(true);
			DataHandler.FaceBookLogin=1;
			// After a Facebook login the current player name is set to the fixed text "Player".
			DataHandler.CurrentPlayerName = "Player";
      if(!CFBHelper.Instance.IsFBLoggedIn)
      {
        _FbLoginButton.SetActive(true);
              Debug.Log("LOGIN");
      }

        PlayerPrefs.SetInt("FBLogin", 1);

		}

        // "Login" is set to 1 on every callback, logged in or not, while "FBLogin" is set only
        // inside the logged-in branch.
        PlayerPrefs.SetInt("Login", 1);
	}

	private void FBLeaderboardFriendsCallBack(string pResponse)
	{
		// Only "true" starts the non-playing friends load.
		if(pResponse.Equals("true"))
		{
			CFBHelper.Instance.LoadNonPlayingFriends(FBNonPlayingFriendsCallBack, 50);
		}
	}

	private void FBNonPlayingFriendsCallBack(string pResponse)
	{
	}

	void OnRightHandBtn()
	{
		ChangeBatsMan();
	}
	
	void OnLeftHandBtn()
	{
		ChangeBatsMan();
	}

	void ChangeBatsMan()
	{
	}

	public void OnNameChange()
	{
		_TPlayerName.text=_IInputfield.text;
		DataHandler.CurrentPlayerName=_IInputfield.text;

		// && binds tighter than ||, so Continue turns on for a non-empty name other than the
		// prompt text, or whenever FaceBookLogin is 1, even if the name is empty.
		if(DataHandler.CurrentPlayerName.Length > 0 
		   && DataHandler.CurrentPlayerName != "ENTER YOUR NAME HERE"
		   || DataHandler.FaceBookLogin==1)
			_ContinueButton.SetActive(true);
		else
			_ContinueButton.SetActive(false);
	}

	public void OnCompleteEditing()
	{
		// Updates only the label; DataHandler keeps the value that OnNameChange stored.
		_TPlayerName.text = _IInputfield.text;
		 Debug.Log("Player name from data handler:" + DataHandler.PlayerName);
	}

	private void EnableLoadingPage() {
		_LoadingBar.SetActive(true);
		Invoke ("DisableLoadingPage", 2.0f);
	}
	void DisableLoadingPage() {
		_LoadingBar.SetActive(false);
	}
}
