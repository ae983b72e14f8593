// Stand-in for the phone's native side that ExternalInterfaceHandler talks to: banner, full-screen
// and rewarded-video ads, game-services sign-in, leaderboard and achievements, the rate dialog,
// local notifications, the mic opt-out and quit. Each request is logged and kept; the answer is
// worked out from the request and what is kept here.
using System.Collections.Generic;
using UnityEngine;

namespace Platform
{
	public static class NativeSide
	{
		public static readonly List<KeyValuePair<string, string>> Requests = new List<KeyValuePair<string, string>>();
		public static readonly List<string> Achievements = new List<string>();
		public static readonly List<string> Notifications = new List<string>();
		public static bool SignedIn;
		public static bool MicOn = true;

		/// <summary>
		/// pType is the name of the eEXTERNAL_REQ_TYPE value. Sign-in, sign-out and mic requests
		/// answer with the state they leave; a rewarded video reports that it was watched.
		/// </summary>
		public static (string Data, bool Status) Request(string pType, string pData)
		{
			Requests.Add(new KeyValuePair<string, string>(pType, pData));
			bool lStatus = true;
			switch (pType)
			{
			case "SignIn":
				SignedIn = true;
				break;
			case "SignOut":
				SignedIn = false;
				lStatus = false;
				break;
			case "MicStatus":
				MicOn = pData == "1";
				lStatus = MicOn;
				break;
			case "Send_Achievement":
				Achievements.Add(pData);
				lStatus = SignedIn;
				break;
			case "Send_Score":
			case "Show_Score":
			case "Show_Achievement":
				lStatus = SignedIn;
				break;
			case "ApplicationQuit":
				Debug.Log("Platform: " + pType);
				Application.Quit();
				return (pData, true);
			}
			Debug.Log("Platform: " + pType + " \"" + pData + "\" -> " + lStatus);
			return (pData, lStatus);
		}

		public static void Notify(int pId, int pDelaySeconds, string pTitle, string pMessage)
		{
			Notifications.Add(pId + " in " + pDelaySeconds + " s: " + pTitle + " - " + pMessage);
			Debug.Log("Platform: notification " + Notifications[Notifications.Count - 1]);
		}

		/// <summary>
		/// Back to a fresh device, for the host starting another session in the same process.
		/// </summary>
		public static void Reset()
		{
			Requests.Clear();
			Achievements.Clear();
			Notifications.Clear();
			SignedIn = false;
			MicOn = true;
		}
	}
}
