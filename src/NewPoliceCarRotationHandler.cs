/*
 * Trigger sensor on a child of the police car that feeds its parent's PoliceCarController.
 * Entering another police car sets a turn direction and hitCounter, and the player car's rear
 * collider sets heroCarAvoidBump. Any collider other than the player and hero car, police cars
 * included, sets STOP_ACCELERATION and a turn direction from the chase point. Leaving any trigger
 * clears STOP_ACCELERATION, and OnTriggerStay sets it again while a blocking collider remains.
 */
using UnityEngine;

public class NewPoliceCarRotationHandler : MonoBehaviour
{
    PoliceCarController vp;

    void Start()
    {
        // The controller must be on the direct parent; Start caches it once.
        vp = transform.parent.GetComponent<PoliceCarController>();
    }

    void OnTriggerEnter(Collider mCollider)
    {
        if (mCollider.gameObject.CompareTag("Police"))
        {
            // The cross-product y is non-negative when the other car heads to this car's right or
            // parallel, which gives false.
            vp.chaseTurnDirectionClockWise = ((Mathf.Sign(Vector3.Cross(vp.transform.forward, mCollider.gameObject.transform.forward).y) >= 0) ? false : true);
            vp.hitCounter = 2;
        }

        if (mCollider.gameObject.CompareTag("Player") || mCollider.gameObject.CompareTag("HeroCar"))
        {
            if (mCollider.gameObject.CompareTag("Player") && mCollider.gameObject.name.Equals("rearcollider"))
            {
                vp.heroCarAvoidBump = 4;
            }
        }

        else
        {
            vp.chaseTurnDirectionClockWise = ((Mathf.Sign(Vector3.Cross((mCollider.gameObject.transform.position - vp.transform.position), (vp.targetPointChase - transform.position)).y) == 1) ? false : true);
            vp.STOP_ACCELERATION = true;
            vp.stopAccelerationCounter = 0;
        }
    }

    void OnTriggerStay(Collider mCollider)
    {
        if (mCollider.gameObject.CompareTag("Destination") || mCollider.gameObject.CompareTag("Player") || mCollider.gameObject.CompareTag("HeroCar"))
        {
            if (mCollider.gameObject.CompareTag("Player") && mCollider.gameObject.name.Equals("rearcollider"))
            {
                // Staying by the rear collider raises the value from the 4 set on entry to 10.
                vp.heroCarAvoidBump = 10;
            }
        }

        else
        {
            vp.STOP_ACCELERATION = true;
            vp.stopAccelerationCounter = 0;
        }
    }

    void OnTriggerExit(Collider mCollider)
    {
        if (mCollider.gameObject.CompareTag("Player") && mCollider.gameObject.name.Equals("rearcollider"))
        {
            vp.heroCarAvoidBump = 0;
        }        
        vp.STOP_ACCELERATION = false;
    }
}
