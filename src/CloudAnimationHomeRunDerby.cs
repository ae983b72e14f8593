/*
 * Swaps the main texture of one material through three cloud textures on a timer, but only during
 * a six-second window opened by AnimationAtBoundry. Update advances the cycle, and the static
 * instance lets other code start it.
 */
using UnityEngine;

public class CloudAnimationHomeRunDerby : MonoBehaviour 
{

	public Texture _Cloud;
	
	public Texture _CloudMove;

	public Texture _CloudMove2;
	
	private float mf_Time;
	
	public float _TimeInterval = 1f;
	
	public eCroudAnimation _eCroudAnimation;
	
	public Material _CloudMaterials;
	
	public enum CloudTexture
	{
		First,
		Second,
		Third
	}
	
	public CloudTexture _CloudTexture;
	
	public enum eCroudAnimation
	{
		None,
		AnimationStart
	}
	
	public static CloudAnimationHomeRunDerby instance;
	
	// Use this for initialization
	void Start () 
	{
		mf_Time = Time.time;
		instance = this; 
	}
	
	public void AnimationAtBoundry()
	{
		_eCroudAnimation = eCroudAnimation.AnimationStart;
		// Cancelling the pending stop first means a second call within six seconds restarts the
		// full window instead of ending at the earlier deadline.
		CancelInvoke("AnimationStp");
		Invoke("AnimationStp",6f);
	}
	
	void AnimationStp()
	{
		_eCroudAnimation = eCroudAnimation.None;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(_eCroudAnimation != eCroudAnimation.AnimationStart)
			return;
		// mf_Time is not advanced while idle, so the first frame after a start usually swaps at
		// once; after that, with _TimeInterval 1, the textures go First, Second, Third, First
		// about once a second.
		if(Time.time - mf_Time > _TimeInterval)
		{
			mf_Time = Time.time;
		switch(_CloudTexture){
				case CloudTexture.First:
				_CloudMaterials.mainTexture = _Cloud;
				_CloudTexture = CloudTexture.Second;
				break;
			
			case CloudTexture.Second:
				_CloudMaterials.mainTexture = _CloudMove;
				_CloudTexture = CloudTexture.Third;
				break;
				
			case CloudTexture.Third:
				_CloudMaterials.mainTexture = _CloudMove2;
				_CloudTexture = CloudTexture.First;
				break;
			}
		
		
		}
		
	}
}
