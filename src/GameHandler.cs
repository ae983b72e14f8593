/*
 * Keeps the batting statistics: per-match counters as public fields, and running totals saved in
 * PlayerPrefs under string keys, some of which are also copied into fields on
 * MissionHandler.Instance. Start sets the game state to None and calls InitData, which loads the
 * saved totals. During play, UpdateTotalGameData and CenturyStatusUpdate read a saved value,
 * change it, write it back and cache it in the matching field. UpdateInDataMission pushes the
 * current counters to MissionHandler. ResetAtOneMission, ResetAtGameOver and ResetData each clear
 * a different group of values, and quitting or pausing calls
 * PlayerPrefAndPlayFebHandler.instance.SetMaxScore.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

/// <summary>
/// THIS SCRIPT WILL CONTROL OVERALL ACTIVITY IN GAME LIKE SCORE, BOUND, COUNT ETC.
/// </summary>
public class GameHandler : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so if more than one GameHandler wakes, the last one to wake is the one other
    /// scripts reach through this field.
    /// </summary>
    public static GameHandler instance;

    public GameObject _GoBowler;
    public GameObject _GoBatsman;
    public GameObject _GoBatsManCollider;
    public GameObject _GoBowlerTarget;
    /// <summary>
    /// These serialized references are exposed read-only through GetPlayerRef and GetBowlerRef.
    /// </summary>
    [SerializeField]private PlayerHandler _PlayerRef;
    [SerializeField]private BowlerHandler _BowlerRef;

    public int _iBallScorePopUp;
    public int _iBallScore;
    public int _iTotalScore;
    public int _iBallCount;
    public int _iOverCount;
    public int _iNumberOfSixes;
    public int _iNumberOfFours;
    public int _iTotalNoOfBallsFaced;
    /// <summary>
    /// These are the current streaks, which go back to 0 when the streak breaks; the two maximum
    /// fields keep the longest streak seen.
    /// </summary>
    public int _ContinuallySix;
    public int _ContinuallyFour;
    public int _MaximumContinuallySix;
    public int _MaximumContinuallyFour;

    public float _fBallPositionAtBatsManArea;

    /// <summary>
    /// When true, the Score case of UpdateTotalGameData adds twice _iBallScore to the saved totals,
    /// so a ball worth 4 adds 8.
    /// </summary>
    public bool _bDoubleScore;

    /// <summary>
    /// These mirror the TotalGameScore, TotalBallCount, TotalSixCount and TotalFourCount keys,
    /// which ResetAtOneMission sets to zero.
    /// </summary>
    public int _TotalGameScore;
    public int _TotalBallCount;
    public int _TotalSixCount;
    public int _TotalFourCount;

    /// <summary>
    /// Counts of one, two and three run balls in the current match; ResetAtGameOver clears them.
    /// </summary>
    public int _iOneRuns;
    public int _iTwoRuns;
    public int _iThreeRuns;

    /// <summary>
    /// These mirror keys that ResetAtOneMission sets to zero; the OverAll fields below mirror keys
    /// that no method here resets.
    /// </summary>
    public int _TotalOneRuns;
    public int _TotalTwoRuns;
    public int _TotalThreeRuns;

    public int _TotalOneRunsOverAll;
    public int _TotalTwoRunsOverAll;
    public int _TotalThreeRunsOverAll;
    /// <summary>
    /// ENUM TO CHECK IN WHICH STATE OF GAME
    /// </summary>
    public static eGameState meGameState;
    public int _MutiplerBallCount;

    /// <summary>
    /// Career figures loaded in InitData and raised by UpdateTotalGameData and CenturyStatusUpdate;
    /// no method here resets them.
    /// </summary>
    public int _iTotalMatch;
    public int _iTotalRunScoredAll;
    public int _iTotalBallFacedAll;
    public int _iTotalSixHittedAll;
    public int _iTotalFourHittedAll;
    public int _iHalfCentury;
    public int _iCentury;

    public eAcheivmentType _eAcheivmentType;

    /// <summary>
    /// Stays false until the first OnApplicationPause call, which is why that first call does not
    /// save the score.
    /// </summary>
    bool OnApplicationPauseState;

    public int _OverTotalRuns;
    public int _OverFour;
    public int _OverSix;
    /// <summary>
    /// The static instance is set when the scene object wakes, not in a constructor, so copies the
    /// engine builds while loading do not take its place.
    /// </summary>
    void Awake()
    {
        instance = this;
    }

    public PlayerHandler GetPlayerRef
    {
        get { return _PlayerRef; }
    }
    public BowlerHandler GetBowlerRef
    {
        get { return _BowlerRef; }
    }

    public void InitData()
    {
       
        /// <summary>
        /// INIT PLAYER RECORDS DEATILS
        /// </summary>
        _TotalGameScore = PlayerPrefs.GetInt("TotalGameScore");
        // PlayerPrefs.GetInt returns 0 for a key that has never been written, so a first run
        // starts every total at zero.
        MissionHandler.Instance._TotalGameScore = _TotalGameScore;
        _TotalBallCount = PlayerPrefs.GetInt("TotalBallCount");
        MissionHandler.Instance._TotalBallCount = _TotalBallCount;
        _TotalSixCount = PlayerPrefs.GetInt("TotalSixCount");
        MissionHandler.Instance._TotalSixCount = _TotalSixCount;
        _TotalFourCount = PlayerPrefs.GetInt("TotalFourCount");
        MissionHandler.Instance._TotalFourCount = _TotalFourCount;

        // The career figures are only cached here and are not passed to MissionHandler.
        _iTotalMatch = PlayerPrefs.GetInt("TotalMatchCount"); 
        _iTotalRunScoredAll = PlayerPrefs.GetInt("TotalRunScoredAll"); 
        _iTotalBallFacedAll = PlayerPrefs.GetInt("TotalBallFacedAll"); 
        _iTotalSixHittedAll = PlayerPrefs.GetInt("TotalSixHittedAll"); 
        _iTotalFourHittedAll = PlayerPrefs.GetInt("TotalFourHittedAll");
        _iHalfCentury = PlayerPrefs.GetInt("HalfCentury");
        _iCentury = PlayerPrefs.GetInt("Century");


        _TotalOneRuns = PlayerPrefs.GetInt("TotalOneRuns");
        _TotalTwoRuns = PlayerPrefs.GetInt("TotalTwoRuns");
        _TotalThreeRuns = PlayerPrefs.GetInt("TotalThreeRuns");

        MissionHandler.Instance._TotalOneRuns = _TotalOneRuns;
        MissionHandler.Instance._TotalTwoRuns = _TotalTwoRuns;
        MissionHandler.Instance._TotalThreeRuns = _TotalThreeRuns;

        _TotalOneRunsOverAll = PlayerPrefs.GetInt("TotalOneRunsOverAll");
        _TotalTwoRunsOverAll = PlayerPrefs.GetInt("TotalTwoRunsOverAll");
        _TotalThreeRunsOverAll = PlayerPrefs.GetInt("TotalThreeRunsOverAll");

    }
    /// <summary>
    /// AT THE GAME OVER RESET ALL THE SCORE AND STATS
    /// </summary>
    public void ResetAtGameOver()
    {
        // Only the run-type counts and the achievement state are cleared. Setting the achievement
        // back to None lets CenturyStatusUpdate count a half century and a century again in the
        // next match.
        _iOneRuns = 0;
        _iTwoRuns = 0;
        _iThreeRuns = 0;
        _eAcheivmentType = eAcheivmentType.None;

        MissionHandler.Instance._iOneRuns = 0;
        MissionHandler.Instance._iTwoRuns = 0;
        MissionHandler.Instance._iThreeRuns = 0;
    }
    /// <summary>
    /// AT THE END OF EVERY BALL THROWN OR SCORE UPDATE TOTAL SCORE
    /// </summary>
    /// <param name="PeGameTotalData"></param>
    public void UpdateTotalGameData(eGameTotalData PeGameTotalData)
    {
        // In each case the field is overwritten with the saved value plus the increment, then
        // saved, so the field and its key match after the call. Most cases update two keys: one
        // that ResetAtOneMission zeroes and one that it leaves alone.
        switch (PeGameTotalData)
        {
            case eGameTotalData.Score:
                // _iBallScore must be set before this call. For example, with 40 saved and a ball
                // score of 6, the total becomes 46, or 52 when _bDoubleScore is true.
                if (!_bDoubleScore)
                {
                    _TotalGameScore = PlayerPrefs.GetInt("TotalGameScore") + _iBallScore;
                    PlayerPrefs.SetInt("TotalGameScore", _TotalGameScore);

                    _iTotalRunScoredAll = PlayerPrefs.GetInt("TotalRunScoredAll") + _iBallScore;
                    PlayerPrefs.SetInt("TotalRunScoredAll", _iTotalRunScoredAll);
                }
                else
                {
                    _TotalGameScore = PlayerPrefs.GetInt("TotalGameScore") + 2 * _iBallScore;
                    PlayerPrefs.SetInt("TotalGameScore", _TotalGameScore);

                    _iTotalRunScoredAll = PlayerPrefs.GetInt("TotalRunScoredAll") + 2 * _iBallScore;
                    PlayerPrefs.SetInt("TotalRunScoredAll", _iTotalRunScoredAll);
                }
                break;
            case eGameTotalData.Overs:
                // Despite the case name, each call adds exactly one ball to both counters.
                _TotalBallCount = PlayerPrefs.GetInt("TotalBallCount") + 1;
                PlayerPrefs.SetInt("TotalBallCount", _TotalBallCount);

                _iTotalBallFacedAll = PlayerPrefs.GetInt("TotalBallFacedAll") + 1;
                PlayerPrefs.SetInt("TotalBallFacedAll", _iTotalBallFacedAll);
                break;
            case eGameTotalData.Six:
                _TotalSixCount = PlayerPrefs.GetInt("TotalSixCount") + 1;
                PlayerPrefs.SetInt("TotalSixCount", _TotalSixCount);

                _iTotalSixHittedAll = PlayerPrefs.GetInt("TotalSixHittedAll") + 1;
                PlayerPrefs.SetInt("TotalSixHittedAll", _iTotalSixHittedAll);
                break;
            case eGameTotalData.Four:
                _TotalFourCount = PlayerPrefs.GetInt("TotalFourCount") + 1;
                PlayerPrefs.SetInt("TotalFourCount", _TotalFourCount);

                _iTotalFourHittedAll = PlayerPrefs.GetInt("TotalFourHittedAll") + 1;
                PlayerPrefs.SetInt("TotalFourHittedAll", _iTotalFourHittedAll);
                break;
            // A match only raises the career match counter, which has no mission counterpart.
            case eGameTotalData.MatchCount:
                _iTotalMatch = PlayerPrefs.GetInt("TotalMatchCount") + 1;
                PlayerPrefs.SetInt("TotalMatchCount", _iTotalMatch);

                break;

            case eGameTotalData.One:
                _TotalOneRuns = PlayerPrefs.GetInt("TotalOneRuns") + 1;
                PlayerPrefs.SetInt("TotalOneRuns", _TotalOneRuns);

                _TotalOneRunsOverAll = PlayerPrefs.GetInt("TotalOneRunsOverAll") + 1;
                PlayerPrefs.SetInt("TotalOneRunsOverAll", _TotalOneRunsOverAll);
                // The per-match count reaches MissionHandler only when UpdateInDataMission runs.
                _iOneRuns++;

                break;
            case eGameTotalData.Two:
                _TotalTwoRuns = PlayerPrefs.GetInt("TotalTwoRuns") + 1;
                PlayerPrefs.SetInt("TotalTwoRuns", _TotalTwoRuns);

                _TotalTwoRunsOverAll = PlayerPrefs.GetInt("TotalTwoRunsOverAll") + 1;
                PlayerPrefs.SetInt("TotalTwoRunsOverAll", _TotalTwoRunsOverAll);
                _iTwoRuns++;

                break;
            case eGameTotalData.Three:
                _TotalThreeRuns = PlayerPrefs.GetInt("TotalThreeRuns") + 1;
                PlayerPrefs.SetInt("TotalThreeRuns", _TotalThreeRuns);

                _TotalThreeRunsOverAll = PlayerPrefs.GetInt("TotalThreeRunsOverAll") + 1;
                PlayerPrefs.SetInt("TotalThreeRunsOverAll", _TotalThreeRunsOverAll);
                _iThreeRuns++;

                break;
            default:
                break;
        }
    }
    /// <summary>
    /// RESET
    /// </summary>
    public void ResetAtOneMission()
    {
        // The keys are zeroed and then read back, so the cached fields become 0 too. The career
        // and OverAll keys are left untouched. The final call then pushes the zeroed totals to
        // MissionHandler.
        PlayerPrefs.SetInt("TotalGameScore", 0);
        PlayerPrefs.SetInt("TotalBallCount", 0);
        PlayerPrefs.SetInt("TotalSixCount", 0);
        PlayerPrefs.SetInt("TotalFourCount", 0);

        _TotalGameScore = PlayerPrefs.GetInt("TotalGameScore");
        _TotalBallCount = PlayerPrefs.GetInt("TotalBallCount");
        _TotalSixCount = PlayerPrefs.GetInt("TotalSixCount");
        _TotalFourCount = PlayerPrefs.GetInt("TotalFourCount");

        PlayerPrefs.SetInt("TotalOneRuns", 0);
        PlayerPrefs.SetInt("TotalTwoRuns", 0);
        PlayerPrefs.SetInt("TotalThreeRuns", 0);

        _TotalOneRuns = PlayerPrefs.GetInt("TotalOneRuns");
        _TotalTwoRuns = PlayerPrefs.GetInt("TotalTwoRuns");
        _TotalThreeRuns = PlayerPrefs.GetInt("TotalThreeRuns");



        UpdateInDataMission();
    }
    /// <summary>
    /// Call this after each change to _iTotalScore. The achievement type moves only forward (None,
    /// then HalfCentury, then Century), so each threshold is counted once per match;
    /// ResetAtGameOver sets it back to None.
    /// </summary>
    public void CenturyStatusUpdate()
    {
        switch (_eAcheivmentType)
        {
            case eAcheivmentType.None:
                // Each call moves the state forward at most one step. If the score jumps from 45
                // to 105 between calls, this call records a half century, and the swap to a
                // century happens only on the next call.
                if(_iTotalScore >= 50)
                {
                    _iHalfCentury = PlayerPrefs.GetInt("HalfCentury") + 1;
                    PlayerPrefs.SetInt("HalfCentury", _iHalfCentury);

                    _eAcheivmentType = eAcheivmentType.HalfCentury;
                }
                    break;
            case eAcheivmentType.HalfCentury:
                if (_iTotalScore >= 100)
                {
                    /// <summary>
                    /// TO AVOID MULTIPLE HALF CENTURY COUNT WHEN TOTAL SCORE IS > 50
                    /// THEN WANTS TO REMOVE THE HALF CENURY.
                    /// </summary>
                    _iHalfCentury = PlayerPrefs.GetInt("HalfCentury") - 1;
                    PlayerPrefs.SetInt("HalfCentury", _iHalfCentury);

                    _iCentury = PlayerPrefs.GetInt("Century") + 1;
                    PlayerPrefs.SetInt("Century", _iCentury);

                    _eAcheivmentType = eAcheivmentType.Century;
                }
                break;
            case eAcheivmentType.Century:
                break;
            default:
                break;
        }
    }
    void Start()
    {
        // This goes through the property below, which writes the static meGameState.
        _eGameState = eGameState.None;

        InitData();
    }
    /// <summary>
    /// The state is stored in a static field, so every GameHandler shares it; setting the value it
    /// already holds does nothing.
    /// </summary>
    public eGameState _eGameState
    {
        get { return meGameState; }
        set
        {
            if (meGameState.Equals(value))
                return;

            meGameState = value;
        }
    }
    /// <summary>
    /// TO UPDATE CONTINULAM SIX 
    /// </summary>
    /// <param name="pValue"></param>
    public void UpdateContinuallySix(bool pValue)
    {
        // A six adds to the six streak and ends any four streak; any other ball ends the six
        // streak. Example: after two sixes, a four sets _ContinuallySix to 0 through
        // UpdateContinuallyFour, while _MaximumContinuallySix stays 2.
        if (pValue) // Is Six ???
        {
            _ContinuallySix++;

            if(_MaximumContinuallySix <= _ContinuallySix)
            {
                _MaximumContinuallySix = _ContinuallySix;
            }
            _ContinuallyFour = 0;
        }
        else
            _ContinuallySix = 0;
    }
    /// <summary>
    /// TO UPDATE CONTINUALLY FOUR
    /// </summary>
    /// <param name="pValue"></param>

    public void UpdateContinuallyFour(bool pValue)
    {
        // This mirrors UpdateContinuallySix: a four ends the six streak, and the maximum only ever
        // grows.
        if (pValue) // Is Four ???
        {
            _ContinuallyFour++;

            if(_MaximumContinuallyFour <= _ContinuallyFour)
            {
                _MaximumContinuallyFour = _ContinuallyFour;
            }
            _ContinuallySix = 0; 
        }
        else
            _ContinuallyFour = 0;
    }
    /// <summary>
    /// UPDATE THE DATA TO MISSION HANDLER
    /// </summary>
    public void UpdateInDataMission()
    {
        MissionHandler.Instance._Score = _iTotalScore;
        // Balls faced are found by treating each over as six balls. For example, 3 overs and 2
        // balls gives 20.
        MissionHandler.Instance._TotalBall = _iBallCount + 6 * _iOverCount;
        MissionHandler.Instance._TotalSix = _iNumberOfSixes;
        MissionHandler.Instance._TotalFour = _iNumberOfFours;
        // MissionHandler receives the longest streaks, not the current ones.
        MissionHandler.Instance._ContinuallySix = _MaximumContinuallySix;
        MissionHandler.Instance._ContinuallyFour = _MaximumContinuallyFour;

        MissionHandler.Instance._TotalGameScore = _TotalGameScore;
        MissionHandler.Instance._TotalBallCount = _TotalBallCount;
        MissionHandler.Instance._TotalSixCount = _TotalSixCount;
        MissionHandler.Instance._TotalFourCount = _TotalFourCount;

        MissionHandler.Instance._TotalOneRuns = _TotalOneRuns;
        MissionHandler.Instance._TotalTwoRuns = _TotalTwoRuns;
        MissionHandler.Instance._TotalThreeRuns = _TotalThreeRuns;

        MissionHandler.Instance._iOneRuns = _iOneRuns;
        MissionHandler.Instance._iTwoRuns = _iTwoRuns;
        MissionHandler.Instance._iThreeRuns = _iThreeRuns;
    }
    /// <summary>
    /// AT THE GAME OVER
    /// IT WILL ALSO WORK WHEN APP IS INTERPUPTED IN BETWEEN
    /// </summary>
    public void ResetData()
    {
        // Only MissionHandler's per-match and mission run-type values are cleared here.
        // GameHandler's fields, PlayerPrefs, and MissionHandler's _TotalGameScore, _TotalBallCount
        // and _iOneRuns fields keep their values.
        MissionHandler.Instance._Score = 0;
        MissionHandler.Instance._TotalBall = 0;
        MissionHandler.Instance._TotalSix = 0;
        MissionHandler.Instance._TotalFour = 0;
        MissionHandler.Instance._ContinuallySix = 0;
        MissionHandler.Instance._ContinuallyFour = 0;
        MissionHandler.Instance._TotalOneRuns = 0;
        MissionHandler.Instance._TotalTwoRuns = 0;
        MissionHandler.Instance._TotalThreeRuns = 0;
    }
    void OnApplicationQuit()
    {
        // Quitting always hands off to SetMaxScore, whatever the game state is.
        PlayerPrefAndPlayFebHandler.instance.SetMaxScore();
    }

    void OnApplicationPause(bool isPause)
    {
        // isPause is not checked, so after the first callback, every pause or resume callback
        // calls SetMaxScore.
        if (OnApplicationPauseState)
        {
            PlayerPrefAndPlayFebHandler.instance.SetMaxScore();
        }
        

        OnApplicationPauseState = true;
    }
}
