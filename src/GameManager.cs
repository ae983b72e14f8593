using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public static GameManager mInstance;
    public GameManager.eGameState _eGameState;
    public int _BallCount;
    public Transform[] _Wicket;
    public bool isBowlerChange;
    public GameObject _CameraMain;
    public GameObject _CameraRotate;
    public GameObject DeActiveObject;
    void Start()
    {
        mInstance = this;

        /// <summary>
        /// TELL FB THAT APPLICATION IS ACTIVE
        /// </summary>
        CFBHelper.Instance.Init();

        // Child index 1 of the main camera object must hold a Camera, or this call throws when the
        // scene starts.
        _CameraMain.transform.GetChild(1).GetComponent<Camera>().orthographicSize = 130f;
    }
    void Update()
    {
       
    }

    /// <summary>
    /// TO CALCULATE DISTANCE FROM WICKET
    /// BALL POSITION ON THE PITCHT
    /// </summary>
    /// <param name="pBallPosition"></param>
    /// <returns></returns>
    public float TotalScoreUpdate(Vector3 pBallPosition)
    {
        // 1000 is the starting value that any real distance replaces. A ball 1000 units or more
        // away from every wicket returns 1000.
        float minDistance = 1000;
        float DistanceZ = 0.0f;

        for (int i = 0; i < _Wicket.Length; i++)
        {
            Vector3 _VWicketPosition = new Vector3(_Wicket[i].position.x, 0, _Wicket[i].position.z);
            DistanceZ = Vector3.Distance(_VWicketPosition, pBallPosition);

            if(DistanceZ < minDistance)
            {
                minDistance = DistanceZ;
            }
        }
        return minDistance;
    }
    /// <summary>
    /// FALSE FOR ACTIVE BOWLER CAMERA AND TRUE FOR GAMPLAY CAMERA
    /// </summary>
    /// <param name="pValue"></param>
    public void GamePlayActiveObject(bool pValue)
    {
        if (pValue)
        {
            _CameraRotate.SetActive(false);
            _CameraMain.SetActive(true);
        }
        else
        {
            _CameraRotate.SetActive(true);
            _CameraMain.SetActive(false);
        }
    }

    public enum eGameState
    {
        None,
        Play,
        Pause,
        Resume,
        GameOver,
        ChangeBowlerState
    }
}
