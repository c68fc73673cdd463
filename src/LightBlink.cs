/*
 * Swaps red and blue light objects every six frames and plays the siren when Game.musicMuted is 1
 * and the siren isn't already playing.
 */
using UnityEngine;

public class LightBlink : MonoBehaviour
{

		public GameObject redLight;
		public GameObject blueLight;
		public AudioSource sirenSound;
		public int blinkcounter;
	
		// Use this for initialization
		void Start ()
		{

		}




		public void StartBlinking ()
		{

		}


		// Update is called once per frame
		public void Update ()
		{
				if (sirenSound) {
						bool shouldPlaySiren = Game.musicMuted == 1;
						if (shouldPlaySiren && !sirenSound.isPlaying) {
								sirenSound.Play ();
						}
						
				}

				// The counter cycles from 0 to 11: 0 shows red, 6 shows blue, and 11 resets it to
				// -1 so the next frame lands on 0.
				blinkcounter += 1;
				if (blinkcounter == 0) {
						redLight.SetActive (true);
						blueLight.SetActive (false);
				} else if (blinkcounter == 6) {
						redLight.SetActive (false);
						blueLight.SetActive (true);
				} else if (blinkcounter >= 11) {
						blinkcounter = -1;	
				}

		}
	
}
