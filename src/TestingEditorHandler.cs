/*
 * Holds the test bowler type and level settings, and mirrors the selected bowler's type into its
 * own enum. BowlerDetailsCanvas calls UpdateBowlerType and CheckDifficultyType on the static
 * Instance.
 */
using UnityEngine;

public class TestingEditorHandler : MonoBehaviour 
{
    public eLevelType _eLevelType = eLevelType.Easy;
    public eBowlerType _eBowlerType;

    public static TestingEditorHandler Instance;

    /// <summary>
    /// Public value set from the Inspector or by other scripts.
    /// </summary>
    public int _IndexValue;

    public int _TotalOverCount = 0;

    public int _EasyLevelCount = 2;
    public int _MediumLevelCount = 2;
    public int _DifficultLevelCount = 2;
    public int _MaxLevelCount = 6;

    public enum eBowlerType
    {
        None,
        Fast,
        OffSpin,
        LegSpin
    }
    public enum eLevelType
    {
        Easy,
        Medium,
        Difficult
    }

	// Use this for initialization
	void Start () 
    {
        // Instance is assigned in Start, not Awake, so callers in other Start methods need this
        // Start to have run first.
        Instance = this;
    }
	
	// Update is called once per frame
	void Update () 
    {
        
	}

    public void CheckDifficultyType()
    {
    }

    public void UpdateBowlerType()
    {
        // Maps the global enum to the nested one; for example OffSpinner becomes OffSpin. A type
        // outside the three cases leaves the previous value.
        switch (BowlerEditor.mInstance._SelectedBowler._eBowlerType)
        {
            case global::eBowlerType.Fast:
                _eBowlerType = eBowlerType.Fast;
                break;
            case global::eBowlerType.OffSpinner:
                _eBowlerType = eBowlerType.OffSpin;
                break;
            case global::eBowlerType.LegSpinner:
                _eBowlerType = eBowlerType.LegSpin;
                break;
        }
    }

};
