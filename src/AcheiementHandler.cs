/*
 * Checks game statistics against a list of achievement thresholds and asks
 * ExternalInterfaceHandler to report each threshold that is met. MissionCheck walks
 * _AcheiementPack in order. For each entry it reads the matching statistic from GameHandler,
 * DataHandler or MissionHandler and passes it, with the entry's index, to a per-type method. That
 * method compares the value with the entry's _MissionCount and, when it passes, sends a
 * Send_Achievement request named by the one-based index. Instance is assigned in Start, so other
 * scripts can reach it only after that, and every server reply goes to an empty callback.
 */
using UnityEngine;

public class AcheiementHandler : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start; stays null until this component's Start has run.
    /// </summary>
    public static AcheiementHandler Instance;
    
    #region _ENUM_
    /// <summary>
    /// Kinds of statistic an entry can track; MissionCheck handles only some of them.
    /// </summary>
    public enum eMissionType { Mission_Score, Mission_Overs, Mission_Perefect_OutCount, Mission_Score_In_BallCount, Mission_Six, Mission_Four, Mission_Six_Continually,Mission_Four_Continually,Mission_Score_OverAll,Mission_Over_OverAll, Mission_Six_OverAll, Mission_Four_OverAll, Mission, GamePlayCount };
    #endregion

    /// <summary>
    /// One configured achievement; its position in _AcheiementPack also fixes the identifier sent
    /// to the server.
    /// </summary>
    [System.Serializable]
    public class AcheiementPack
    {
        public eMissionType _eMissionType;
        /// <summary>
        /// Target that the checked value is compared with in the Achievement methods below.
        /// </summary>
        public int _MissionCount;
        public int _MissionCountBase;
    }
    /// <summary>
    /// Ordered list set in the Inspector; index 0 is reported as "1", index 1 as "2" and so on, so
    /// reordering entries changes which achievement each one unlocks.
    /// </summary>
    public AcheiementPack[] _AcheiementPack;
    void Start()
    {
        Instance = this;
    }
    void Update()
    {
        
    }
    #region _Mission Pack
    /// <summary>
    /// Empty body, so calling it has no effect.
    /// </summary>
    public void AcheiementMissionPack()
    { 
    }
    /// <summary>
    /// Evaluates every entry once per call. Nothing here records which achievements were already
    /// sent, so each call repeats the request for every entry still at or past its target.
    /// </summary>
    public void MissionCheck()
    {
        for (int j = 0; j < _AcheiementPack.Length; j++)
        {
            // Mission_Overs, Mission_Perefect_OutCount, Mission_Score_In_BallCount, Mission_Six,
            // Mission_Four, Mission_Four_Continually and Mission_Score_OverAll have no case here,
            // so entries of those types send nothing.
            switch (_AcheiementPack[j]._eMissionType)
            {
                #region _Mission_Score_

                case eMissionType.Mission_Score:
            // Uses the larger of the stored best score and this game's total, so a record from an
            // earlier game still counts; for example, best 150 and current 40 checks 150, and
            // equal values take the else branch with the same number.
            if (DataHandler.BestScore > GameHandler.instance._iTotalScore)
            {
                AchievementScore(DataHandler.BestScore, _AcheiementPack[j]._MissionCount, j);
            }
            else
            {
                    AchievementScore(GameHandler.instance._iTotalScore, _AcheiementPack[j]._MissionCount, j);
            }

            break;
        #endregion

                #region _Mission_Six_Continually_

                case eMissionType.Mission_Six_Continually:
            AchievementSixContinually(GameHandler.instance._MaximumContinuallySix, _AcheiementPack[j]._MissionCount, j);
            break;
        #endregion

                #region _Mission_Over_OverAll_

                case eMissionType.Mission_Over_OverAll:
            AchievementOverOverAll(GameHandler.instance._iTotalBallFacedAll, _AcheiementPack[j]._MissionCount, j);

            break;
        #endregion

                #region _Mission_Six_OverAll_

                case eMissionType.Mission_Six_OverAll:
            AchievementSixOverAll(GameHandler.instance._iTotalSixHittedAll, _AcheiementPack[j]._MissionCount, j);
            break;
        #endregion

                #region _Mission_Four_OverAll_

                case eMissionType.Mission_Four_OverAll:
            AchievementSixOverAll(GameHandler.instance._iTotalFourHittedAll, _AcheiementPack[j]._MissionCount, j);
            break;
        #endregion

                #region _Mission_

                // Reads MissionHandler.Instance, so that singleton must exist when an entry of
                // this type is checked.
                case eMissionType.Mission:
            AchievementMission(MissionHandler.Instance._TotalCompletedMissionCount, _AcheiementPack[j]._MissionCount, j);
            break;
        #endregion

                #region _ GamePlayCount _

                case eMissionType.GamePlayCount:
                    AchievementGamePlayCount(GameHandler.instance._iTotalMatch, _AcheiementPack[j]._MissionCount, j);
            break;
        #endregion
            }
        }

    }
    /// <summary>
    /// Sends GameHandler's current total score, as a decimal string, in a Send_Score request; the
    /// reply goes to the same empty callback.
    /// </summary>
    public void AchievementUpdate(int pValue)
    {

        string pPackName = pValue.ToString();
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Score, GameHandler.instance._iTotalScore.ToString(), new ExternalInterfaceHandler.ReceivedCallBack(SignInCallBack));
    }

    #endregion

    #region _One By One Pack
    /// <summary>
    /// Pattern shared by the threshold methods below: the entry at p_AcheiementCount supplies the
    /// target, and a value at or above it sends Send_Achievement. For example, index 2 with
    /// _MissionCount 50 and pValue 50 sends "3", while pValue 49 sends nothing.
    /// </summary>
    public void AchievementScore(int pValue, int pBasevalue, int p_AcheiementCount)
    {
        // An index outside _AcheiementPack throws IndexOutOfRangeException before any request is
        // made.
        if (pValue >= _AcheiementPack[p_AcheiementCount]._MissionCount)
        {
            // One-based identifier derived from the array position, not from the mission type.
            string pPackName = (p_AcheiementCount + 1).ToString();
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement, pPackName, new ExternalInterfaceHandler.ReceivedCallBack(SignInCallBack));
        }
    }
    public void AchievementOvers(int pValue, int pBasevalue, int p_AcheiementCount)
    {
        if (pValue >= _AcheiementPack[p_AcheiementCount]._MissionCount)
        {
            string pPackName = (p_AcheiementCount + 1).ToString();
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement, pPackName, new ExternalInterfaceHandler.ReceivedCallBack(SignInCallBack));
        }
    }
    /// <summary>
    /// Unlike the threshold methods this needs an exact match: with _MissionCount 3, a value of 3
    /// sends the request but 4 does not.
    /// </summary>
    public void AchievementPerefectOutCount(int pValue, int pBasevalue, int p_AcheiementCount)
    {
        if (pValue == _AcheiementPack[p_AcheiementCount]._MissionCount)
        {
            string pPackName = (p_AcheiementCount + 1).ToString();
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement, pPackName, new ExternalInterfaceHandler.ReceivedCallBack(SignInCallBack));
        }
    }
    public void AchievementScoreInBallCount(int pValue, int pBasevalue, int p_AcheiementCount)
    {
        if (pValue >= _AcheiementPack[p_AcheiementCount]._MissionCount)
        {
            string pPackName = (p_AcheiementCount + 1).ToString();
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement, pPackName, new ExternalInterfaceHandler.ReceivedCallBack(SignInCallBack));
        }
    }
    public void AchievementSix(int pValue, int pBasevalue, int p_AcheiementCount)
    {
        if (pValue >= _AcheiementPack[p_AcheiementCount]._MissionCount)
        {
            string pPackName = (p_AcheiementCount + 1).ToString();
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement, pPackName, new ExternalInterfaceHandler.ReceivedCallBack(SignInCallBack));
        }
    }
    public void AchievementFour(int pValue, int pBasevalue, int p_AcheiementCount)
    {
        if (pValue >= _AcheiementPack[p_AcheiementCount]._MissionCount)
        {
            string pPackName = (p_AcheiementCount + 1).ToString();
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement, pPackName, new ExternalInterfaceHandler.ReceivedCallBack(SignInCallBack));
        }
    }
    public void AchievementSixContinually(int pValue, int pBasevalue, int p_AcheiementCount)
    {
        if (pValue >= _AcheiementPack[p_AcheiementCount]._MissionCount)
        {
            string pPackName = (p_AcheiementCount + 1).ToString();
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement, pPackName, new ExternalInterfaceHandler.ReceivedCallBack(SignInCallBack));
        }
    }
    public void AchievementFourContinually(int pValue, int pBasevalue, int p_AcheiementCount)
    {
        if (pValue >= _AcheiementPack[p_AcheiementCount]._MissionCount)
        {
            string pPackName = (p_AcheiementCount + 1).ToString();
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement, pPackName, new ExternalInterfaceHandler.ReceivedCallBack(SignInCallBack));
        }
    }
    /// <summary>
    /// Exact-match check like AchievementPerefectOutCount, so a value that overshoots the target
    /// never sends.
    /// </summary>
    public void AchievementNoRunBallCount(int pValue, int pBasevalue, int p_AcheiementCount)
    {
        if (pValue == _AcheiementPack[p_AcheiementCount]._MissionCount)
        {
            string pPackName = (p_AcheiementCount + 1).ToString();
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement, pPackName, new ExternalInterfaceHandler.ReceivedCallBack(SignInCallBack));
        }
    }
    public void AchievementScoreOverAll(int pValue, int pBasevalue, int p_AcheiementCount)
    {
        if (pValue >= _AcheiementPack[p_AcheiementCount]._MissionCount)
        {
            string pPackName = (p_AcheiementCount + 1).ToString();
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement, pPackName, new ExternalInterfaceHandler.ReceivedCallBack(SignInCallBack));
        }
    }
    public void AchievementOverOverAll(int pValue, int pBasevalue, int p_AcheiementCount)
    {
        if (pValue >= _AcheiementPack[p_AcheiementCount]._MissionCount)
        {
            string pPackName = (p_AcheiementCount + 1).ToString();
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement, pPackName, new ExternalInterfaceHandler.ReceivedCallBack(SignInCallBack));
        }
    }
    public void AchievementSixOverAll(int pValue, int pBasevalue, int p_AcheiementCount)
    {
        if (pValue >= _AcheiementPack[p_AcheiementCount]._MissionCount)
        {
            string pPackName = (p_AcheiementCount + 1).ToString();
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement, pPackName, new ExternalInterfaceHandler.ReceivedCallBack(SignInCallBack));
        }
    }
    public void AchievementFourOverAll(int pValue, int pBasevalue, int p_AcheiementCount)
    {
        if (pValue >= _AcheiementPack[p_AcheiementCount]._MissionCount)
        {
            string pPackName = (p_AcheiementCount + 1).ToString();
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement, pPackName, new ExternalInterfaceHandler.ReceivedCallBack(SignInCallBack));
        }
    }
    public void AchievementMission(int pValue, int pBasevalue, int p_AcheiementCount)
    {
        if (pValue >= _AcheiementPack[p_AcheiementCount]._MissionCount)
        {
            string pPackName = (p_AcheiementCount + 1).ToString();
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement, pPackName, new ExternalInterfaceHandler.ReceivedCallBack(SignInCallBack));
        }
    }
    public void AchievementGamePlayCount(int pValue, int pBasevalue, int p_AcheiementCount)
    {
        if (pValue >= _AcheiementPack[p_AcheiementCount]._MissionCount)
        {
            string pPackName = (p_AcheiementCount + 1).ToString();
            ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Achievement, pPackName, new ExternalInterfaceHandler.ReceivedCallBack(SignInCallBack));
        }
    }
    #endregion

    #region _GEt DataBack From Server_Calling_
    /// <summary>
    /// Receives the response to every request sent from this class; the body is empty, so status
    /// and data are discarded and a failed request is not retried.
    /// </summary>
    void SignInCallBack(eEXTERNAL_REQ_TYPE pReqType, string pData, string pStatus)
	{
	}
	#endregion
}
