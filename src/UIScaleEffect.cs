/*
 * Pulses the uniform scale between minScale and maxScale; with the defaults 0.9 to 1.2 at speed
 * 0.5, each half-cycle takes 0.6 seconds.
 */
using UnityEngine;

public class UIScaleEffect : MonoBehaviour
{
	
	float pingPongTime, deltaScale;
	public float speed = 0.5f;
	public float maxScale = 1.2f;
	public float minScale = 0.9f;
	
	// Update is called once per frame
	void Update () 
	{
		pingPongTime += Time.deltaTime * speed;
		float scale = minScale + Mathf.PingPong(pingPongTime, deltaScale);
		transform.localScale = Vector3.one * scale;
	}



	void Start ()
	{
		deltaScale = Mathf.Abs(maxScale - minScale);
	}
}
