using UnityEngine.Networking;
using UnityEngine.UI;
using UnityEngine;

public class LoadingBar : MonoBehaviour
{
    public enum eLoadingState
    {
        Normal,           //Used when this class used to load sence for the first transition time
        RestoreScreen     //Used when this class used to load restore screen on game over state
    }


    public Texture[] _LoadingTexture;       
    public int _FrameCount;              
    int mi_FrameValue;                        
    public Image _Image;                      
    public Material _LoadingBarMaterils;   
    public RestoreHandler _RestoreHandler;       // Reference to RestoreHandler Script
    public eLoadingState _eLoadingState;          

    void Start()
    {
    }

    void Update()
    {
        // Chooses the animation frame from elapsed time: with _FrameCount 10 and 8 textures, at
        // 1.25 s the frame is (int)(12.5 % 8) = 4.
        mi_FrameValue = (int)((Time.time * _FrameCount) % _LoadingTexture.Length);
    }

    void OnGUI()
    {
        switch (_eLoadingState)
        {
            case eLoadingState.Normal:

                // In Normal mode the spinner is drawn only after the restore handler leaves its
                // NotReady state; in restore mode it is always drawn.
                if (_RestoreHandler._eLoadingBarState != RestoreHandler.eLoadingBarState.NotReady)
                {
                    // The label is one sixth of the screen in each direction, centred across and
                    // placed just below the middle.
                    GUI.Label(new Rect(Screen.width / 2 - Screen.width / 12, Screen.height / 2 + Screen.height / 9, Screen.width / 6, Screen.height / 6), _LoadingTexture[mi_FrameValue]);
                }
                break;

            case eLoadingState.RestoreScreen:

                GUI.Label(new Rect(Screen.width / 2 - Screen.width /12 , Screen.height / 2 + Screen.height /9, Screen.width / 6, Screen.height / 6), _LoadingTexture[mi_FrameValue]);
                break;
        }
    }
}
