/*
 * Converts one car's save string into lock flags and upgrade values, and writes them back. The
 * format is "ur<wheel digits>c<paint digits>h<health>g<gear>p<paint id>w<wheel id>". Data that
 * does not start with 'u' nulls both lock arrays and re-enables the garage lock button.
 * LoadCarData also syncs the parsed values with the car's VelriNorCarSettings entry. Every setter
 * saves the whole string right away through SaveCarData.
 */
using System.Text;
using UnityEngine;

public class GarageCarProperty : MonoBehaviour
{
    public static GarageCarProperty instance;

    public int[] wheelsLockedID;
    public int[] paintLockedID;
    public float healthValue;
    public float gearValue;

    public int currentPaintID;
    public float currentWheelID;

    int carID;

    void Awake()
    {
        instance = this;
    }

    internal void LoadCarData(int carIndex,string carData)
    {

        //disable  any select buttons coming from previous methods.
        if (GarageScreenScript.instance)
            GarageScreenScript.instance.DisableLockButton();

        carID = carIndex;

        // Example: "ur1100c101h80g3.5p2w0.25" gives wheels [1,1,0,0], paint [1,0,1], health 80,
        // gear 3.5, paint id 2 and wheel 0.25.
        if (carData[0] != 'u')
        {
            //means non aduu class

            //re enable any back from any non aduu class
            if (GarageScreenScript.instance)
                GarageScreenScript.instance.EnableLockButton();
            wheelsLockedID = null;
            paintLockedID = null;
        }
        else
        {
            //aduu class here

            int indexOfR = carData.IndexOf("r");
            int indexOfC = carData.IndexOf("c");
            int indexOfH = carData.IndexOf("h");
            int indexOfG = carData.IndexOf("g");
            int indexOfP = carData.IndexOf("p");
            int indexOfW = carData.IndexOf("w");

            // Each lock flag is a single character between markers, so a segment holds digits 0 to
            // 9 only, one per entry.
            int lengthOfWheel = (indexOfC - indexOfR) - 1;
            wheelsLockedID = new int[lengthOfWheel];

            for (int i = 0; i < lengthOfWheel; i++)
            {
                wheelsLockedID[i] = (int.Parse(carData[i + indexOfR + 1].ToString()));
            }

            int lengthOfPaint = (indexOfH - indexOfC) - 1;
            paintLockedID = new int[lengthOfPaint];

            for (int i = 0; i < lengthOfPaint; i++)
            {
                paintLockedID[i] = (int.Parse(carData[i + indexOfC + 1].ToString()));
            }


            int healthLength = (indexOfG - indexOfH) - 1;
            string healthText = null;

            // Builds the text character by character from null; an empty segment leaves it null,
            // and float.Parse then throws.
            for (int i = 0; i < healthLength; i++)
            {
                healthText += (carData[i + indexOfH + 1].ToString());
            }
            healthValue = float.Parse(healthText);

            int gearLength = (indexOfP - indexOfG) - 1;
            string gearText = null;

            for (int i = 0; i < gearLength; i++)
            {
                gearText += (carData[i + indexOfG + 1].ToString());
            }
            gearValue = float.Parse(gearText);


            int paintIDLength = (indexOfW - indexOfP) - 1;
            string paintIDText = null;

            for (int i = 0; i < paintIDLength; i++)
            {
                paintIDText += (carData[i + indexOfP + 1].ToString());
            }
            currentPaintID = int.Parse(paintIDText);


            // The wheel id is the last field, so it runs to the end of the string.
            int wheelIDLength = (carData.Length - indexOfW) - 1;
            string wheelIDText = null;

            for (int i = 0; i < wheelIDLength; i++)
            {
                wheelIDText += (carData[i + indexOfW + 1].ToString());
            }
            currentWheelID = float.Parse(wheelIDText);

            int trueIndex = GameVariables.carSequenceIndex[carIndex] - 1;

            VelriNorCarSettings.VelriNorCarSetting currentVelriNorCar = VelriNorCarSettings.instance.velriNorCars[trueIndex];

            // A health of 0 marks a car with no stored upgrades: the settings defaults are copied
            // in and saved at once. Otherwise the saved values overwrite the settings entry.
            if (healthValue == 0)
            {
                healthValue = currentVelriNorCar.currentHealth;
                gearValue = currentVelriNorCar.currentGearRatio;
                currentPaintID = currentVelriNorCar.currentColor;
                currentWheelID = currentVelriNorCar.alloyWheelOffset;

                SaveCarData();
            }
            else
            {
                currentVelriNorCar.currentHealth = healthValue;
                currentVelriNorCar.currentGearRatio = gearValue;
                currentVelriNorCar.currentColor = currentPaintID;
                currentVelriNorCar.alloyWheelOffset = currentWheelID;
            }
        }
    }


    /// <summary>
    /// Writes the fields in the order LoadCarData parses them. Both lock arrays must be non-null,
    /// as they are after loading 'u' data.
    /// </summary>
    internal void SaveCarData()
    {
        StringBuilder sb = new StringBuilder();

        sb.Append("ur");

        for (int i = 0; i < wheelsLockedID.Length; i++)
        {
            sb.Append(wheelsLockedID[i]);
        }

        sb.Append("c");

        for (int i = 0; i < paintLockedID.Length; i++)
        {
            sb.Append(paintLockedID[i]);
        }

        sb.Append("h" + healthValue);
        sb.Append("g" + gearValue);
        sb.Append("p" + currentPaintID);
        sb.Append("w" + currentWheelID);
        Game.SaveCarData(carID, sb.ToString());
        sb.Length = 0;
        sb = null;
    }

    internal void SetHealthValue(float mHealth)
    {
        healthValue = mHealth;
        SaveCarData();
    }

    internal void SetGearRatioValue(float mGear)
    {
        gearValue = mGear;
        SaveCarData();
    }

    internal void SaveCurrentColorValue(int cID)
    {
        currentPaintID = cID;
        SaveCarData();
    }

    internal void SaveCurrentWheelValue(float wID)
    {
        currentWheelID = wID;
        SaveCarData();
    }

    private void OnDestroy()
    {
        instance = null;
    }
}
