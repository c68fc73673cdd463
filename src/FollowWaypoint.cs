/*
 * Steers a traffic car along a linked chain of VehicleWaypoint objects. Each frame it hands the
 * car the current point as its chase target and a speed scaled from the point's value. It moves on
 * to nextPoint once within twice the point's radius. When the chain ends, it sets targetSpeed to
 * 0, which halts the car's FixedUpdate logic.
 */
using UnityEngine;

public class FollowWaypoint : MonoBehaviour
{
    public VehicleWaypoint currentTargetPoint;

    public FakeCarControlScriptVelocityBased car;

    Transform myTransform;

    public Transform[] wheels;

    float fakeRotation;
    public float deltaRotation = 5;

    // Start is called before the first frame update
    void Start()
    {
        // Replaces any inspector-assigned car with the component on this object.
        car = GetComponent<FakeCarControlScriptVelocityBased>();
        myTransform = transform;
        car.targetSpeed = car.maxSpeed;
    }

    // Update is called once per frame
    void Update()
    {
        // A far-away sleeping car keeps its last target until it is woken.
        if(car.stopCar) {
            return;
        }
        if(currentTargetPoint == null) {
            car.targetSpeed = 0;
            return;
        }

        float currentDistance = (currentTargetPoint.position - car.rb.position).sqrMagnitude;

        car.targetPointChase = currentTargetPoint.position;

        if(LevelsMissionManager.instance && LevelsMissionManager.instance.currentMission == 14) {
            // For example, a waypoint speed of 0.6 gives 15 in mission 14 and 12 otherwise.
            car.targetSpeed = currentTargetPoint.speed * 25;
        }else{
            car.targetSpeed = currentTargetPoint.speed * 20;
        }
        // Compares squared distances against (2*radius)^2. For example, a radius of 3 switches
        // points within 6 units. Only one point is advanced per frame.
        if(currentDistance < currentTargetPoint.radius * currentTargetPoint.radius * 4) {
            currentTargetPoint = currentTargetPoint.nextPoint;
            if(currentTargetPoint == null) {
                car.targetSpeed = 0;
                return;
            }
        }
    }


    Quaternion GetRotation() {
        // Both helpers flatten the direction to the target so the resulting rotation is yaw only.
        Vector3 relativePos = currentTargetPoint.transform.position - myTransform.position;

        relativePos.y = 0;
        var rotation = Quaternion.LookRotation(relativePos);

        return rotation;
    }

    Quaternion WheelRotation(Transform mWheel) {
        Vector3 relativePos = currentTargetPoint.transform.position - mWheel.position;

        relativePos.y = 0;
        Quaternion rotation = Quaternion.LookRotation(relativePos, GlobalControl.worldUpDir);

        return rotation;
    }
}
