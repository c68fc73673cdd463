/*
 * Reacts to this police car's collisions by updating its PoliceCarController. Contacts with
 * ground, terrain or road, and any contact after game over, are ignored. A hit on the front
 * collider sets the turn direction from the contact normal and the chase point, every remaining
 * hit sets hitCounter to 4, and hitting the player car shoves it and throws this car back.
 */
using UnityEngine;

public class NewDamageReceiverPolice : MonoBehaviour
{
    private PoliceCarController vp;

    void Awake()
    {
        vp = gameObject.GetComponent<PoliceCarController>();
    }
    void Start()
    {
    }

    void OnCollisionEnter(Collision mCollision)
    {
        if (mCollision.gameObject.CompareTag("Ground"))
        {
            return;
        }

        if (mCollision.gameObject.gameObject.name.Equals("Terrain") || mCollision.gameObject.gameObject.name.Equals("Quad 2"))
        {
            return;
        }

        if (mCollision.gameObject.gameObject.name.StartsWith("road") || mCollision.gameObject.gameObject.name.StartsWith("Road"))
        {
            return;
        }

        if (Game.gameState == GameState.GameOver)
        {
            return;
        }
        
        if (mCollision.contacts[0].thisCollider.name.Equals("frontcollider"))
        {
            // A positive cross-product y gives counter-clockwise (false); Mathf.Sign returns 1 for
            // zero, so a straight-on hit also gives false.
            vp.chaseTurnDirectionClockWise = ((Mathf.Sign(Vector3.Cross(mCollision.contacts[0].normal, vp.targetPointChase - transform.position).y) == 1) ? false : true);
        }

        vp.hitCounter = 4;
        if (mCollision.gameObject.CompareTag("Player") || mCollision.gameObject.CompareTag("HeroCar"))
        {
            Rigidbody targetBody = mCollision.gameObject.GetComponent<Rigidbody>();
            if (targetBody)
            {
                Vector3 vec = mCollision.contacts[0].normal;
                vec.y = 0.0f;

                // The impulse grows with closing speed: 30 units per second gives 0.3 along the
                // flattened normal, which is not renormalized and so is shorter for steep
                // contacts.
                targetBody.AddForce(vec * mCollision.relativeVelocity.magnitude / 100.0f, ForceMode.Impulse);
                vp.hitCounter = 4;
                // Throws this car back along the contact normal, which points from the player car
                // to this one, at 10, the speed PoliceCarController backs a stuck car off at in a
                // collision, so the two separate.
                vp.rb.velocity = vec * 10.0f;
            }
        }
    }
}
