/*
 * Fills one leaderboard row with rank, name and score, and shows an up or down arrow with the size
 * of the rank change.
 */
using UnityEngine;
using UnityEngine.UI;

public class LBEntryStub : MonoBehaviour 
{

	public Text playerRank;
	public Text playerName;
	public Text playerScore;
	public Text upArrowRank;
	public Text downArrowRank;

	// Use this for initialization
	void Start () {
	
	}

	public void UpdateValue(int pRank, string pName, float pScore)
	{
		playerRank.text = pRank.ToString();
		playerName.text = pName;
		playerScore.text = pScore.ToString();
	}

	public void UpdateString(string pRank, string pName, string pScore)
	{
		playerRank.text = pRank;
		playerName.text = pName;
		playerScore.text = pScore;
	}

	public void UpdateRanks(int rank)
	{
		string rankUp = "" + rank;
		string rankDown = "" + (rank*-1);

		// A positive change shows the up arrow with that number, and a negative one shows the down
		// arrow with its absolute value, so -3 displays "3". Zero shows neither arrow.
		bool rankUpActive = (rank > 0);
		bool rankDownActive = (rank < 0);

		// Arrows are only ever turned on here, so ResetUpdateRanks must run first to clear an
		// arrow left from earlier data.
		if(rankUpActive)
		{
			upArrowRank.text = rankUp;
			upArrowRank.transform.parent.gameObject.SetActive(rankUpActive);
		}

		if(rankDownActive)
		{
			downArrowRank.text = rankDown;
			downArrowRank.transform.parent.gameObject.SetActive(rankDownActive);
		}
	}

	public void ResetUpdateRanks()
	{
		upArrowRank.transform.parent.gameObject.SetActive(false);
		downArrowRank.transform.parent.gameObject.SetActive(false);
	}


}
