/*
 * Works as a trigger placed 5 units ahead of an AI car. On a CarStop marker it disables the AI and
 * input components and holds full brake and e-brake. When the trigger leaves, the marker is
 * destroyed, and 3 seconds later FollowAI is re-enabled while BasicInput stays disabled.
 */
using UnityEngine;using System.Collections;

[RequireComponent (typeof (BoxCollider))]
public class OtherCarDetection : MonoBehaviour {
	
	VehicleParent vp;
	FollowAI parentFollowAI;
	BasicInput basicInput;
	
	void Awake () 
	{
		// Sets the fixed probe offset ahead of the parent, overriding any authored placement.
		transform.localPosition = new Vector3(0,0.2f,5f);
		vp = transform.parent.GetComponent<VehicleParent>();
		parentFollowAI = transform.parent.GetComponent<FollowAI>();
		basicInput = transform.parent.GetComponent<BasicInput>();
		
	}
	
	// Use this for initialization
	void Start () 
	{		
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		
	}
	
	void OnTriggerEnter(Collider mCollider)
	{
		if(mCollider.gameObject.CompareTag("CarStop"))
		{
		   
		   	parentFollowAI.enabled = false;
			basicInput.enabled = false;
			vp.SetAccel(0.0f);
			vp.SetBrake(1.0f);
			vp.SetSteer(0.0f);
			vp.SetEbrake(1.0f); 
		}
	}
	 
	void OnTriggerExit(Collider mCollider)
	{
		if(mCollider.gameObject.CompareTag("CarStop"))
		{
			// Destroying the marker keeps the car from stopping at it again.
			Destroy(mCollider.gameObject);
			Invoke("EnableInputComponents",3);	   
	   	}
	}
	
	void EnableInputComponents()
	{
		parentFollowAI.enabled = true;
	    basicInput.enabled = false;		
	}
}
