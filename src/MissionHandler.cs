/*
 * Keeps an ordered table of mission sets, each a pack of goals, and saves progress in PlayerPrefs.
 * Start restores progress through GetMissionData and then tints a bar material by that progress.
 * During play, MissionUpdate (reached through CheckMissionStatsAtGamePlay) checks each goal of the
 * active set against a public counter chosen by the goal's type; no method here changes those
 * counters. A goal that passes its check goes through UpdateMission, which marks it done and runs
 * a two-stage timed pop-up. SetDataAtEveryBall and SetMissionData write the goal flags back, and
 * SetMissionData also moves to the next set once every goal is done.
 */
using UnityEngine;

public class MissionHandler : MonoBehaviour
{
    /// <summary>
    /// The set at index _TotalCompletedMissionCount is the one being played, and every method
    /// indexes it and its _MissionPack without bounds checks.
    /// </summary>
    public Mission[] _Mission;
    /// <summary>
    /// Holds both the number of fully finished sets and the index of the active set; GetMissionData
    /// keeps it at or below _Mission.Length - 1.
    /// </summary>
    public int _TotalCompletedMissionCount;

    public bool _FirstMission;
    public bool _SecondMission;
    public bool _ThirdMission;

    /// <summary>
    /// Read by the Mission_One, Mission_Two and Mission_Three checks.
    /// </summary>
    public int _iOneRuns;
    public int _iTwoRuns;
    public int _iThreeRuns;

    /// <summary>
    /// Read by the Mission_One_OverAll, Mission_Two_OverAll and Mission_Three_OverAll checks.
    /// </summary>
    public int _TotalOneRuns;
    public int _TotalTwoRuns;
    public int _TotalThreeRuns;

    public int _TotalOneRunsOverAll;
    public int _TotalTwoRunsOverAll;
    public int _TotalThreeRunsOverAll;

    public static MissionHandler Instance;
    /// <summary>
    /// _TotalBall is read by both the Mission_Overs check and the Mission_Perefect_OutCount check;
    /// it is also the ball limit for Mission_Score_In_BallCount.
    /// </summary>
    public int _Score;
    public int _TotalBall;
    public int _TotalSix;
    public int _TotalFour;
    public int _ContinuallySix;
    public int _ContinuallyFour;

    public int _NoRunCount;
    public int _ScoreOverAll;
    public int OverOverAll;
    public int _SixOverAll;
    public int _FourOverAll;


    /// <summary>
    /// Read by the Score, Over, Six and Four "OverAll" mission types.
    /// </summary>
    public int _TotalGameScore;
    public int _TotalBallCount;
    public int _TotalSixCount;
    public int _TotalFourCount;

    public bool _AnimationInGameOver;
    public GamePlayCanvas _sGamePlayCanvas;

    public Material _FillingBar;

    public float _BarValue = 5;
    public float _BarMaxValue = 20;

    /// <summary>
    /// Start overwrites this through BatsPowerStats, so the initializer only applies before Start.
    /// </summary>
    public float _AlphaValue = 0.1f;
    void Awake()
    {
        // Assigned in Awake, before any Start runs, so other components' Start methods can already
        // reach the handler.
        Instance = this;
    }
    void Start()
    {
        // Must come first: BatsPowerStats reads _TotalCompletedMissionCount, which GetMissionData
        // restores.
        GetMissionData();
        BatsPowerStats();
    }

    void BatsPowerStats()
    {
        // The float cast avoids integer division; for example, 3 finished sets give (3 + 1) / 20 =
        // 0.2, where integer division would give 0.
        _AlphaValue = ((float)_TotalCompletedMissionCount + 1) / 20;

        // Keeps the material's RGB and sets alpha to 0.5 plus progress: 3 finished sets give 0.7,
        // and 9 give 0.5 + 0.5 = 1.0.
        _FillingBar.color = new Vector4(_FillingBar.color.r, _FillingBar.color.g, _FillingBar.color.b, 0.5f + _AlphaValue);
    }

    /// <summary>
    /// Every check method takes the same arguments: pValue is the counter, pMissionSet and
    /// pMissionCount pick the goal, and pBasevalue matters only for MissionScoreInBallCount. Most
    /// checks pass once the counter reaches _MissionCount.
    /// </summary>
    public void MissionScore(int pValue, int pBasevalue, int pMissionSet, int pMissionCount)
    {
        if (pValue >= _Mission[pMissionSet]._MissionPack[pMissionCount]._MissionCount)
        {
            UpdateMission(pMissionSet, pMissionCount, true);
        }
    }
    public void MissionOvers(int pValue, int pBasevalue, int pMissionSet, int pMissionCount)
    {
        if (pValue >= _Mission[pMissionSet]._MissionPack[pMissionCount]._MissionCount)
        {
            UpdateMission(pMissionSet, pMissionCount, true);
        }
    }
    /// <summary>
    /// Uses equality, so this passes only on a call made while the count is exactly the target; if
    /// the count moves past it between calls, later calls never pass.
    /// </summary>
    public void MissionPerefectOutCount(int pValue, int pBasevalue, int pMissionSet, int pMissionCount)
    {
        if (pValue == _Mission[pMissionSet]._MissionPack[pMissionCount]._MissionCount)
        {
            UpdateMission(pMissionSet, pMissionCount, true);
        }
    }
    /// <summary>
    /// Needs both a high enough score and few enough balls; for example, with a target of 30 in 12
    /// balls, 31 runs after 10 balls passes, but 31 runs after 14 balls does not.
    /// </summary>
    public void MissionScoreInBallCount(int pValue, int pBasevalue, int pMissionSet, int pMissionCount)
    {
        if (pValue >= _Mission[pMissionSet]._MissionPack[pMissionCount]._MissionCount && pBasevalue <= _Mission[pMissionSet]._MissionPack[pMissionCount]._MissionCountBase)
        {
            UpdateMission(pMissionSet, pMissionCount, true);
        }
    }
    public void MissionSix(int pValue, int pBasevalue, int pMissionSet, int pMissionCount)
    {
        if (pValue >= _Mission[pMissionSet]._MissionPack[pMissionCount]._MissionCount)
        {
            UpdateMission(pMissionSet, pMissionCount, true);
        }
    }
    public void MissionFour(int pValue, int pBasevalue, int pMissionSet, int pMissionCount)
    {
        if (pValue >= _Mission[pMissionSet]._MissionPack[pMissionCount]._MissionCount)
        {
            UpdateMission(pMissionSet, pMissionCount, true);
        }
    }

    public void MissionSixContinually(int pValue, int pBasevalue, int pMissionSet, int pMissionCount)
    {
        if (pValue >= _Mission[pMissionSet]._MissionPack[pMissionCount]._MissionCount)
        {
            UpdateMission(pMissionSet, pMissionCount, true);
        }
    }
    public void MissionFourContinually(int pValue, int pBasevalue, int pMissionSet, int pMissionCount)
    {
        if (pValue >= _Mission[pMissionSet]._MissionPack[pMissionCount]._MissionCount)
        {
            UpdateMission(pMissionSet, pMissionCount, true);
        }
    }
    /// <summary>
    /// Uses equality, like MissionPerefectOutCount.
    /// </summary>
    public void MissionNoRunBallCount(int pValue, int pBasevalue, int pMissionSet, int pMissionCount)
    {
        if (pValue == _Mission[pMissionSet]._MissionPack[pMissionCount]._MissionCount)
        {
            UpdateMission(pMissionSet, pMissionCount, true);
        }
    }
    public void MissionScoreOverAll(int pValue, int pBasevalue, int pMissionSet, int pMissionCount)
    {
        if (pValue >= _Mission[pMissionSet]._MissionPack[pMissionCount]._MissionCount)
        {
            UpdateMission(pMissionSet, pMissionCount, true);
        }
    }
    public void MissionOverOverAll(int pValue, int pBasevalue, int pMissionSet, int pMissionCount)
    {
        if (pValue >= _Mission[pMissionSet]._MissionPack[pMissionCount]._MissionCount)
        {
            UpdateMission(pMissionSet, pMissionCount, true);
        }
    }
    public void MissionSixOverAll(int pValue, int pBasevalue, int pMissionSet, int pMissionCount)
    {
        if (pValue >= _Mission[pMissionSet]._MissionPack[pMissionCount]._MissionCount)
        {
            UpdateMission(pMissionSet, pMissionCount, true);
        }
    }
    public void MissionFourOverAll(int pValue, int pBasevalue, int pMissionSet, int pMissionCount)
    {
        if (pValue >= _Mission[pMissionSet]._MissionPack[pMissionCount]._MissionCount)
        {
            UpdateMission(pMissionSet, pMissionCount, true);
        }
    }
    public void MissionOne(int pValue, int pBasevalue, int pMissionSet, int pMissionCount)
    {
        if (pValue >= _Mission[pMissionSet]._MissionPack[pMissionCount]._MissionCount)
        {
            UpdateMission(pMissionSet, pMissionCount, true);
        }
    }
    public void MissionTwo(int pValue, int pBasevalue, int pMissionSet, int pMissionCount)
    {
        if (pValue >= _Mission[pMissionSet]._MissionPack[pMissionCount]._MissionCount)
        {
            UpdateMission(pMissionSet, pMissionCount, true);
        }
    }
    public void MissionThree(int pValue, int pBasevalue, int pMissionSet, int pMissionCount)
    {
        if (pValue >= _Mission[pMissionSet]._MissionPack[pMissionCount]._MissionCount)
        {
            UpdateMission(pMissionSet, pMissionCount, true);
        }
    }

    public void MissionOneOverAll(int pValue, int pBasevalue, int pMissionSet, int pMissionCount)
    {
        if (pValue >= _Mission[pMissionSet]._MissionPack[pMissionCount]._MissionCount)
        {
            UpdateMission(pMissionSet, pMissionCount, true);
        }
    }
    public void MissionTwoOverAll(int pValue, int pBasevalue, int pMissionSet, int pMissionCount)
    {
        if (pValue >= _Mission[pMissionSet]._MissionPack[pMissionCount]._MissionCount)
        {
            UpdateMission(pMissionSet, pMissionCount, true);
        }
    }
    public void MissionThreeOverAll(int pValue, int pBasevalue, int pMissionSet, int pMissionCount)
    {
        if (pValue >= _Mission[pMissionSet]._MissionPack[pMissionCount]._MissionCount)
        {
            UpdateMission(pMissionSet, pMissionCount, true);
        }
    }

    /// <summary>
    /// Saves each goal of the active set as "CurrentFirstMission"+index (1 done, 0 not) and counts
    /// the finished ones for the advance check below.
    /// </summary>
    public void SetMissionData()
    {
        int mMissionCount = 0;

        for (int i = 0; i < _Mission[_TotalCompletedMissionCount]._MissionPack.Length; i++)
        {
            if (_Mission[_TotalCompletedMissionCount]._MissionPack[i]._Completed)
            {
                PlayerPrefs.SetInt("CurrentFirstMission" + i, 1);
                mMissionCount++;


            }
            else
            {
                PlayerPrefs.SetInt("CurrentFirstMission" + i, 0);
            }
        }


        // Only a fully completed set advances progress, and only while a next set exists; partial
        // progress stays in the per-goal keys.
        if (mMissionCount == _Mission[_TotalCompletedMissionCount]._MissionPack.Length && _TotalCompletedMissionCount < _Mission.Length - 1)
        {
            Debug.Log("Go Next");
            // From here on, the index points at the new set, so the key reset below uses the new
            // set's pack length.
            _TotalCompletedMissionCount++;

            // This class only ever sets the flag to true; it never clears it.
            _AnimationInGameOver = true;

            PlayerPrefs.SetInt("TotalMissionSetCompleted", _TotalCompletedMissionCount);

            GameHandler.instance.ResetAtOneMission();

            // Only keys below the new pack's length are zeroed, which is the range GetMissionData
            // reads back.
            for (int i = 0; i < _Mission[_TotalCompletedMissionCount]._MissionPack.Length; i++)
            {
                PlayerPrefs.SetInt("CurrentFirstMission" + i, 0);
            }
        }
    }


    /// <summary>
    /// Writes the same per-goal keys as SetMissionData but never changes the set index, so the next
    /// GetMissionData call gets back the goals met so far.
    /// </summary>
    public void SetDataAtEveryBall()
    {
        int mMissionCount = 0;

        for (int i = 0; i < _Mission[_TotalCompletedMissionCount]._MissionPack.Length; i++)
        {
            if (_Mission[_TotalCompletedMissionCount]._MissionPack[i]._Completed)
            {
                PlayerPrefs.SetInt("CurrentFirstMission" + i, 1);
                mMissionCount++;
            }
            else
            {
                PlayerPrefs.SetInt("CurrentFirstMission" + i, 0);
            }
        }
    }

    public void GetMissionData()
    {
        // Missing key returns 0, so a fresh install starts at the first set; a count past the
        // table keeps the last set.
        _TotalCompletedMissionCount = Mathf.Min(PlayerPrefs.GetInt("TotalMissionSetCompleted"), _Mission.Length - 1);

        // Every goal in the sets before the active one is set to done, because reaching set N
        // means sets 0 to N-1 were finished.
        for (int i = 0; i < _TotalCompletedMissionCount; i++)
        {
            for (int j = 0; j < _Mission[i]._MissionPack.Length; j++)
            {
                _Mission[i]._MissionPack[j]._Completed = true;
            }
        }

        // The saved keys then decide each goal of the active set: 0 or a missing key clears it, 1
        // sets it, and any other value leaves the Inspector value. For example, keys 1 and 0 on a
        // two-goal set mark only the first goal done.
        for (int i = 0; i < _Mission[_TotalCompletedMissionCount]._MissionPack.Length; i++)
        {
            if (PlayerPrefs.GetInt("CurrentFirstMission" + i) == 0)
            {
                _Mission[_TotalCompletedMissionCount]._MissionPack[i]._Completed = false;
            }
            else if (PlayerPrefs.GetInt("CurrentFirstMission" + i) == 1)
            {
                if (!_Mission[_TotalCompletedMissionCount]._MissionPack[i]._Completed)
                {
                    _Mission[_TotalCompletedMissionCount]._MissionPack[i]._Completed = true;
                }
            }
        }
    }
    public void CheckMissionStatsAtGamePlay()
    {
        MissionUpdate();
    }
    void OnApplicationQuit()
    {
    }
    public void UpdateMission(int pMissionSet, int pMissionCount, bool pCompleted)
    {
        // The guard lets only the first completion of a goal show the pop-up; MissionUpdate keeps
        // calling checks every time, so already-done goals pass through here without effect.
        if (!_Mission[pMissionSet]._MissionPack[pMissionCount]._Completed)
        {
            _Mission[pMissionSet]._MissionPack[pMissionCount]._Completed = true;
            _sGamePlayCanvas._sMissionMovement._eDirection = MissionMovement.eDirection.Down;
            Debug.Log("Misssion Completed");
            _sGamePlayCanvas._gMissionBar.SetActive(true);

            string mString = _Mission[pMissionSet]._MissionPack[pMissionCount]._MissionName.ToString();
            Debug.Log(mString.Length);
            float mbasevalue = 0.5f;
            // Longer names get a smaller text scale: 12 characters give 0.5 + 1 = 1.5, 24 give
            // 1.0, and very long names approach 0.5. An empty name gives 12f / 0, which in float
            // math is infinity, not an exception.
            float mMaxvalue = mbasevalue + (12f / mString.Length);
            Debug.Log("mMaxvalue " + mMaxvalue);
            // The height is 0.67 of the width and depth scale, so 1.5 becomes 1.5 × 1.005.
            _sGamePlayCanvas._tMissionText.transform.localScale = new Vector3(mMaxvalue, mMaxvalue * 0.67f, mMaxvalue);
            _sGamePlayCanvas._tMissionText.text = mString.ToUpper();
            // The pop-up slides down, turns after 2 s, and hides 2 s later; a second completion
            // inside that window retargets the same bar and restarts those timers.
            CancelInvoke("ChangeDirection");
            // Invoke and CancelInvoke find methods by their name string, so these strings must
            // match the method names exactly, spelling included.
            CancelInvoke("DisableMisssionPopUp");
            Invoke("ChangeDirection", 2.0f);
        }
    }

    /// <summary>
    /// Second stage of the pop-up: sends the bar back up, then sets the hide two seconds later.
    /// </summary>
    void ChangeDirection()
    {
        _sGamePlayCanvas._sMissionMovement._eDirection = MissionMovement.eDirection.Up;
        Invoke("DisableMisssionPopUp", 2.0f);
    }
    /// <summary>
    /// Final stage: hides the bar and clears its text, so an old name cannot show the next time the
    /// bar appears.
    /// </summary>
    void DisableMisssionPopUp()
    {
        _sGamePlayCanvas._gMissionBar.SetActive(false);
        _sGamePlayCanvas._tMissionText.text = string.Empty;
    }
    /// <summary>
    /// Lowers alpha by 0.1 each call on this object's own renderer; Renderer.material gives that
    /// renderer its own material instance. It needs a Renderer on the same GameObject.
    /// </summary>
    void UpdateData()
    {
        Color full = GetComponent<Renderer>().material.color;
        full.a = full.a - 0.1f;
        GetComponent<Renderer>().material.SetColor("_Color", full);
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Only the active set is checked. Each goal is sent by type to its check with the matching
    /// counter, and a type with no case is skipped.
    /// </summary>
    public void MissionUpdate()
    {
        for (int i = 0; i < _Mission[_TotalCompletedMissionCount]._MissionPack.Length; i++)
        {
            switch (_Mission[_TotalCompletedMissionCount]._MissionPack[i]._eMissionType)
            {
                case eMissionType.Mission_Score:
                    {
                        MissionScore(_Score, 1, _TotalCompletedMissionCount, i);
                        break;
                    }
                case eMissionType.Mission_Overs:
                    {
                        MissionOvers(_TotalBall, 1, _TotalCompletedMissionCount, i);
                        break;
                    }
                case eMissionType.Mission_Perefect_OutCount:
                    {
                        MissionPerefectOutCount(_TotalBall, 1, _TotalCompletedMissionCount, i);
                        break;
                    }
                case eMissionType.Mission_Score_In_BallCount:
                    {
                        MissionScoreInBallCount(_Score, _TotalBall, _TotalCompletedMissionCount, i);
                        break;
                    }
                case eMissionType.Mission_Six:
                    {
                        MissionSix(_TotalSix, 1, _TotalCompletedMissionCount, i);
                        break;
                    }
                case eMissionType.Mission_Four:
                    {
                        MissionFour(_TotalFour, 1, _TotalCompletedMissionCount, i);
                        break;
                    }
                case eMissionType.Mission_Six_Continually:
                    {
                        MissionSixContinually(_ContinuallySix, 1, _TotalCompletedMissionCount, i);
                        break;
                    }
                case eMissionType.Mission_Four_Continually:
                    {
                        MissionFourContinually(_ContinuallyFour, 1, _TotalCompletedMissionCount, i);
                        break;
                    }
                case eMissionType.Mission_Score_OverAll:
                    {
                        MissionScoreOverAll(_TotalGameScore, 1, _TotalCompletedMissionCount, i);
                        break;
                    }
                case eMissionType.Mission_Over_OverAll:
                    {
                        MissionOverOverAll(_TotalBallCount, 1, _TotalCompletedMissionCount, i);
                        break;
                    }
                case eMissionType.Mission_Six_OverAll:
                    {
                        MissionSixOverAll(_TotalSixCount, 1, _TotalCompletedMissionCount, i);
                        break;
                    }
                case eMissionType.Mission_Four_OverAll:
                    {
                        MissionFourOverAll(_TotalFourCount, 1, _TotalCompletedMissionCount, i);
                        break;
                    }
                case eMissionType.Mission_One:
                    {
                        MissionOne(_iOneRuns, 1, _TotalCompletedMissionCount, i);
                        break;
                    }
                case eMissionType.Mission_Two:
                    {
                        MissionTwo(_iTwoRuns, 1, _TotalCompletedMissionCount, i);
                        break;
                    }
                case eMissionType.Mission_Three:
                    {
                        MissionThree(_iThreeRuns, 1, _TotalCompletedMissionCount, i);
                        break;
                    }
                case eMissionType.Mission_One_OverAll:
                    {
                        MissionOneOverAll(_TotalOneRuns, 1, _TotalCompletedMissionCount, i);
                        break;
                    }
                case eMissionType.Mission_Two_OverAll:
                    {
                        MissionTwoOverAll(_TotalTwoRuns, 1, _TotalCompletedMissionCount, i);
                        break;
                    }
                case eMissionType.Mission_Three_OverAll:
                    {
                        MissionThreeOverAll(_TotalThreeRuns, 1, _TotalCompletedMissionCount, i);
                        break;
                    }
                case eMissionType.Mission_OverFour:
                    {
                        // Mission_OverFour and Mission_OverSix use MissionThreeOverAll's plain
                        // at-least check and feed it GameHandler's own counters instead of this
                        // class's.
                        MissionThreeOverAll(GameHandler.instance._OverFour, 1, _TotalCompletedMissionCount, i);
                        break;
                    }
                case eMissionType.Mission_OverSix:
                    {
                        MissionThreeOverAll(GameHandler.instance._OverSix, 1, _TotalCompletedMissionCount, i);
                        break;
                    }

            }
        }

    }
}
