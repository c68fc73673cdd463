using UnityEngine;

/// <summary>
/// Chase missions: the police cars waiting in the level and the minimap blips handed out to cops
/// as they start chasing.
/// </summary>
public class ChaseLevelManager : MonoBehaviour {

	public static ChaseLevelManager instance;

	public PoliceCarController[] waitingCars;		//cops that stay idle until activateNextBlip starts them
	public Blip[] blips;							//minimap markers, given out in order
	int nextCar;
	int nextBlip;

	void Awake () {
		instance = this;
	}

	void Start () {
		for(int i = 0; i < waitingCars.Length; i++)
		{
			waitingCars[i].playOnStart = false;
		}
	}

	void OnDestroy () {
		instance = null;
	}

	/// <summary>
	/// Gives each car that starts chasing the next free blip; cars beyond the last blip get none.
	/// </summary>
	public void activateNextBlips (PoliceCarController[] policeCars) {
		for(int i = 0; i < policeCars.Length; i++)
		{
			GiveBlip(policeCars[i]);
		}
	}

	/// <summary>
	/// Starts the next waiting cop and gives it a blip; nothing once every cop is chasing.
	/// </summary>
	public void activateNextBlip () {
		if(nextCar >= waitingCars.Length)
			return;
		PoliceCarController car = waitingCars[nextCar++];
		car.playOnStart = true;
		GiveBlip(car);
	}

	void GiveBlip (PoliceCarController car) {
		if(nextBlip >= blips.Length)
			return;
		blips[nextBlip++].SetTarget(car.transform);
	}
}
