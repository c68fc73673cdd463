/*
 * Tracks the current run's checkpoint count and earned money, and refreshes the HUD cash label on
 * each gain.
 */
using UnityEngine;

public class ScoreVelrinorManager : MonoBehaviour {

	public static ScoreVelrinorManager instance;

    public int moneyEarned;

    internal int chkPointCount;

    void Awake()
    {
        instance = this;
        chkPointCount = 0;
    }

    internal void AddScore()
    {
        
    }

    internal void SaveScore()
    {
        Game.SaveGameSettings();
    }

    internal void AddNearMissMoney(int mMoney)
    {
        moneyEarned += mMoney;
        HudScreen.instance.AnimateBonusMoneyStub(mMoney);

        HudScreen.instance.UpdateCashLabel(moneyEarned);
    }

	internal void AddCheckpoint()
	{
		chkPointCount++;

        // Every third checkpoint activates the next blip, and Game.achFour keeps the highest count
        // reached.
        if((chkPointCount % 3) == 0)
        {
            ChaseLevelManager.instance.activateNextBlip();
        }

		if (chkPointCount > Game.achFour) {
			Game.achFour = chkPointCount;
		}

		HudScreen.instance.UpdateCheckPointLabel(chkPointCount);

		// The reward grows with both count and time: the 4th checkpoint with currentTime 12.6 pays
		// 4 × 13 = 52.
		int checkpointReward = chkPointCount * Mathf.RoundToInt(GameTimer.instance.currentTime);
		AddCheckpointMoney(checkpointReward);
	}

	public void AddCheckpointMoney(int checkpointMoney)
	{
		moneyEarned += checkpointMoney;
		HudScreen.instance.AnimateBonusMoneyStub(checkpointMoney);

		HudScreen.instance.UpdateCashLabel(moneyEarned);
	}

	void OnDestroy()
    {
		instance = null;
    }
}
