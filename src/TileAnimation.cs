/*
 * Scrolls a material's main texture offset. With a target, the offset follows the target's
 * position; without one, the offset advances a fixed step every frame. Both paths keep only the
 * fractional part, so the offset stays below 1 in size. GameOver stops free scrolling only in
 * NotAlways mode, and GameRestart resumes it from zero.
 */
using UnityEngine;

public class TileAnimation : MonoBehaviour {
	
	// Inspector Config
    public enum RunningObject
    {
        RunningAlways,
        NotAlways
    }
	public GameObject _Target;
    public RunningObject _eRunningState = RunningObject.RunningAlways;
	public float _MoveRatio = 0.01f;
    public float _MoveRatioY = 0.01f;

	// internal
	private Vector2 mUVOffset = new Vector2(0, 0);
    private bool _GameRunning = true;

	void Update()
	{
		// Simple update the uv of mat.
		if (_Target != null)
		{
			// Only the target's x and y are used, for example x = 250 with ratio 0.01 gives 2.5,
			// then 0.5.
			float fUVX = _Target.transform.position.x;
			float fUVY = _Target.transform.position.y;

			fUVX *= _MoveRatio;
            fUVY *= _MoveRatioY;

            // Casting to int truncates toward zero, so a negative product keeps a negative
            // fraction, for example -2.3 becomes -0.3.
            int uIntegerU = (int)fUVX;
            int uIntegerV = (int)fUVY;
            
            fUVX -= uIntegerU;
            fUVY -= uIntegerV;

            mUVOffset.x=fUVX;
            mUVOffset.y=fUVY;

            // Finally just update the uv offset to mat.
            this.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", mUVOffset);
		}
        else if(_GameRunning || _eRunningState == RunningObject.RunningAlways)
        {
            float fUVX = mUVOffset.x;
            float fUVY = mUVOffset.y;

            // The step is per frame, not per second; a ratio of 0.01 advances the offset by 0.0002
            // each frame.
            fUVX += (_MoveRatio * 0.02f);
            fUVY += (_MoveRatioY * 0.02f);

            int uIntegerU = (int)fUVX;
            int uIntegerV = (int)fUVY;

            fUVX -= uIntegerU;
            fUVY -= uIntegerV;

            mUVOffset.x = fUVX;
            mUVOffset.y = fUVY;

            // Finally just update the uv offset to mat.
            this.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", mUVOffset);
        }
	}

    void GameOver()
    {
        // Has no effect in RunningAlways mode or when a target is set.
        _GameRunning = false;
    }

    void GameRestart()
    {
        _GameRunning = true;
        mUVOffset = new Vector2(0, 0);
    }
}
