/*
 * Tracks the player car's health: collisions lower it, and the result drives a health bar that
 * floats over the car, engine smoke, and game over. Game over also comes when the car falls below
 * a height of -5. Awake publishes the static instance and OnDestroy clears it; LevelProperty reads
 * HealthDamageRatio through it when rating the level. Start must run before Update, because Update
 * uses myTransform and the bar components that Start fills in.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DamageReceiver : MonoBehaviour 
{
	public static DamageReceiver instance;
	 
	VehicleParent vp;
	HeroCarWobble carWobble;
	bool carExploded;
	 
	[Header ("Damage Properties")]
	public int damageThreshold = 180;
	 public float floatDamageFactor = 0.1f;
	public bool turnDamageOn;
	 public float floatCurrentHealth = 10f;
	 public float floatMaxHealth = 10f;
	 	
	[Header ("Health UI")]
	public Slider healthBar;	
	RectTransform healthBarRect;
	CanvasGroup barCanvasGroup;
	
	public RectTransform CanvasRect;
	Camera mainCamera;
	float initialSmokeEmission;
	[Header ("Smoke Particles")]
	public ParticleSystem smoke;
	
	// Public variables
	public float damageTimeOut = 5f;
	[Header ("Car Blink")]
	public MeshRenderer carBodyMesh;
	public float blinkFactor = 2f; 
	public bool blink;
	 
	// Use this for initialization
	void Awake () 
	{
		// Last one awake wins; OnDestroy resets this to null.
		instance = this;
		vp = transform.gameObject.GetComponent<VehicleParent> ();
        carWobble = transform.gameObject.GetComponent<HeroCarWobble>();
        CanvasRect = GameObject.Find("Canvas").GetComponent<RectTransform>();
        turnDamageOn = true;
        mainCamera = Camera.main;
       		
	}
	
	void Start ()
	{
		// Both values come from the per-car settings, so the health ratio starts at 1.
		if (VelriNorCarSettings.instance)
        {            
            // carSequenceIndex is 1-based, so one is subtracted to index velriNorCars.
            int sequenceIndex = GameVariables.carSequenceIndex[Game.currentCarIndex] - 1;
            
            VelriNorCarSettings.VelriNorCarSetting newVelriNorCarSettings = VelriNorCarSettings.instance.velriNorCars[sequenceIndex];
			floatCurrentHealth = newVelriNorCarSettings.currentHealth;
			floatMaxHealth = floatCurrentHealth;		
		}
		
		// Remembers the authored emission rate, then zeroes it, so smoke only appears once damage
		// rescales it.
		if(smoke != null)
		{
			initialSmokeEmission = smoke.emissionRate;
			smoke.startSize = 0.5f;
			smoke.emissionRate = 0;
		}
		
		// The HUD slider, when present, replaces any slider assigned in the inspector.
		if(HudScreen.instance)
		{
			healthBar = HudScreen.instance.healthSlider;
		}

		if(healthBar != null)
		{
			healthBarRect = healthBar.gameObject.GetComponent<RectTransform>();
			barCanvasGroup = healthBar.gameObject.GetComponent<CanvasGroup>();
			healthBar.value = HealthDamageRatio;
		}

		myTransform = transform;
	}

	// Update is called once per frame
	void Update () 
	{
		float carVelocity = vp.velMag;
		// 2.23694 converts metres per second to miles per hour; faster cars get a larger smoke
		// particle cap.
		float mph = carVelocity * 2.23694f;
		if(smoke != null)
		{
			if(mph > 45f)
			{
				smoke.maxParticles = 100;               
			}
			else if(mph > 20f)
			{
				smoke.maxParticles = 50;
			}
			else if(mph > 10f)
			{
				smoke.maxParticles = 30;
			}
			else
			{
				smoke.maxParticles = 5;
			}
		}

		// An alpha of 0 means the bar is hidden, so placement and easing only run while it is
		// shown.
		if(healthBar != null && barCanvasGroup.alpha > 0)
		{
			Vector2 worldObjPos = mainCamera.WorldToViewportPoint(myTransform.TransformPoint(0,0,-2.1f));
			// Maps the 0..1 viewport point to canvas coordinates centred on zero. For example, x =
			// 0.5 on an 800-wide canvas gives 0.
			Vector2 correctedPos = new Vector2(worldObjPos.x * CanvasRect.sizeDelta.x - CanvasRect.sizeDelta.x * 0.5f,worldObjPos.y * CanvasRect.sizeDelta.y - CanvasRect.sizeDelta.y * 0.5f);
			   
			healthBarRect.anchoredPosition = correctedPos;

			// Eases toward the target ratio only while the whole percentages differ, so the easing
			// stops once they match.
			if((int)(healthBar.value * 100)!= (int)(HealthDamageRatio * 100))
			{
				healthBar.value = Mathf.Lerp(healthBar.value, HealthDamageRatio, Time.deltaTime * 3f);
			}            
			healthBarRect.localEulerAngles = new Vector3(0, 0, mainCamera.transform.eulerAngles.y - myTransform.eulerAngles.y - 180);    
			
		}
		
		// Falling off the map kills the car. carExploded stops this frame-by-frame check from
		// triggering the explosion or game over again.
		if(transform.position.y < -5.0f)
		{
			floatCurrentHealth = 0;
			if(healthBar != null)
				healthBar.value = 0;
			if(vp.explosionHeroCar && !carExploded)
			{
				// Only the fall path increments this counter.
				Game.achThree += 1;
				AudioManager.instance.explodeSound.Play();
				vp.explosionHeroCar.Play();
				carExploded = true;
				Invoke("invokeGameOver", 1f);    
			}
			// Without an explosion effect, game over follows at once, as on the collision path.
			if(vp.explosionHeroCar == null && !carExploded)
			{
				carExploded = true;
				invokeGameOver();
			}
        }
    }
	
	Transform myTransform;
	
	// For accesing the Damage on the car, simply access this class using DamageReceiver.instance.HealthDamageRatio
	internal float HealthDamageRatio
	{
		get{ return floatCurrentHealth/floatMaxHealth;}
	}
	
	void OnCollisionEnter(Collision mCollision)
	{
		// Props cause no damage and still spark even when the game is not running; every other hit
		// is ignored outside the Running state.
		if(mCollision.gameObject.CompareTag("Ground"))
			return;
		
		// For dustbin object . Take 0 damage. just play sound
		if(mCollision.gameObject.CompareTag("Props"))
		{
			//Just play a small sound effect
			AudioManager.instance.dustbinHitSound.Play();
			AnimateSparks(mCollision);  
			return;
		}   
		
		if(Game.gameState != GameState.Running)
			return;
		   
		vp.driftCounter = 0;
		// Damage has a cooldown: turnDamageOn stays false for damageTimeOut seconds until
		// TurnOnDamage restores it. Tutorial levels take no damage but still spark.
		if(turnDamageOn && !LevelProperty.instance.tutorialLevel)
		{
			turnDamageOn = false;
			Invoke ("TurnOnDamage", damageTimeOut);
			
			AudioManager.instance.carHitSound.Play();
			   
			// The impact strength is the largest of the squared relative speed, this car's squared
			// speed and the other body's squared speed.
			float f = mCollision.relativeVelocity.sqrMagnitude;
			
			if(f < mCollision.contacts[0].thisCollider.attachedRigidbody.velocity.sqrMagnitude)
			{
				f = mCollision.contacts[0].thisCollider.attachedRigidbody.velocity.sqrMagnitude;
			}
			
			if(mCollision.contacts[0].otherCollider.attachedRigidbody != null)
			{
				if(f < mCollision.contacts[0].otherCollider.attachedRigidbody.velocity.sqrMagnitude)
				{
					f = mCollision.contacts[0].otherCollider.attachedRigidbody.velocity.sqrMagnitude;
				}
			}
			
			if(!mCollision.gameObject.CompareTag("PursuitCar"))
			{
			   // Police hits always hurt, whatever the threshold. Hits from PursuitCar still start
			   // the cooldown and sound but deal no damage.
			   if(f > damageThreshold || mCollision.gameObject.CompareTag("Police"))
			   {
					// Each hit removes at least 7. For example, f = 400 gives sqrt(400) * 0.1 = 2,
					// raised to 7, so a car with 10 health drops to a ratio of 0.3.
					float instanceOfHitDamage = Mathf.Sqrt(f) * floatDamageFactor;
					if(instanceOfHitDamage < 7)
					{
						instanceOfHitDamage = 7;
					}
					floatCurrentHealth -= instanceOfHitDamage;
				   if(carWobble)
				   {
					   carWobble.DamageWheels(HealthDamageRatio);
				   }
					if(smoke != null)
					{
						smoke.startSize  += 0.2f;
						// Below a ratio of 0.7 the smoke rate grows as health falls. At 0.3 it is
						// the initial rate times 3.2.
						smoke.emissionRate = HealthDamageRatio < 0.7f ? (initialSmokeEmission * (3.5f - HealthDamageRatio)) : 0;
					}					   					   					   						
				   
				   			   	
				   if(healthBar != null) 
				   {
					   barCanvasGroup.alpha = 1;                   
				   }
			   }
			}

			// This check only runs for hits that pass the cooldown and tutorial gate.
			if(floatCurrentHealth <= 0)
			{
				floatCurrentHealth = 0f;
				if(healthBar != null)
					healthBar.value = 0;
				if(vp.explosionHeroCar && !carExploded)
				{
					AudioManager.instance.explodeSound.Play();
					vp.explosionHeroCar.Play();
					carExploded = true;
					Invoke("invokeGameOver", 1f);  
				}
				
				if(vp.explosionHeroCar == null)
				{
					invokeGameOver();
				}          
			}
		}
		AnimateSparks(mCollision);
	}

	/// <summary>
	/// Sparks need a relative speed above 1. Only the first contact plays them, pointing along the
	/// impact direction with the contact normal as up.
	/// </summary>
	private void AnimateSparks(Collision mCollision)
	{
		if(mCollision.relativeVelocity.sqrMagnitude > 1f)
		{
			bool sparkAnimationOver = false;
			Vector3 normPointOfImpact = mCollision.relativeVelocity.normalized;
			foreach(var contact in mCollision.contacts)
			{
				if(vp.sparks && !sparkAnimationOver)
				{
					vp.sparks.transform.position = contact.point;
					vp.sparks.transform.rotation = Quaternion.LookRotation(normPointOfImpact, contact.normal);
					vp.sparks.Play();

					if(vp.sparks1)
					{
						vp.sparks1.transform.position = contact.point;
						vp.sparks1.transform.rotation = Quaternion.LookRotation(normPointOfImpact, contact.normal);
						vp.sparks1.Play();
					}
					
					sparkAnimationOver = true;
				}
			}		
		}
	}
	
	void invokeGameOver()
	{
		GameManager.instance.GameOver(true);
		if(healthBar != null)
			healthBar.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Ends the damage cooldown and stops the blink coroutine. The bar hides unless health is at
	/// 10% or below, where it stays faintly visible at alpha 0.4.
	/// </summary>
	void TurnOnDamage()
	{
		StopAllCoroutines();
		turnDamageOn = true;
		blink = false;
		if(barCanvasGroup != null)
		{
			if(healthBar.value > 0.1f)
			{
				barCanvasGroup.alpha = 0f;
			}
			else
			{
				barCanvasGroup.alpha = 0.4f;
			}
		}
	}
	
	// Coroutine
	IEnumerator BlinkCar()
	{
		// Toggles blink every blinkFactor seconds until TurnOnDamage stops all coroutines.
		while(true)
		{
			blink = !blink;
			yield return new WaitForSeconds(blinkFactor);
		}
	}
	
	void OnDestroy()
	{
		instance = null;
	}	
}
