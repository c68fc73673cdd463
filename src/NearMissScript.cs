/*
 * Counts a near miss when a CarBody enters this trigger while moving nearly parallel or
 * antiparallel to it. It adds to the player's combo, then shows the bonus popup.
 */
using UnityEngine;

public class NearMissScript : MonoBehaviour 
{    
	public NearMissUIScript nearHitMiss;
    
    void OnTriggerEnter(Collider mCollider)
    {
        if(mCollider.gameObject.CompareTag("CarBody"))
        {
            if(nearHitMiss)
            {
                // Calculating whether our vehicle is moving parallel to the car or not
                float angle = Mathf.Abs(Vector3.Dot(transform.forward, mCollider.gameObject.transform.forward));
                
                // |dot| > 0.97 means the headings are within about 14° of each other, or of
                // opposite.
                if(angle > 0.97f)
                {
                    HeroCarProperty.instance.StartCombo();                    
                    nearHitMiss.ActivateBonusEffect();
                }
            }
        }        
    }
}
