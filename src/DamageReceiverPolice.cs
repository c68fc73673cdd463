/*
 * Handles a police car's collisions. It ignores ground, terrain and road objects, and any
 * collision after game over. A hit on the front collider picks the chase turn direction. Touching
 * the player pushes the player horizontally with an impulse of one tenth of the relative speed.
 */
using UnityEngine;

public class DamageReceiverPolice : MonoBehaviour 
{
	VehicleParent vp;
	// Use this for initialization
	void Awake ()
	{
		vp = transform.gameObject.GetComponent<VehicleParent> ();	
	}
	
	void Start () 
	{
		
	}
	
	void OnCollisionEnter(Collision mCollision)
	{		
		if(mCollision.gameObject.CompareTag("Ground") || mCollision.gameObject.gameObject.name.Equals("Terrain") || mCollision.gameObject.gameObject.name.Equals("Quad 2") || mCollision.gameObject.gameObject.name.StartsWith("road") || mCollision.gameObject.gameObject.name.StartsWith("Road"))
			return;
		
		if(Game.gameState == GameState.GameOver)
			return;
			
		if(mCollision.contacts[0].thisCollider.name.Equals("frontcollider"))
		{
			// A positive y of the cross product means the chase target lies on the side the normal
			// turns toward, so the car turns counter-clockwise.
			if(Mathf.Sign(Vector3.Cross(mCollision.contacts[0].normal, vp.targetPointChase - vp.transform.position).y) == 1)
			{
			   vp.chaseTurnDirectionClockWise = false;
		 	}
			else
			{
			   vp.chaseTurnDirectionClockWise = true;
			}                               
	   }
			
		if(mCollision.gameObject.CompareTag("Player"))
		{
			Rigidbody rb = mCollision.gameObject.GetComponent<Rigidbody>();
			if(rb)
			{
				Vector3 direction = mCollision.contacts[0].normal;
				// Flattening the normal keeps the push from lifting the player.
				direction.y = 0;
				
				rb.AddForce(direction * mCollision.relativeVelocity.magnitude/10, ForceMode.Impulse);
			}
		}
	}
}
