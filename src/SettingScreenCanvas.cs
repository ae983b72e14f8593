/*
 * Runs the settings screen. On start it syncs the Facebook, Gp sign-in and sound toggle pairs with
 * the current state, and for the Custom build types it shows the title and hides the custom
 * buttons. It then routes each button press, by the pressed item's name, to a handler. Each toggle
 * pair is kept exclusive by turning one object on and its partner off. Sign-in and mic requests go
 * through ExternalInterfaceHandler, and their callbacks refresh the visible pair from the
 * handler's state. Facebook login and logout keep their flags in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class SettingScreenCanvas : GUIItemsManager
{
		public Text _TBestScore;
		public GameObject _LoginButton;

		public GameObject _PlayerStats;

		// UI holder for player profile pic
		public Image _FaceBookUserPics;
		// UI holder  for player facebook name
		public Text _TFaceBookUserName;

		// test int
		int testint;
		// test text
		public Text _text;
		public GameObject _FbInviteFriendPanelBg;
		// facebook login button
		public GameObject _FbLoginButton;
		public GameObject _FbInviteFriendPanel;
		public GUIAnimator 		_SelectionPanelAnimator;
		[SerializeField]
		private int miFbFriendNo;
		private int mLoadedFriendsCount;
		public FriendsPanelHandler _sFriendsPanelHandler;
		public string _TitleId;
		public GameObject _GORightHandActive;
		public GameObject _GoLefthandActive;
		public GameObject _GoLeftHandNormal;
		public GameObject _GoRightHandNormal;
		public GameObject _GoSoundOn;
		public GameObject _GoSoundOff;
		public GameObject _GoFbLogin;
		public GameObject _GoFbLogOut;

		public GameObject _GoGpLogin;
		public GameObject _GoGpLogOut;

		public GameObject _Title;

		public GameObject[] mCustomButtons;

		public GameObject _OptOutOn;
		public GameObject _OptOutOff;

		void Start()
		{
				// BeginEntry is called twice: first with no callback, then with OnEntryComplete
				// passed as the completion callback.
				BeginEntry (null);
				CheckFaceBookStatus ();
				UpdateGooglePlayStatus ();
				ChangeBatsMan ();
				BeginEntry (OnEntryComplete);
				// A missing SoundStatus key reads as 0, so the on-button is shown. Any value other
				// than 0 or 1 leaves both objects as they were set in the scene.
				int mStatus = PlayerPrefs.GetInt ("SoundStatus");
				if (mStatus == 1) {
						// sound on
						_GoSoundOff.SetActive (true);
						_GoSoundOn.SetActive (false);
				} else if (mStatus == 0) {
						_GoSoundOn.SetActive (true);
						_GoSoundOff.SetActive (false);
				}

				CustomConditions ();

				if (ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.FreeWithAlphonso){
						// Polls the mic state every 0.5 seconds, starting at once, so the opt-out
						// pair keeps following IsMicOn while this screen exists.
						InvokeRepeating("SetMicButtonStatus", 0f, 0.5f);
				}

		}

		void CustomConditions ()
		{
				// Only Custom, CustomWithQuit and CustomWithIAP show the title and hide every
				// entry of mCustomButtons. The other listed types hide the title, and an unlisted
				// type changes nothing.
				switch (ExternalInterfaceHandler.Instance.BuildType) {
				case eEXTERNAL_Build_Type.Free:
					_Title.SetActive (false);

						break;

				case eEXTERNAL_Build_Type.Premium:
					_Title.SetActive (false);
						
						break;
				
				case eEXTERNAL_Build_Type.Custom:
					CustomDisable ();
							_Title.SetActive(true);
						
						break;
				
				case eEXTERNAL_Build_Type.CustomWithQuit:
					CustomDisable ();
							_Title.SetActive(true);
						
						break;

				case eEXTERNAL_Build_Type.CustomWithIAP:
					CustomDisable ();
							_Title.SetActive(true);
						
						break;

						
				case eEXTERNAL_Build_Type.FreeWithOutIAP:
					_Title.SetActive (false);
						
						break;

				case eEXTERNAL_Build_Type.FreeWithAlphonso:
					_Title.SetActive (false);
						
						break;
				default:
							break;
				}

		}
		void CustomDisable()
		{
			for (int i=0; i<mCustomButtons.Length; i++)
			{
					mCustomButtons [i].gameObject.SetActive (false);
			}
		}
		void DisableGoogle()
		{
				// Hides all but the last four entries of mCustomButtons. With four or fewer
				// entries the loop body never runs.
				for (int i=0; i<mCustomButtons.Length - 4; i++)
				{
						mCustomButtons [i].gameObject.SetActive (false);
				}
		}

		void OnEntryComplete ()
		{
				// When Facebook is disabled, neither the login button nor the invite panel is
				// touched here.
				if (!CFBHelper.Instance.IsFBEnabled)
						return;
				SetFbFriendPanel ();

				if (CFBHelper.Instance.IsFBLoggedIn) {
				}
		}

		void OnLogInCall ()
		{
				SetFbFriendPanel ();
				SetFbFriendPanelAtLoadEvent ();
		}



		void CallBackFunction ()
		{

		}

		void NewFriendsCallBack ()
		{

		}

		void SetFbFriendPanel ()
		{
				// Both objects are switched off first, then exactly one is enabled: the login
				// button when logged out, the invite panel when logged in.
				_FbLoginButton.SetActive (false);
				_FbInviteFriendPanel.SetActive (false);
				if (!CFBHelper.Instance.IsFBLoggedIn) {
						_FbLoginButton.SetActive (true);
				} else
						_FbInviteFriendPanel.SetActive (true);
		}
		// if begins with restore popup
		void SetFbFriendPanelAtLoadEvent ()
		{
				if (!CFBHelper.Instance.IsFBLoggedIn) {
						_FbInviteFriendPanel.SetActive (true);
						GuiHandler.instance.RestorePopUp ();
				}
		}



		void OnDestroy ()
		{
	  
		}

		public override void OnSelectedEvent (GUIItem pItem)
		{
				base.OnSelectedEvent (pItem);
		
				SoundHandler.instance.ButtonSound (1);
				// Dispatch uses the pressed GameObject's name. A button whose scene name does not
				// match one of these strings falls through to the default case and does nothing
				// beyond the click sound.
				switch (pItem.name) {
				case "BackButton":
						GuiHandler.instance.LoadMenuScreen ();
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty,null);

						break;
			
				case "SoundButtonOn":
						SetSoundButton (true);
						SoundHandler.instance.SoundVolumeSet ();
						break;
			
				case "SoundButtonOff":
						SetSoundButton (false);
						SoundHandler.instance.SoundVolumeSet ();
						break;
			
				case "RHBBtnNormal":
						OnRightHandBtn ();
						break;

				case "LHBBtnNormal":
						OnLeftHandBtn ();
						break;
			
				case "FbLoginButton":
						CFBHelper.Instance.LogIn (FBLoginCallBack);
			
						break;

				case "FbLogoutButton":
						FaceBookLogOut ();
						break;

				case "GpLoginButton":
					// Sign-in and sign-out share SignInCallBack, which ignores the received status
					// and rereads IsUserSignedIn.
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.SignIn, string.Empty, SignInCallBack);
						break;

				case "GpLogoutButton":
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.SignOut, string.Empty, SignInCallBack);
						break;

				case "CreditsViewButton":
						GuiHandler.instance.LoadCreditsScreen ();
						break;
				
				case "OptOutOn":
					// OptOutOn sends "1" and OptOutOff sends "0". MicCallback ignores the result
					// and rereads IsMicOn.
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.MicStatus, "1",MicCallback);
						break;
				
				case "OptOutOff":
					ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.MicStatus, "0", MicCallback);
						break;
			
				case "PrivacyPolicyViewButton":
						Application.OpenURL ("http://studio.example/privacy-policy/");
						break;

				default:
						break;
				}
		}

	void MicCallback(eEXTERNAL_REQ_TYPE requestType,string requestedID, string result)
	{
		SetMicButtonStatus ();
	}

	void SetMicButtonStatus ()
	{
		bool mIsMicTurnedOn = ExternalInterfaceHandler.Instance.IsMicOn;
		Debug.Log (mIsMicTurnedOn);
		
		// Mic on shows _OptOutOff and mic off shows _OptOutOn, so the visible button is the one
		// that would change the current state.
		if (mIsMicTurnedOn)
		{
			_OptOutOff.gameObject.SetActive(true);
			_OptOutOn.gameObject.SetActive(false);
		}
		else
		{
			_OptOutOff.gameObject.SetActive(false);
			_OptOutOn.gameObject.SetActive(true);
		}

		
		
	}
		void FBLoginCallBack (string pResponse)
		{
				// Acts only if the helper now reports a login; otherwise the UI is left unchanged.
				// On success it shows the invite panel, asks for 10 leaderboard friends and stores
				// FBLogin = 1.
				if (CFBHelper.Instance.IsFBLoggedIn) {
						_FbLoginButton.SetActive (false);
						_FbInviteFriendPanel.SetActive (true);
				CFBHelper.Instance.LoadFBLeaderBoardFriends(FBLeaderboardFriendsCallBack,10);
						GuiHandler.instance.RestorePopUp ();
						PlayerPrefs.SetInt ("FBLogin", 1);
				}
		}

		void FBLeaderboardFriendsCallBack (string pResponse)
		{
				// Non-playing friends, again 10, are requested only when the response is exactly
				// the string "true".
				if (pResponse.Equals ("true"))
						CFBHelper.Instance.LoadNonPlayingFriends (FBNonPlayingFriendsCallBack, 10);
		}

		void FBNonPlayingFriendsCallBack (string pResponse)
		{
				
		}



		void FaceBookLogOut ()
		{
				// Does nothing when Facebook is disabled or not logged in. Otherwise it logs out
				// with no callback, shows the login button again and resets NeedRestore and
				// FBLogin to 0.
				if (!CFBHelper.Instance.IsFBEnabled)
						return;
				if (CFBHelper.Instance.IsFBLoggedIn) {

						CFBHelper.Instance.LogOut (null);
						_FbLoginButton.SetActive (true);
						_FbInviteFriendPanel.SetActive (false);

						PlayerPrefs.SetInt ("NeedRestore", 0);
						PlayerPrefs.SetInt ("FBLogin", 0);
				}
		}

		void ChangeBatsMan ()
		{
		}

		void OnRightHandBtn ()
		{
				ChangeBatsMan ();
		}

		void OnLeftHandBtn ()
		{
				ChangeBatsMan ();
		}

		void SetSoundButton (bool pValue)
		{
				// Uses the same mapping as Start: storing 1 shows the off-button, storing 0 shows
				// the on-button. The caller runs SoundVolumeSet after the value is stored.
				if (pValue == true) {
						PlayerPrefs.SetInt ("SoundStatus", 1);
						_GoSoundOff.SetActive (true);
						_GoSoundOn.SetActive (false);
				} else {
						PlayerPrefs.SetInt ("SoundStatus", 0);
						_GoSoundOn.SetActive (true);
						_GoSoundOff.SetActive (false);
				}
		}
		/**
		 * Facebbok Login Status 
		 * facebook log in button activated 0
		 * facebook log in button deactivated 1
		 */
		void CheckFaceBookStatus ()
		{
				// FbStatus is stored as 0 when logged out and 1 when logged in, matching the
				// visible button pair.
				if (!CFBHelper.Instance.IsFBLoggedIn) {
						_GoFbLogin.SetActive (true);
						_GoFbLogOut.SetActive (false);
						PlayerPrefs.SetInt ("FbStatus", 0);
				} else {
						_GoFbLogOut.SetActive (true);
						_GoFbLogin.SetActive (false);
			PlayerPrefs.SetInt ("FbStatus", 1);
				}
		}

		void UpdateGooglePlayStatus()
		{
			if (ExternalInterfaceHandler.Instance.IsUserSignedIn)
			{
				_GoGpLogin.SetActive (false);
				_GoGpLogOut.SetActive (true);
			}
			else
			{
				_GoGpLogin.SetActive (true);
				_GoGpLogOut.SetActive (false);
			}
		}


	void SignInCallBack(eEXTERNAL_REQ_TYPE reqType,string requestedId,string receivedStatus)
		{
			UpdateGooglePlayStatus ();
		}

		void Update ()
		{
				// Escape returns to the menu and hides banner ads, the same as BackButton, except
				// while the restore screen is flagged as open.
				if (Input.GetKeyDown (KeyCode.Escape) && !GuiHandler.instance._RestoreScreen) {
						GuiHandler.instance.LoadMenuScreen ();
						ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Hide_Banner_Ads, string.Empty,null);
				}
		}
}
