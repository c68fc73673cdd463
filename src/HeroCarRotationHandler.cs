/*
 * Works as a trigger on a child of the player car. Non-trigger obstacles other than ground halt
 * acceleration when this car's squared speed is under 25 (a speed under 5). On entry, when
 * steering is not manual, the car is yawed by 180 * deltaTime degrees; at 0.02 s that is 3.6°.
 */
using UnityEngine;

public class HeroCarRotationHandler : MonoBehaviour 
{
	VehicleParent vp;
	void Start () 
	{
		vp = transform.parent.GetComponent<VehicleParent>();
	}

	void OnTriggerEnter(Collider mCollider)
	{
		if(mCollider.isTrigger)
			return;

	
		if(!mCollider.gameObject.CompareTag("Ground"))
		{
			if(vp.rb.velocity.sqrMagnitude < 25f)
			{
		 		vp.STOP_ACCELERATION = true;
			}

			if(!vp.steerInputManual)
			{
				vp.rb.transform.Rotate(0, 180 * Time.deltaTime * 1f, 0);
			}			
		}
	}

	void OnTriggerStay(Collider mCollider)
	{
		if(mCollider.isTrigger)
			return;

	
		if(!mCollider.gameObject.CompareTag("Ground"))
		{
			if(vp.rb.velocity.sqrMagnitude < 25f)
			{
		 		vp.STOP_ACCELERATION = true;
			}
		}
	}

	void OnTriggerExit(Collider mCollider)
	{
		if(mCollider.isTrigger)
			return;
	
		if(!mCollider.gameObject.CompareTag("Ground"))
		{
		 	// Leaving any non-ground obstacle clears the halt, whatever the speed.
		 	vp.STOP_ACCELERATION = false;
		}
	}
}
