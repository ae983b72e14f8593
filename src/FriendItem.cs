/*
 * Swaps to the active background when this object's name equals the current player's id.
 */
using UnityEngine;
using UnityEngine.UI;

public class FriendItem:MonoBehaviour
{
	public FBPlayerInfo _scrFriendInfo ;
	public GameObject _ActiveBG;
	public GameObject _NotActiveBG;
	 void Awake()
	{
		if(transform.name == CFBHelper.Instance.PlayerInfo.id)
		{
			_NotActiveBG.SetActive (false);
			_ActiveBG.SetActive (true);
			
		}
	}
}
