/*
 * Plays one-shot game sounds, switches between menu and gameplay background audio, and applies the
 * saved mute setting. Awake publishes the instance, and Start looks up the background object and
 * sets the listener volume from PlayerPrefs. Each clip method plays at the world origin at full
 * volume, and only when its clip is assigned.
 */
using UnityEngine;


public class SoundHandler : MonoBehaviour {

    #region Public Variables

    public static SoundHandler instance;
    public enum eBgSoundStates{MainMenu , GamePlay };
    public AudioClip[] _BatHitAudio;
    public AudioClip[] _WicketSound;
    public AudioClip _OutAudio;
    public AudioClip _FourSixAudio;
    /// <summary>
    /// Static, so the value survives scene loads and is shared by every instance.
    /// </summary>
    public static bool _BgSoundOn = true;
    public AudioClip _ButtonSound;
    public AudioClip _GloveSound;
    public AudioClip _CroudOutSound;
    public Transform _GaloopPrefab;
    public Transform _IdleSoundPrefab;
    public GameObject _MenuMusicObject;
    public GameObject _GameBGSound;
    public Transform _CreatedGloopSound;
    public Transform _CreatedIdleSound;
    public GameObject[] _Sound;
    public eBgSoundStates _eBgSoundStates;
   

    #endregion

    #region Unity Callback

    void Awake()
    {
        // Assigned in Awake, so other scripts' Start methods can use instance safely.
        instance = this;
    }

    #endregion

    #region Other functional Method

    void Start()
    {
        _GameBGSound = GameObject.Find("GameBGSound");
        SoundVolumeSet();
    }

    public void BatHitSound(int pValue, float pSoundVolume)
    {
        // pValue must be a valid index; a value past the end of the array throws before the null
        // check runs.
        if (_BatHitAudio[pValue] != null)
        {
            // PlayClipAtPoint creates a temporary audio object that removes itself when the clip
            // finishes.
            AudioSource.PlayClipAtPoint(_BatHitAudio[pValue], Vector3.zero, 1f);
        }
    }

    public void WicketOuteffect(int pValue, float pSoundVolume)
    {
        if (_WicketSound[pValue] != null)
        {
            AudioSource.PlayClipAtPoint(_WicketSound[pValue], Vector3.zero, 1f);
        }
    }

    public void OutSound(float pSoundVolume)
    {
        if (_OutAudio != null)
        {
            AudioSource.PlayClipAtPoint(_OutAudio, Vector3.zero, 1f);
        }
    }

    public void FourSixSound(float pSoundVolume)
    {
        if (_FourSixAudio != null)
        {
            AudioSource.PlayClipAtPoint(_FourSixAudio, Vector3.zero, 1f);
        }
    }

    public void ButtonSound(float pSoundVolume = 1f)
    {
        if (_ButtonSound != null)
        {
            AudioSource.PlayClipAtPoint(_ButtonSound, Vector3.zero, 1f);
        }
    }

    public void GloveSound(float pSoundVolume)
    {
        if (_GloveSound != null)
        {
            AudioSource.PlayClipAtPoint(_GloveSound, Vector3.zero, 1f);
        }
    }


    public void SoundVolumeSet()
    {
        // Enable is 0, also the default when the key is missing, and Disable is 1; any other
        // stored value leaves the listener volume unchanged.
        switch (PlayerPrefs.GetInt("SoundStatus"))
        {
            case (int)eSoundStates.Enable:
                AudioListener.volume = 1f;
                break;
            case (int)eSoundStates.Disable:
                AudioListener.volume = 0f;
                break;
        }
    }

    public void CroudSound()
    {
        if (_CroudOutSound != null)
        {
            AudioSource.PlayClipAtPoint(_CroudOutSound, Vector3.zero, 1f);
        }
    }

    /// <summary>
    /// Element 0 is the menu music and element 1 is the gameplay music. Exactly one is active after
    /// each call, so _Sound needs at least two entries.
    /// </summary>
    public void UpdateSound(eBgSoundStates peBgSoundStates)
    {
        switch (peBgSoundStates)
        {
            case eBgSoundStates.MainMenu:
                _Sound[0].SetActive(true);
                _Sound[1].SetActive(false);
                break;
            case eBgSoundStates.GamePlay:
                _Sound[0].SetActive(false);
                _Sound[1].SetActive(true);
                break;
        }
    }
    #endregion
}
