/*
 * Halts a police car's acceleration while its trigger touches anything other than the destination,
 * the player, wheel rim colliders or ground. Any exit clears the halt at once, and again one
 * second later through a scheduled call that is only queued when none is pending.
 */
using UnityEngine;

public class PoliceCarRotationHandler : MonoBehaviour {

	VehicleParent vp;
	void Start () 
	{
		vp = transform.parent.GetComponent<VehicleParent>();
	}

	void OnTriggerEnter(Collider mCollider)
	{
		if(mCollider.gameObject.CompareTag("Destination") || mCollider.gameObject.CompareTag("Player") || mCollider.gameObject.name.Contains("Rim Collider")
		|| mCollider.gameObject.CompareTag("Ground"))
				return;
		
		vp.STOP_ACCELERATION = true;
	}

	void OnTriggerStay(Collider mCollider)
	{
		if(!mCollider.gameObject.CompareTag("Destination") && !mCollider.gameObject.CompareTag("Player") && !mCollider.gameObject.name.Contains("Rim Collider")
		&& !mCollider.gameObject.CompareTag("Ground"))
			vp.STOP_ACCELERATION = true;	
	}

	void OnTriggerExit(Collider mCollider)
	{
		// Exit does not filter the collider, so leaving an ignored object also clears the halt.
		if(!IsInvoking("DeactivateManualTurning"))
		{
			Invoke("DeactivateManualTurning",1f);
		}
		vp.STOP_ACCELERATION = false;
	}

	void DeactivateManualTurning()
	{
		vp.STOP_ACCELERATION = false;
	}
}
