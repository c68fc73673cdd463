/*
 * Keeps one persistent scene object holding the per-car table edited in the inspector: unlock
 * costs, gear ratios, paint options with lock flags, health values and alloy wheel options. Awake
 * keeps the first instance across scene loads and destroys any later duplicate, so instance refers
 * to the surviving object.
 */
using UnityEngine;

public class VelriNorCarSettings : MonoBehaviour 
{
    public static VelriNorCarSettings instance;

	[System.Serializable]
	public class VelriNorCarSetting
	{
		public bool Locked = false;

        [Header("Economy")]
		public int starToUnlock = 3;
		public int moneyToPurchase = 1000;

		public string carName = "Car";

		// Gears

		[Header("Gears")]
		public float startGearRatio;
		public float maxGearRatio;
		public float currentGearRatio;

		// Car Paint 
		[Header("Paint")]
		public Color[] carColors;
		public Color[] carShine;
		public int currentColor = 0;
		public bool[] carColorLockedStatus;

        [Header("Health")]
        public float starthealth;
        public float maxhealth;
        public float currentHealth;

        [Header("Alloys")]
		public bool[] alloyWheelLockedStatus;
		public float alloyWheelOffset = 0f;
	};

	/// <summary>
	/// AnalyticsDemo indexes this table with a carSequenceIndex value minus one.
	/// </summary>
	public VelriNorCarSetting[] velriNorCars;

    void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
