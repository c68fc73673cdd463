/*
 * Sets up one level button from two 1-based object names: the parent gives the area and the button
 * itself gives the mission. It uses the same unlock rule as mission selection to hide the lock and
 * show saved stars, or to show empty stars otherwise.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LevelButtonsScript : MonoBehaviour {

	public GameObject lockSprite;
	public LevelUIStarController starsFilled;
	public Transform parentTransform;

	void Awake ()
	{
	}

	void Start ()
	{
		int areaID = int.Parse (parentTransform.name)-1;
		int missionID = int.Parse(transform.name)-1;

		// A mission counts as unlocked if its area is earlier than the current map, or it is in
		// the current map with an index no higher than the current unlocked mission.
		if (areaID < Game.currentUnlockedMap || 
		     (	areaID == Game.currentUnlockedMap && missionID <= Game.currentUnlockedMission)
		     		) { 
			lockSprite.SetActive (false);
			int missionStarsFilled = Game.LoadStarValue (areaID, missionID);
			starsFilled.EnableStars (missionStarsFilled);
		} else {
			starsFilled.DisableStars();
		}	
		
		// Mission index 14, from an object named "15", is unlocked in every area up to the current
		// map, whatever the mission progress; its stars keep whatever state the earlier branch
		// set.
		if (areaID <= Game.currentUnlockedMap && missionID == 14) {
			lockSprite.SetActive (false);
		}
	}
}
