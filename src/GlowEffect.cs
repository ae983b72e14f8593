/*
 * Makes a stump react to the ball. When an object named Ball in the Normal state hits it, the ball
 * is marked Bowled and destroyed. The stump and any nearby bells are then handed to physics, and
 * the animation, GUI, score and sound handlers are told of the dismissal. While _GlowActive is
 * set, Update blinks the WicketsHandler material between its normal and glow textures. On restart,
 * the saved pose and the normal texture are restored.
 */
using UnityEngine;

public class GlowEffect : MonoBehaviour 
{
	private Rigidbody _mrRigidbody;
	
	public Texture _tWicketNormal;
	
	public Texture _TWicketsGlow;
	
	
	private float mf_Time;
	
	[SerializeField] private float _TimeInterval = 0.2f;
	
	private Vector3 _V3InitialPos;
	
	private Vector3 _V3InitialRot;
	
	
	[SerializeField] private bool mbReset;
	
	private bool test;
	
	private Rigidbody _RHitRigidBody;

	
	public PlayerAnimController _PlayerAnimController;
	
	private bool _GlowActive;

	
	// Use this for initialization
	void Start () 
	{
		// AddForce allows this to be missing, but Restart and SetPhysics use it directly, so they
		// need a Rigidbody attached.
		_mrRigidbody = gameObject.GetComponent<Rigidbody>();
	
		if(_mrRigidbody != null)
		{
			_V3InitialPos = transform.position;
			
			_V3InitialRot = transform.eulerAngles;
			
			mbReset = false;
		}		
		
		// Saved in every case, so the restore pose is the pose at Start whether or not a Rigidbody
		// was found.
		_V3InitialPos = transform.position;
			
		_V3InitialRot = transform.eulerAngles;
		
		EventManager.instance.GameStart += GameStart;
		
		EventManager.instance.GamePause += Pause;
		
		EventManager.instance.GameResume += Resume;
		
		EventManager.instance.GameOver += GameOver;
		
		EventManager.instance.GameRestart += Restart;
	}
	
	public WicketsHandler _WicketsHandler;
	void OnCollisionEnter(Collision other)
	{
		
			if(other.transform.name == "Ball")
			{
			
			// The ball is marked Bowled before Destroy, which takes effect only at the end of the
			// frame, so further contacts with it in the meantime do not count again.
			if(other.gameObject.GetComponent<BallHandler>()._BallState == eBallState.Normal)
			{
				AddForce();
				other.transform.gameObject.GetComponent<Rigidbody>().velocity = new Vector3(0,0,0);
				other.gameObject.GetComponent<BallHandler>()._BallState = eBallState.Bowled;
				Destroy(other.gameObject);
				
				
				

				_PlayerAnimController.PlayBatsOutReactAnimation();
				
				GuiHandler.instance.UpdateOutText();
				
				_PlayerAnimController.DisableInputs();
				
				ParticlesEffectHandler.Instance.StatsPopUp(false);
			
			
				_PlayerAnimController.BallTargetSet(false);
				
				_PlayerAnimController.CancelInvoke();
				
				GameHandler.instance.UpdateContinuallySix(false);
				GameHandler.instance.UpdateContinuallyFour(false);
				
				SoundHandler.instance.OutSound(1);
				
				SoundHandler.instance.WicketOuteffect (1, 1.0f);
				
				
				// Set after AddForce, which clears it, so the blinking starts right after the hit.
				_GlowActive = true;
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// With the default interval of 0.2, the texture flips about five times a second, so one
		// glow-and-normal cycle takes about 0.4 seconds.
		if(_GlowActive && Time.time - mf_Time > _TimeInterval)
		{
			ChangeTexture();
			
			mf_Time = Time.time;
		
		}
	
	}
	
	void GameStart()
	{
		
	}
	
	void Pause()
	{
		
	}
	
	void Resume()
	{
		
	}
	
	void GameOver()
	{
		
	}
	
	void Restart()
	{
		// SetPhysics repeats this restore and also stops the blinking and puts the normal texture
		// back.
		_mrRigidbody.isKinematic = true;
		transform.position = _V3InitialPos;			
		transform.eulerAngles = _V3InitialRot;
		SetPhysics();
	}

	void AddForce()
	{
		if(_mrRigidbody != null)
		{
			_mrRigidbody.isKinematic = false;
		
			_mrRigidbody.useGravity = true;	
			
			FielderAnimationHandler.m_Instance.AnotherFielderAnimation(-1);

			_mrRigidbody.WakeUp();
			
			Vector3 v3CenterPosition = transform.position;

			RotateWickets(_mrRigidbody);
			
			// Any rigidbody within 2 units whose object is named bells is released to gravity;
			// other colliders in range are ignored.
			Collider[] hitColliders = Physics.OverlapSphere(v3CenterPosition, 2f);
			
			foreach (Collider hit in hitColliders)
			{
				if(hit && (hit.attachedRigidbody) && ((hit.attachedRigidbody).gameObject.name == "bells"))
				{
					hit.attachedRigidbody.isKinematic = false;
				
					hit.attachedRigidbody.useGravity = true;	
	
					hit.attachedRigidbody.WakeUp();
				}
			}
			
			_GlowActive = false;
			
		}
	}
	
	void RotateWickets(Rigidbody pRigdBody)
	{
		// Transform.Rotate defaults to local space, so the stump tilts 30 degrees about its own x
		// axis.
		pRigdBody.gameObject.transform.Rotate(30,0,0);
	}
	
	void LoadReviveCanvas()
	{
		GuiHandler.instance.LoadReviveCanvas();
	}
	
	void Reset()
	{
		mbReset = true;
		
	}
	
	void SetPhysics()
	{
		_mrRigidbody.isKinematic = true;
		transform.position = _V3InitialPos;			
		transform.eulerAngles = _V3InitialRot;
		mbReset = false;
		CancelInvoke("ChangeTexture");
		_GlowActive = false;
		_WicketsHandler._Glow.mainTexture = _tWicketNormal;
	
	}
	
	void ChangeTexture()
	{
		// test tracks which texture is showing: false means normal is shown, so glow is applied
		// and the method returns; true falls through and restores the normal texture.
		if(test != true)
		{
			if(test == false)
			{
				test = true;
				_WicketsHandler._Glow.mainTexture = _TWicketsGlow;
				
				return;
			}
		}
			test = false;
			
			_WicketsHandler._Glow.mainTexture = _tWicketNormal;
	}
	
}
