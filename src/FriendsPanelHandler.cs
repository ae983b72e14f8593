/*
 * Builds a scrolling friends list from CFBHelper's combined list and sends invite and challenge
 * requests through CFBHelper. AddfriendInPanelList clones one item per friend. SetFriendItemInfo
 * then fills each item and names it after the friend's id. SetPanelsPosition staggers the items,
 * and SetScrollPanelHeight sizes and places the holder. These must run in that order because
 * mTempRectTransform carries the last item's rect between the last two steps. The invite and
 * challenge handlers remember the chosen item so their callbacks can disable its button when the
 * response is "true", and ClearLoadedFriends destroys the items so the list can be rebuilt.
 */
using System.Collections.Generic ;
using UnityEngine ;
using UnityEngine.UI ;


public class FriendsPanelHandler : MonoBehaviour
{

	/// <summary>
	/// Prefab cloned once per friend; its children Name, ScoreValue, InviteButton and Image are
	/// looked up by these exact names.
	/// </summary>
	[SerializeField]
	private GameObject mpGoFbFriendItem;
	
	[SerializeField]
	private Transform mTrFbFriendsListHolder;
	
	[SerializeField]
	private Vector3 mV3FbFriendItemPos;
	
	[SerializeField]
	private Vector3 mV3FbFriendItemScale;
	
	/// <summary>
	/// Vertical step per list index, so item i moves by i times this value from its start position.
	/// </summary>
	[SerializeField]
	private int miFriendItemYDiff;
	
	[SerializeField]
	private GameObject mGoSelectAllButton;
	
	
	/// <summary>
	/// Tracked item transforms in the same order as CFBHelper's combined list, so index i of each
	/// refers to the same friend.
	/// </summary>
	[SerializeField]
	private List<Transform>  mTrFriendItemList = new List <Transform>();
	
	private Transform mTrFriendItem;

	private float mfmultiplier;
	
	private List<FBPlayerInfo> mFreinditemInfo = new List <FBPlayerInfo> ();
	 
	private Transform mInvitedFriend;
	
	/// <summary>
	/// Shared scratch reference: SetPanelsPosition leaves the last item's rect here, which
	/// SetScrollPanelHeight reads before pointing it at the holder.
	/// </summary>
	private RectTransform mTempRectTransform;
	
	public float fYHeight;
	public float SlotSize;
	
	public float Spacing;
	private int PlayerNo;
	
	private Vector2 mTempAnchoredPosition=new Vector2(0,0);
	/// <summary>
	/// Holder heights for one and for seven items; LinearRelationValue draws a straight line
	/// through these two points for any item count.
	/// </summary>
	private float mNeedHeightFor1Panel=50f;
	private float mNeedHeightFor7Panel=725f;

	private Transform mChallengedFriend ;

	
	//Seelct Lsit Call
	public void OnSelectedFriend(Transform mSelectedFriend)
	{
		// Stored so the asynchronous callback knows which item's button to update.
		mInvitedFriend = mSelectedFriend;
		string InviteID = null ;
		// The item's object name holds the friend id set in SetFriendItemInfo; if no non-playing
		// friend matches, InviteID stays null.
		foreach(FBPlayerInfo i in CFBHelper.Instance.NonPlayingFriendsList)
		{
			if(i.id.Equals(mInvitedFriend.name))
			{
				InviteID = i.id ;
				break ;
			}
		}
		
		InviteID = "," + InviteID;
		
		FbInviteData data = new FbInviteData()
		{
			message = "It's time to dunk the basketballs",
			to = new List <string> ()
			{
				(InviteID.ToString())
			},
			filters = null,
			excludeIds = null,
			maxRecipients = (CFBHelper.Instance.NonPlayingFriendsList.Count),
			data = "Dunk the Basket",
			title = "BasketBall Street Hero!",
			RedirectUrl = "https://play.google.com/store/apps/details?id=com.example.basketballstreethero"

		} ;
		
		// The callback runs when CFBHelper reports back, and it acts on whatever mInvitedFriend
		// holds at that moment.
		CFBHelper.Instance.SendInviteToFriends(data,OnInvitecallBack);
	}
	
	private void OnInvitecallBack(string pResp)
	{
		// Only the exact string "true" counts as success; any other response leaves the button
		// unchanged.
		if(pResp.Equals("true"))
		{
			mInvitedFriend.Find("InviteButton").gameObject.GetComponent<Button>().interactable=false;
			mInvitedFriend.Find("InviteButton").GetComponentInChildren<Text>().text = "Invited" ;
		}
		
		
	}
	
	public void AddfriendInPanelList()
	{
		Debug.Log("Combine List : "+CFBHelper.Instance.CombinedFriendsList.Count);
		
		for(int i=0 ; i<CFBHelper.Instance.CombinedFriendsList.Count ;i++)
		{
			mTrFriendItem =  Instantiate(mpGoFbFriendItem).transform;
			mTrFriendItem.SetParent(mTrFbFriendsListHolder);
			SetFriendItemRectTransform(mTrFriendItem.GetComponent<RectTransform>());
			
			// Caps the tracked list at the friend count, so only that many items get info and
			// positions.
			if(mTrFriendItemList.Count < CFBHelper.Instance.CombinedFriendsList.Count)
			{
				mTrFriendItemList.Add(mTrFriendItem);
			}
			
		}
		
		SetFriendItemInfo();
	}
	private void SetPanelsPosition()
	{
		
		for(int i =0 ; i < mTrFriendItemList.Count ; i++)
		{
			
			mTempRectTransform = mTrFriendItemList[i].GetComponent<RectTransform>();
			// Each item shifts by its index times miFriendItemYDiff; for example, with a step of
			// -100 the item at index 2 moves down 200.
			mTempAnchoredPosition.Set(mTempRectTransform.anchoredPosition.x, mTempRectTransform.anchoredPosition.y + (miFriendItemYDiff*i));
			mTempRectTransform.anchoredPosition = mTempAnchoredPosition;
		}
		
		SetScrollPanelHeight();
		
	}
	
	private void SetScrollPanelHeight()
	{
		// Reads the last item's rect before the variable is reused for the holder; with no item
		// fYHeight keeps its value.
		if(mTrFriendItemList.Count > 0)
			fYHeight = mTempRectTransform.rect.y;
		
		mTempRectTransform = mTrFbFriendsListHolder.GetComponent<RectTransform>();
		// Example: four items give a slope of (725-50)/6 = 112.5 and a height of 112.5*3+50 =
		// 387.5.
		float height = LinearRelationValue(1,mNeedHeightFor1Panel,7,mNeedHeightFor7Panel,mTrFriendItemList.Count);
		mTempRectTransform.SetSizeWithCurrentAnchors( RectTransform.Axis.Vertical, height);
		
		// Offsets the holder around slot PlayerNo, setting PlayerNo slot sizes against half of the
		// holder height minus Spacing.
		if(PlayerNo>=mTrFriendItemList.Count/2)
			fYHeight+=(PlayerNo*SlotSize)-((mTempRectTransform.rect.height-Spacing)/2);
		else
			fYHeight-=((mTempRectTransform.rect.height-Spacing)/2)-(PlayerNo*SlotSize);
		mTempRectTransform.anchoredPosition =new Vector2(mTempRectTransform.anchoredPosition.x,fYHeight);
		
	}
	
	private  void SetFriendItemRectTransform(RectTransform pRectObj)
	{
		// localPosition also sets z, and anchoredPosition then places the item relative to its
		// anchors.
		pRectObj.localPosition = mV3FbFriendItemPos;
		pRectObj.anchoredPosition = mV3FbFriendItemPos;
		pRectObj.localScale = mV3FbFriendItemScale;
	}
	
	private float  LinearRelationValue(float initXValue,float initYValue,float finalXValue,float finalYValue,float CurrentXValue)
	{
		// Straight line through (initX, initY) and (finalX, finalY); a CurrentXValue outside that
		// range is extrapolated, not clamped.
		float slope = (finalYValue - initYValue) / (finalXValue - initXValue);
		float Value = slope * (CurrentXValue - initXValue) + initYValue;
		return Value;
	}
	
	private void SetFriendItemInfo()
	{
	
		for(int i=0 ; i<mTrFriendItemList.Count ; i++)
		{
			// Naming the item by friend id lets the invite and challenge handlers identify the
			// friend from the clicked transform.
			mTrFriendItemList[i].name = CFBHelper.Instance.CombinedFriendsList[i].id;
			string Username = CFBHelper.Instance.CombinedFriendsList[i].Name ;
			// Only the first word is shown, e.g. "Sam Lee" becomes "Sam".
			string[] TempArray = Username.Split(' ');
			string firstword = TempArray[0];
			
			mTrFriendItemList[i].Find("Name").GetComponent<Text>().text = firstword;
			
			// Registered friends show their score and lose the invite button; others keep the
			// prefab's score text and button.
			if(CFBHelper.Instance.CombinedFriendsList[i].IsRegistered)
			{
				
				mTrFriendItemList[i].Find("ScoreValue").GetComponent<Text>().text = CFBHelper.Instance.CombinedFriendsList[i].Score.ToString();
				mTrFriendItemList[i].Find("InviteButton").gameObject.SetActive(false);
			}
			
			mTrFriendItemList[i].gameObject.SetActive(true);
			
			// Image loading runs as a coroutine on this component, so it stops if this object is
			// deactivated or destroyed.
			StartCoroutine(CFBHelper.Instance.CombinedFriendsList[i].LoadImage(mTrFriendItemList[i].Find("Image").GetComponent<Image>()));
		}
		
		SetPanelsPosition();
	}
	
	//Group Invite
	public void OnSelectedInviteAll()
	{
		// The array has one slot more than there are friends, and all slots are joined with commas
		// into a single recipient string.
		string[] FriendList = new string[CFBHelper.Instance.NonPlayingFriendsList.Count+1];
		
		for(int i=0 ; i<CFBHelper.Instance.NonPlayingFriendsList.Count ; i++)
		{
			FriendList.SetValue(CFBHelper.Instance.NonPlayingFriendsList[i].id,i);
		}
		
		string InviteID = string.Join(",", FriendList);
		
		FbInviteData data = new FbInviteData()
		{
			message = "It's time to dunk the basketballs",
			to = new List <string> ()
			{
				(InviteID.ToString())
			},
			filters = null,
			excludeIds = null,
			maxRecipients = (CFBHelper.Instance.NonPlayingFriendsList.Count),
			data = "Dunk the Basket",
			title = "BasketBall Street Hero!",
			RedirectUrl = "https://play.google.com/store/apps/details?id=com.example.basketballstreethero"

		} ;
		
		CFBHelper.Instance.SendInviteToFriends(data,OnInviteAllCallBack);
		
	}
	
	private void OnInviteAllCallBack(string pResp)
	{
		// On success every tracked item's invite button is disabled, including those already
		// hidden for registered friends.
		if(pResp.Equals("true"))
		{
			for(int i=0 ; i<mTrFriendItemList.Count ; i++)
			{
			mTrFriendItemList[i].Find("InviteButton").gameObject.GetComponent<Button>().interactable=false;
			mTrFriendItemList[i].Find("InviteButton").GetComponentInChildren<Text>().text = "Invited" ;
			}
			
		}
	}
	
	//LeaderBoardpanel
	public void OnChallengedFriend(Transform mChallengFriend)
	{
		// Matches the item's name against the leaderboard list rather than the non-playing list.
		mChallengedFriend = mChallengFriend;
		string ChallengeID = null ;
		foreach(FBPlayerInfo i in CFBHelper.Instance.LeaderBoardList)
		{
			if(i.id.Equals(mChallengedFriend.name))
			{
				ChallengeID = i.id ;
				break ;
			}
		}
		
		ChallengeID = "," + ChallengeID;
		
		FbInviteData data = new FbInviteData()
		{
			message = "Made a Score of ",
			to = new List <string> ()
			{
				(ChallengeID.ToString())
			},
			filters = null,
			excludeIds = null,
			maxRecipients = (CFBHelper.Instance.LeaderBoardList.Count),
			data = "How best you can do",
			title = "BasketBall Street Hero!",
			RedirectUrl = "https://play.google.com/store/apps/details?id=com.example.basketballstreethero"

		} ;
		
		CFBHelper.Instance.SendInviteToFriends(data,OnChallengeCallBack);
	}
	
	private void OnChallengeCallBack(string pResp)
	{
		if(pResp.Equals("true"))
		{
			mChallengedFriend.Find("SendButton").GetComponent<Button>().interactable=false;
			mChallengedFriend.Find("SendButton").GetComponentInChildren<Text>().text = "Challenged" ;
			mChallengedFriend.Find("SendButton").GetComponentInChildren<Text>().fontSize = 12 ;
		}
	}
	
	
	public void ClearLoadedFriends()
    {
    // Destroys every tracked item and empties the list, so a later AddfriendInPanelList starts
    // from zero.
    for(int i=0 ; i<mTrFriendItemList.Count; i++){
	Destroy(mTrFriendItemList[i].gameObject);
		
		}
		
	 mTrFriendItemList.Clear();
	
	

}
}
