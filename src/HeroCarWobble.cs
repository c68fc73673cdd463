/*
 * Holds bounce factors and suspensions for a damage wobble, and maps a 0–1 health value to a
 * wobble index.
 */
using UnityEngine;

public class HeroCarWobble : MonoBehaviour 
{
	public float[] bounceFactor;
	public Suspension[] wheelsToBounce;
	
	public void DamageWheels(float currentHealth)
	{
	}
	
	/// <summary>
	/// Steps are 0.2 wide with strict comparisons. For example, 0.65 gives 3, and exactly 0.8 also
	/// gives 3.
	/// </summary>
	int GetWobbleIndex(float sliderValue)
	{
		if(sliderValue > 0.8f)
		{
			return 4;
		}
		
		if(sliderValue > 0.6f)
		{
			return 3;
		}
		
		if(sliderValue > 0.4f)
		{
			return 2;
		}
		
		if(sliderValue > 0.2f)
		{
			return 1;
		}
		return 0;
	}
}
