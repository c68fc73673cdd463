/*
 * Steps a row of houses between three blocks with the left and right buttons. Each step moves
 * every house 65 units along x and hides the button that would go past either end.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIStuffHandler : MonoBehaviour {

	public static UIStuffHandler instance;
	public int currentBlock;
	public Button rightBtn;
	public Button leftBtn;
	public MoveAreaHouse[] moveAreaHouse;

	void Awake()
	{ 
		instance = this;
	}

	void  OnDestroy()
	{
		instance = null;
	}

	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Example: at block 0, a press moves to block 1, targets x-65 for every house and shows the
	/// left button; a press at block 2 does nothing.
	/// </summary>
	public void RightBtn()
	{
		if(currentBlock < 2)
		{
			currentBlock++;
			leftBtn.gameObject.SetActive(true);
			MoveHouse(-65f);
			if(currentBlock == 2)
			{
				rightBtn.gameObject.SetActive(false);
			}
		}
	}
	public void LeftBtn()
	{
		if(currentBlock > 0)
		{
			currentBlock--;
			rightBtn.gameObject.SetActive(true);
			MoveHouse(65f);
			if(currentBlock == 0)
			{
				leftBtn.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Each house offsets from its current position, so pressing again before a slide ends leaves
	/// houses short of a whole number of 65-unit steps.
	/// </summary>
	void MoveHouse(float mValue)
	{
		for(int i = 0; i < moveAreaHouse.Length; i++)
		{
			moveAreaHouse[i].SetOffset(mValue);
		}
	}

	internal void EnableAllHouses(bool isEnabled)
	{
		for(int i = 0; i < moveAreaHouse.Length; i++)
		{
			moveAreaHouse[i].gameObject.SetActive(isEnabled);
		}
	}


}
