/*
 * Bonus popup that rises 5 local units at 20 units per second (a quarter second), then hides
 * itself and returns to its start. Activating it only re-enables the object, which restarts the
 * rise.
 */
using UnityEngine;

public class NearMissUIScript : MonoBehaviour 
{
	Vector3 startPos;
	Vector3 targetPos;

	// Use this for initialization
	void Awake () 
	{
	 	
	}

    void Start()
    {
        // Start runs only on the first activation, so the rest position is captured once.
        startPos = transform.localPosition;

        targetPos = startPos;
        targetPos.y += 5;
	}
	
	// Update is called once per frame
	void Update () 
	{
		transform.localPosition = Vector3.MoveTowards(transform.localPosition, targetPos, Time.deltaTime * 20f);

		// MoveTowards lands exactly on the target, so this exact comparison does become true.
		if(transform.localPosition.y == targetPos.y)
		{
			DeactivateGameObject();
		}
	}

	void DeactivateGameObject()
	{
		this.gameObject.SetActive(false);
		transform.localPosition = startPos;
	}

	public void ActivateBonusEffect()
    {
        this.gameObject.SetActive(true);
	}
}
