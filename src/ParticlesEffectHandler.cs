/*
 * Spawns bat-hit effects and one score pop-up prefab at a time, picked from GameHandler's score
 * for the current ball; other code reaches it through the static Instance.
 */
using UnityEngine;

public class ParticlesEffectHandler : MonoBehaviour
{


    public static ParticlesEffectHandler Instance;

    public Transform _BatHitEffect;
    public Transform _BatPerfectHitEffect;
    public Transform[] _ScorePopUp;

    Transform mT_PopUp;
    // Use this for initialization
    void Start()
    {
        // Set in Start, not Awake, so Instance stays null until this component's Start has run.
        Instance = this;
    }

    public void BatPerefectHit(Vector3 pPosition)
    {
        Instantiate(_BatPerfectHitEffect, pPosition, Quaternion.identity);
    }

    public void BatHit(Vector3 pPosition)
    {

        Instantiate(_BatHitEffect, pPosition, Quaternion.identity);
    }

    /// <summary>
    /// Does nothing while the last pop-up still exists; Unity's null check counts a destroyed
    /// object as null. Score 0 uses index 0, scores 1 to 3 use index 1, 4 uses index 2, and any
    /// other score (6 or negative) uses index 3. With pForRun false it uses index 4, so five
    /// prefabs are needed.
    /// </summary>
    public void StatsPopUp(bool pForRun)
    {
        if (mT_PopUp != null)
        {
            return;
        }
        if (pForRun == true)
        {
            if (GameHandler.instance._iBallScore == 0)
            {
                mT_PopUp = Instantiate(_ScorePopUp[0]);
            }
            else if (GameHandler.instance._iBallScore > 0 && GameHandler.instance._iBallScore < 4)
            {
                mT_PopUp = Instantiate(_ScorePopUp[1]);
            }
            else if (GameHandler.instance._iBallScore == 4)
            {
                mT_PopUp = Instantiate(_ScorePopUp[2]);
            }
            else
            {
                mT_PopUp = Instantiate(_ScorePopUp[3]);
            }
        }
        else
        {
            mT_PopUp = Instantiate(_ScorePopUp[4]);
        }
        mT_PopUp.name = "ScoreStatsPopUp";
    }
}
