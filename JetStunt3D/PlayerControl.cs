using UnityEngine;

/// <summary>
/// Steers the jet from device tilt, brakes on a multi-touch, dodges on a single-finger hold, and
/// handles pickups, rings, obstacle hits and ground crashes. Rotation is built up in euler and
/// pushed to the transform every frame; thrust comes from curForce.
/// </summary>
public class PlayerControl : MonoBehaviour {

	#region Member Variables 
		///<summary>
		/// Interpolation factor used when rotating the plane towards its target angle
		///</summary>
		protected float sensitivity = 10.0f;
		///<summary>
		/// How much force to apply when the plane is braking
		///</summary>
		protected float brakeRatio = 0.8f;
		/// <summary>
		/// First angle rotation when the game starts  
		/// </summary>
		protected float rotationFirstTime = 270;
		/// <summary>
		/// Contains the speed added by force for each level
		/// </summary>
		protected float[] speedAddByLevel = new float[] {1000.0f,2000.0f,3000.0f,4000.0f,50000.0f,6000.0f,7000.0f,8000.0f,9000.0f,10000.0f};
		/// <summary>
		/// Contains the score required for each level up
		/// </summary>
		protected float[] levelupByScore = new float[] {500.0f,1000.0f,1500.0f,2000.0f,2500.0f,3000.0f,3500.0f,4000.0f,4500.0f,5000.0f};
	#endregion
		
	#region My variables

		/// <summary>
		/// Enable windows movement?
		/// </summary>
		protected bool bEnableWindowsMovement = false;
		/// <summary>
		/// The fountain effect
		/// </summary>
		protected GameObject fountainEffect;
		/// <summary>
		/// The coin collection effect.
		/// </summary>
		protected GameObject coinCollectionEffect;
		/// <summary>
		/// The explosion effect.
		/// </summary>
		protected GameObject explosionEffect;
		/// <summary>
		/// The big explosion effect.
		/// </summary>
		protected GameObject bigExplosionEffect;
		/// <summary>
		/// The current force.
		/// </summary>
		protected float curForce = 0.0f;
		/// <summary>
		/// The target force.
		/// </summary>
		protected float tarForce = 0.0f;
		/// <summary>
		/// Is the mission started?
		/// </summary>
		protected bool ismissionStarted;
		/// <summary>
		/// The target euler Z angle
		/// </summary>
		protected float tarEulerZ = 0;
		protected AudioClip ExplosionSound;
		protected AudioClip ThroughSound;
		/// <summary>
		/// Start time of the level
		/// </summary>
		protected float startTime = 0f;
		/// <summary>
		/// The accelerator.
		/// </summary>
		protected Vector3 accelerator = new Vector3();
		/// <summary>
		/// The double click start
		/// </summary>
		protected float doubleClickStart;
		/// <summary>
		/// The b doing stunt.
		/// </summary>
		protected bool bDoingStunt = false;
		/// <summary>
		/// The b doing acceleration.
		/// </summary>
		protected bool bDoingAcceleration;
		/// <summary>
		/// The acceleration create time.
		/// </summary>
		protected float accelerationCreateTime;
		/// <summary>
		/// The b plane dodge.
		/// </summary>
		protected bool bPlaneDodge;
		/// <summary>
		/// The max force.
		/// </summary>
		private float maxForce;
		/// <summary>
		/// The collision time.
		/// </summary>
		private float collisionTime;
		private int health = 100;
		private int healthToReduce = 35;
		#endregion
	#region Base Variables and Utilities
		protected float turnSpeed = 10;				//plane horizontal turn speed
		protected float maxTurnLean = 200;			//the maximum leaning angle while turning
		protected float maxTilt = 50;					//maximum vertical "Tilt" angle
		protected bool horizontalOrientation = true;	//swap the accelerator axes for horizontal orientation
		protected float normalizedSpeed = 0.2f;
		protected Vector3 euler = Vector3.zero;
		protected float freezeTime = 0.5f;
		protected bool goDownRight = true;
		protected float rotationleft = 720.0f;
		protected float rotationspeed = 800.0f;
		#endregion

		#region Singleton
		private static PlayerControl s_Instance = null;
		/// <summary>
		/// Found lazily on first access. Returns null, after logging, when no PlayerControl is in
		/// the scene.
		/// </summary>
		public static PlayerControl instance
		{
			get 
			{
				if(s_Instance == null)
				{
					s_Instance = FindObjectOfType(typeof(PlayerControl)) as PlayerControl;
					if (s_Instance == null)
						Debug.Log("Could not locate an PlayerControl object. \n You have to have exactly one PlayerControl in the scene.");
				}	
				return s_Instance;
			} 
		}
		
		void OnApplicationQuit() 
		{
			// Clears the cached reference so a destroyed instance is not handed out after quit.
			s_Instance = null;
		}
		#endregion

	/// <summary>
	/// The acceleration lifetime. How long should the acceleration run?
	/// </summary>
	protected float acceleratedLifeTime = 2.0f;
	protected float acceleratedForce = 50000;

	void Start()
	{
		int[] RocketReduction = new int[] { 50, 50, 35, 35, 25};
		// Indexed by the jet type's enum value, so that value must fall within these five entries
		// or this throws IndexOutOfRangeException.
		healthToReduce = RocketReduction[(int)PlayerProfile.JetType];

		// Properties are looked up by the jet type's name, so an entry must exist under that exact
		// name.
		JetProperties jp = (JetProperties)ConfigurationManager.instance.jetProperties[PlayerProfile.JetType.ToString()];
		maxForce = jp.speed;
		health = 100;
		collisionTime = 0;
		// Thrust starts at zero and eases up to maxForce through Movement2D.
		tarForce = maxForce;
		curForce = 0;
		accelerator = new Vector3();
		fountainEffect = GameResources.Particle_fountainEffect;
		coinCollectionEffect = GameResources.Particle_coinEffect;
		explosionEffect = GameResources.Particle_explosionEffect;
		bigExplosionEffect = GameResources.Particle_bigExplosionEffect;


		ismissionStarted = true;
		startTime = Time.time;
		euler.y = rotationFirstTime;

		// Jet types not listed keep the default brakeRatio of 0.8.
		switch(PlayerProfile.JetType)
		{
			case JetType.Jet_Jay:
				brakeRatio = 0.4f;
				break;
			case JetType.Jet_Jeppy:
				brakeRatio = 0.8f;
				break;
			case JetType.Jet_Jolly:
				brakeRatio = 0.8f;
				break;
			case JetType.Jet_Motty:
				brakeRatio = 0.6f;
				break;
			case JetType.Jet_Nosy:
				brakeRatio = 0.4f;
				break;
		}
	}

	void Update () 
	{  
		// Counted before any early return, so the obstacle-hit cooldown keeps running while paused
		// or after the level ends.
		collisionTime += Time.deltaTime;

		// Checked before the pause flag, so the finish animation still plays while the game is
		// paused.
		if(LevelBehaviors.bLevelFinished)
		{
			UpdateLevelFinishScene();
			return;
		}
		if(GlobalVariables.bGamePaused)
			return;

		UpdateMobileMovement();

		// Every frame the dodge flag is set schedules another reset 0.1 s later, so the roll lasts
		// only while holds keep arriving.
		if (bPlaneDodge)
		{
			tarEulerZ = 90;
			Invoke("ResetDodge", 0.1f);
		}
		else if (Mathf.Abs(euler.x) >= 60)
		{
			tarEulerZ = - euler.x;
		}
		else
		{
			tarEulerZ = 0;
		}
		Movement2D();

		if (health > 0)
		{
			// Eases toward the target by about 5 times the frame time per frame. When dead,
			// Movement2D spins the roll instead.
			euler.z = Mathf.Lerp(euler.z, tarEulerZ, 5 * Time.deltaTime);
		}
	}

	void FixedUpdate()
	{
		// Example: a curForce of 1000 pushes 200 along the jet's local forward axis each physics
		// step.
		rigidbody.AddRelativeForce(0 , 0 , normalizedSpeed * curForce);
	}
	/// <summary>
	/// Updates the movement of the plane to a 2D system. No planes on windows
	/// </summary>
	void Movement2D(){

	    // The boost runs for acceleratedLifeTime seconds at 1.5 times maxForce, then falls back to
	    // maxForce. It runs after input, which resets tarForce every frame, so the boost overrides
	    // braking.
	    if (bDoingAcceleration)
		{
			tarForce = maxForce * 1.5f;
			accelerationCreateTime += Time.deltaTime;
			if (accelerationCreateTime >= acceleratedLifeTime)
			{
				accelerationCreateTime = 0;
				tarForce = maxForce;
				bDoingAcceleration = false;
			}
		}
		// Eases toward the target rather than jumping, so brakes and boosts ramp in over several
		// frames.
		curForce = Mathf.Lerp(curForce, tarForce, 5 * Time.deltaTime);

		if (ismissionStarted && health > 0)
		{
			if (ismissionStarted && health > 0)
			{
				// Swaps the axes for landscape holding: new x = -old y, new y = old x.
				if (horizontalOrientation && !LevelBehaviors.bPlayerDead)
				{
					float v = accelerator.x;
					accelerator.x = -accelerator.y;
					accelerator.y = v;
				}
				// Pitch input is ignored for freezeTime seconds after the start. Example: an
				// accelerator.x of 0.25 aims the pitch at 90 degrees.
				if (Time.time > (startTime + freezeTime))
				{
					euler.x = Mathf.Lerp(euler.x, accelerator.x * 360, 1 * Time.deltaTime);
				}
			}
		}
		else if (health <= 0)
		{
			// GlobalVariables.bPlayerDead gates the sound, so the explosion plays only on the
			// first dead frame.
			if (! GlobalVariables.bPlayerDead)
			{
				SoundManager.instance.PlayAudioClip(MenuResources.SFX_Explosion, gameObject.transform.position, 1f);
			}
			GlobalVariables.bPlayerDead = true;
			// While crashing, the jet speeds up by 100 per second and pitches 50 degrees per
			// second toward the chosen side, stopping past 80 or -270. It also rolls 500 degrees
			// per second.
			maxForce += 100 * Time.deltaTime;
			if (goDownRight)
			{
				if (euler.x <= 80)
				{
					euler.x += 50 * Time.deltaTime;
				}
			}
			else
			{
				if (euler.x >= -270)
				{
					euler.x -= 50 * Time.deltaTime;
				}
			}
			euler.z += 500 * Time.deltaTime;
		}
		// Yaw is pinned to 270 every frame, matching rotationFirstTime, so flight stays in one
		// vertical plane.
		euler.y = 270;

		var targetRotation = Quaternion.Euler(euler);
		// Quaternion.Lerp clamps its factor to 1, so with a sensitivity of 10 the transform takes
		// the target rotation at once.
		transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, sensitivity);
    }
	
	/// <summary>
	/// Updates the windows movement.
	/// </summary>
	void UpdateWindowsMovement()
	{
		if(LevelBehaviors.bPlayerDead)
				return;
		// Ratio between time and distance
		float ratio = 30f;
		if (Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S))
		{
			// Example: at 60 fps this gives 0.5, which aims the pitch at 180 degrees. The input
			// value scales with frame time.
			accelerator.x = ratio * Time.deltaTime;
		}
		else if (Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.W))
		{
			accelerator.x = -ratio * Time.deltaTime;
		}
		else
		{
			accelerator.x = 0;
		}
		// Braking needs BrakeSystem's permission. Otherwise the brake is stopped and full force is
		// restored every frame.
		if (Input.GetKey(KeyCode.Space) && BrakeSystem.instance.bCanUse())
		{
			BrakeSystem.instance.UseBrake();
			tarForce = maxForce * brakeRatio;
		}
		else
		{
			BrakeSystem.instance.StopBrake();
			tarForce = maxForce;
			
		}
	}
	/// <summary>
	/// Updates the mobile movement.
	/// </summary>
	void UpdateMobileMovement()
	{
		// Once dead, input is skipped and tarForce keeps its last value.
		if(LevelBehaviors.bPlayerDead)
				return;
		
		// Two or more touches brake, leaving a single touch for the dodge hold. For example, a
		// brakeRatio of 0.4 aims thrust at 40% of maxForce.
		if (Input.touches.Length > 1  && BrakeSystem.instance.bCanUse() )
		{
			BrakeSystem.instance.UseBrake();
			tarForce = maxForce * brakeRatio;
		}
		else
		{
			BrakeSystem.instance.StopBrake();
			tarForce = maxForce;
			
		}
		// Tilt is inverted, so tipping the device one way pitches the jet the other way.
		accelerator.x = -Input.acceleration.x;
	}

	/// <summary>
	/// Updates the level finish scene when the level is finished
	/// </summary>
	void UpdateLevelFinishScene()
	{
		// Same crash motion as in Movement2D, but driven by the level's own health value.
		if (LevelBehaviors.PlayerHealth <= 0)
		{
			maxForce += 100 * Time.deltaTime;
			if (goDownRight)
			{
				if (euler.x <= 80)
				{
					euler.x += 50 * Time.deltaTime;
				}
			}
			else
			{
				if (euler.x >= -270)
				{
					euler.x -= 50 * Time.deltaTime;
				}
			}
			euler.z += 500 * Time.deltaTime;
	
		}
		else
		{
			euler.x = Mathf.Lerp(euler.x, 0, 3 * Time.deltaTime);
			euler.y = 270;
	
		}		

        var targetRotation = Quaternion.Euler(euler);
		transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, sensitivity);

		// curForce is not eased here, so this thrust stays at its last value. It is added once per
		// frame on top of FixedUpdate's.
		rigidbody.AddRelativeForce(0 , 0 , normalizedSpeed * curForce);
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Coin")
		{
			LevelBehaviors.instance.AddCoin(); //Only add in the Level Behaviors
            SoundManager.instance.PlayAudioClip(MenuResources.SFX_CoinCollect,gameObject.transform.position,1.0f);
            GameObject.Instantiate(coinCollectionEffect,transform.position,Quaternion.identity);
            GameObject.Destroy(other.gameObject);
		}
	  	else if(other.gameObject.tag == "HealthPack")
		{
			SoundManager.instance.PlayAudioClip(MenuResources.SFX_CoinCollect,gameObject.transform.position,1.0f);
            GameObject.Instantiate(coinCollectionEffect,transform.position,Quaternion.identity);
            GameObject.Destroy(other.gameObject);
			// A pack refills both the life count and the health percentage.
			LevelBehaviors.lifeLeft = LevelBehaviors.maxLife;
			LevelBehaviors.PlayerHealth = 100;
            InGameGUIManager.instance.UpdateHealth();
		}
		else if(other.gameObject.tag == "Ring")
		{
			LevelBehaviors.instance.ReduceRing();
			GoThroughRings(other.gameObject);

		}
		else if(other.gameObject.tag == "Obstacle")
		{
			// Hits within 0.2 s of the last one are ignored and return before the death check.
			if (collisionTime > 0.2f)
			{
				collisionTime = 0;
				GameObject.Instantiate(GameResources.Particle_SmallExplosion,transform.position,Quaternion.identity);
				SoundManager.instance.PlayAudioClip(MenuResources.SFX_Hit,gameObject.transform.position,1f);
				LevelBehaviors.instance.ReduceLife(1);
			}
			else
			{
				return;
			}
		}
		else if(other.gameObject.tag == "Ground")
		{
			// Destroys the player object. Unity defers destruction to the end of the frame, so the
			// life check below still runs.
			ShowExplosion(gameObject);
			LevelBehaviors.instance.ReduceLife(4);
		}
		
		if(LevelBehaviors.lifeLeft <= 0)
		{
			// A pitch at or past -90 decides which way the crash spins.
			if (euler.x <= -90)
			{
				goDownRight = false;
			}
			else
			{
				goDownRight = true;
			}
			LevelBehaviors.bPlayerDead = true;
		}
			
	}
	/// <summary>
	/// Goes the through rings.
	/// </summary>
	/// <param name="other">Other.</param>
	private void GoThroughRings(GameObject other)
	{
		SoundManager.instance.PlayAudioClip(MenuResources.SFX_GoThroughA,gameObject.transform.position,1f);
        GameObject.Instantiate(fountainEffect,transform.position,Quaternion.identity);
        GameObject.Destroy(other.gameObject);
	}
	/// <summary>
	/// Shows the explosion. when player collides with ground
	/// </summary>
	/// <param name="obj">Object.</param>
	/// <param name="delay">Delay.</param>
	void ShowExplosion(GameObject obj,float delay = 0f)
	{
		SoundManager.instance.PlayAudioClip(MenuResources.SFX_Explosion,obj.transform.position,1f);
		GameObject.Instantiate(GameResources.Particle_GroundExplosion,transform.position,Quaternion.identity);
		GameObject.Destroy(obj,delay);
	}
	/// <summary>
	///  Raises the enable event.
	/// </summary>
	void OnEnable()
	{
		// Paired with the removal in OnDisable, so a disabled jet stops receiving holds.
		Messenger<TouchInfo>.AddListener("HoldOnEmptyArea", onHold);
	}

	/// <summary>
	/// Raises the disable event.
	/// </summary>
	void OnDisable()
	{
		Messenger<TouchInfo>.RemoveListener("HoldOnEmptyArea", onHold);
	}

	/// <summary>
	/// Raises the hold event.
	/// </summary>
	/// <param name="touchInfo">Touch info.</param>
	public void onHold(TouchInfo touchInfo)
	{
		// Exactly one touch dodges. More than one is a brake and cancels the dodge.
		if (Input.touchCount == 1 )
					bPlaneDodge = true;
				else
					 bPlaneDodge = false;
	}
	/// <summary>
	/// Resets the dodge.
	/// </summary>
	public void ResetDodge()
	{
		bPlaneDodge = false;
	}
	/// <summary>
	/// Disables the collider.
	/// </summary>
	public void DisableCollider()
	{
		if (collider)
		{
			collider.enabled = false;
		}
	}
}
