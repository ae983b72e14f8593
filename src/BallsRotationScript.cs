/*
 * Spins the object every frame about the diagonal axis (1,1,1) and pulses the `_RimWidth` float on
 * the renderer's own material copy. The width moves between about 0.3 and the width read in Start.
 * A flag flips at each end of that range, so SetRotating calls one of the two ramp methods each
 * frame. OnDisable puts the starting width back.
 */
using UnityEngine;

public class BallsRotationScript : MonoBehaviour
{
    public bool _bXDirection, _bYDirection, _bZDirection;

    public float _fSpeedOfRotaiton;

    public AnimationCurve _mAnimaitonCurve;



    

    public Renderer _ReBalls;


    private Transform mTransform;
    private Material mMaterial;

    float mshaderwidth;

    private float mfadeValue;

    public float _Speed = 0.6f;

    private bool mIsFadeOut;

    // Start is called before the first frame update
    void Start()
    {
        mTransform = gameObject.transform;
        mMaterial = _ReBalls.material;
        // Reading `.material` gives this renderer its own material instance, so the pulse affects
        // only this object; the width saved here is the top of the range.
        mshaderwidth = mMaterial.GetFloat("_RimWidth");
    }

    // Update is called once per frame
    void Update()
    {

        SetRotating();
       
    }

    private void OnDisable()
    {
        enabled = false;
        mMaterial.SetFloat("_RimWidth", mshaderwidth);
    }

    /// <summary>
    /// The material instance made in Start goes with the object.
    /// </summary>
    private void OnDestroy()
    {
        Destroy(mMaterial);
    }

    private void SetRotating()
    {
        // Rotate takes degrees, so `_fSpeedOfRotaiton` is degrees per second about mVect3.
        mTransform.Rotate(mVect3, Time.deltaTime * _fSpeedOfRotaiton);

        if (mIsFadeOut)
        {
            FadeIn();
        } else
        {
            FadeOut();
        }

    }
    private void FadeIn()
    {
        if (mfadeValue < mshaderwidth && mIsFadeOut)
        {
            mfadeValue += Time.deltaTime * _Speed;
            mMaterial.SetFloat("_RimWidth", mfadeValue);
        }
        else
        {
            mIsFadeOut = false;
        }
    }

    private void FadeOut()
    {
        


        // mfadeValue starts at 0, so the first frame comes here, finds 0 not above 0.3 and sets
        // the flag; the width then climbs from 0 before settling into the 0.3-to-start-width
        // swing.
        if (mfadeValue > 0.3f && !mIsFadeOut)
        {
            mfadeValue -= Time.deltaTime * _Speed;
            mMaterial.SetFloat("_RimWidth", mfadeValue);
        }
        else
        {
            mIsFadeOut = true;
        }

        
    }
    

    Vector3 mVect3 = new Vector3(1f, 1f, 1f);

}
