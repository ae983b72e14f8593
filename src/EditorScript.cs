/*
 * Runs in edit mode, so its OnGUI button is available in the editor. Pressing it copies
 * _BowlerTarget's world position into one pitch-position slot of BowlerEditor.mInstance. The slot
 * is picked by the level type, the bowler type and _IndexValue from the linked
 * TestingEditorHandler. It needs BowlerEditor.mInstance to be set.
 */
using UnityEngine;

[ExecuteInEditMode]
public class EditorScript : MonoBehaviour 
{
	public TestingEditorHandler _TestingEditorHandler;
	
	public Transform _BowlerTarget;
		
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	void OnGUI()
	{
		
		// GUI.RepeatButton returns true on every GUI pass while it is held, so the write repeats
		// for as long as the button is pressed, not once per click.
		if (GUI.RepeatButton (new Rect (0,0,100,100), "Set Value")) 
		{

			// The level picks the index into _Mode: Easy 0, Medium 1, Difficult 2. For example,
			// Medium with LegSpin and _IndexValue 3 writes
			// _Mode[1]._SpinBowler[3]._LegSpin._V3PitchPosition.
			switch (_TestingEditorHandler._eLevelType) 
			{
				case TestingEditorHandler.eLevelType.Easy:
					// Fast bowlers store the position directly on a _PaceBowler entry. Both spin
					// types share a _SpinBowler entry and differ only in the _OffSpin or _LegSpin
					// sub-object. _IndexValue must be a valid index into whichever array is
					// chosen.
					switch (_TestingEditorHandler._eBowlerType) 
					{
						case TestingEditorHandler.eBowlerType.Fast:
							BowlerEditor.mInstance._Mode[0]._PaceBowler[_TestingEditorHandler._IndexValue]._V3PitchPosition = _BowlerTarget.position;
						break;

						
						case TestingEditorHandler.eBowlerType.OffSpin:
							BowlerEditor.mInstance._Mode[0]._SpinBowler[_TestingEditorHandler._IndexValue]._OffSpin._V3PitchPosition = _BowlerTarget.position;
						break;

						
						case TestingEditorHandler.eBowlerType.LegSpin:
							BowlerEditor.mInstance._Mode[0]._SpinBowler[_TestingEditorHandler._IndexValue]._LegSpin._V3PitchPosition = _BowlerTarget.position;
						break;
					}
				break;

				case TestingEditorHandler.eLevelType.Medium: 

					switch (_TestingEditorHandler._eBowlerType) 
					{
						case TestingEditorHandler.eBowlerType.Fast:
							BowlerEditor.mInstance._Mode[1]._PaceBowler[_TestingEditorHandler._IndexValue]._V3PitchPosition = _BowlerTarget.position;
						break;

						
						case TestingEditorHandler.eBowlerType.OffSpin:
							BowlerEditor.mInstance._Mode[1]._SpinBowler[_TestingEditorHandler._IndexValue]._OffSpin._V3PitchPosition = _BowlerTarget.position;
						break;

						
						case TestingEditorHandler.eBowlerType.LegSpin:
							BowlerEditor.mInstance._Mode[1]._SpinBowler[_TestingEditorHandler._IndexValue]._LegSpin._V3PitchPosition = _BowlerTarget.position;
						break;
					}
				break;
				
				case TestingEditorHandler.eLevelType.Difficult:
					switch (_TestingEditorHandler._eBowlerType) 
					{
						case TestingEditorHandler.eBowlerType.Fast:
							BowlerEditor.mInstance._Mode[2]._PaceBowler[_TestingEditorHandler._IndexValue]._V3PitchPosition = _BowlerTarget.position;
						break;

						
						case TestingEditorHandler.eBowlerType.OffSpin:
							BowlerEditor.mInstance._Mode[2]._SpinBowler[_TestingEditorHandler._IndexValue]._OffSpin._V3PitchPosition = _BowlerTarget.position;
						break;

						
						case TestingEditorHandler.eBowlerType.LegSpin:
							BowlerEditor.mInstance._Mode[2]._SpinBowler[_TestingEditorHandler._IndexValue]._LegSpin._V3PitchPosition = _BowlerTarget.position;
						break;
					}
				break;
			}

		}
	}
}
