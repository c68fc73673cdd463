/*
 * Keeps a group of traffic cars paused until a collider named FrontDetection enters its trigger
 * box, then releases them all and destroys itself. Start puts the object on layer 14, renames it
 * after its type and adds a trigger BoxCollider if none exists, pausing each assigned car.
 */
using UnityEngine;
using System;

[ExecuteInEditMode]
public class TrafficTriggerController : MonoBehaviour
{
    public FakeCarControlScriptVelocityBased[] trafficCars;

    // Use this for initialization
    void Start()
    {
        gameObject.layer = 14;
        gameObject.name = GetType().ToString();
        if (gameObject.GetComponent<BoxCollider>() == null)
        {
            gameObject.AddComponent<BoxCollider>();
            gameObject.GetComponent<BoxCollider>().isTrigger = true;
        }

        for(int counter = 0; counter < trafficCars.Length; counter++)
        {
            if(trafficCars[counter] != null)
            {
                trafficCars[counter].playOnStart = false;
            }
        }
    }
    private void OnDrawGizmos()
    
    {
        Gizmos.color = Color.blue;
        Gizmos.DrawWireCube( transform.position , transform.localScale);
    }

    private void OnTriggerEnter(Collider mCollider)
    {
        if(mCollider.gameObject.name.Equals("FrontDetection"))
        {
            for (int counter = 0; counter < trafficCars.Length; counter++)
            {
                if (trafficCars[counter] != null)
                {
                    trafficCars[counter].playOnStart = true;
                }
            }

            // Destroying the trigger makes the release happen only once, even if FrontDetection
            // enters again.
            Destroy(gameObject);
        }
    }
}
