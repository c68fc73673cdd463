/*
 * Sets up one mission-select button. For the endless chase and pursuit buttons, the unlock state
 * comes from Game.missionChaseUnlocked or Game.missionPursuitUnlocked. Those buttons hide the lock
 * when the value is above 0 and stop the button's animation when it is 0 or 2. Unlocked endless
 * buttons show a global rank and a best score. Any other button type unlocks by comparing its
 * parent area with the current unlocked map.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class EndlessMissionButton : MonoBehaviour
{
	public MissionButtonType btnProperty = MissionButtonType.EndlessChaseA1;	
	int areaID;

	public GameObject lockSprite;
	public Transform parentTransform;
	public Text rankText;
	public Text bestScoreText;
	void Start ()
	{				
		// The parent's 1-based name gives the area index.
		areaID = int.Parse (parentTransform.name) - 1;
		
		if (btnProperty == MissionButtonType.EndlessChaseA1) {
			if (Game.missionChaseUnlocked >0) {
				lockSprite.SetActive (false);
				 
				// The animation keeps playing only when the unlock value is exactly 1.
				if(Game.missionChaseUnlocked == 2)
				{
					gameObject.GetComponent<Animation>().Stop();
				}
			} else {
				gameObject.GetComponent<Animation>().Stop();
			}
			if(!lockSprite.activeSelf)
			{
				rankText.text = "Global Rank: "+ VelrinorBoard.globalLeaderBoard1Rank;
				bestScoreText.text = "Best:" + Game.endlessChaseScore;
			}							
		} else if (btnProperty == MissionButtonType.EndlessPursuitA2) {
			if (Game.missionPursuitUnlocked >0) {
				lockSprite.SetActive (false);
				 
				if(Game.missionPursuitUnlocked == 2)
				{
					gameObject.GetComponent<Animation>().Stop();
				}
			}else {
				gameObject.GetComponent<Animation>().Stop();
			}
			if(!lockSprite.activeSelf)
			{
				rankText.text = "Global Rank: "+ VelrinorBoard.globalLeaderBoard2Rank;
				bestScoreText.text = "Best:" + Game.endlessPursuitScore;
			}
		} else {
			// The area button unlocks for every area up to and including the current unlocked map.
			if (areaID <= Game.currentUnlockedMap) {
				lockSprite.SetActive (false);
			}
		}		
	}
	
	void OnEnable ()
	{
		// On first activation this runs before Start, while the lock may still be showing, so in
		// practice the rank is refreshed on later re-enables.
		if(!lockSprite.activeSelf)
		{
			if (btnProperty == MissionButtonType.EndlessChaseA1) {
				
				rankText.text = "Global Rank: "+ VelrinorBoard.globalLeaderBoard1Rank;				
			} 
			else if (btnProperty == MissionButtonType.EndlessPursuitA2)
			{
				rankText.text = "Global Rank: "+ VelrinorBoard.globalLeaderBoard2Rank;
			}
		}
	}
	
	public enum MissionButtonType
	{
		EndlessChaseA1 = 0,	EndlessPursuitA2,	EndlessA3
	};
}
