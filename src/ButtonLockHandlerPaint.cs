/*
 * Shows the paint lock icons and tints each paint swatch with the selected car's colours, both
 * refreshed by RefreshPaintButtons; the static instance lives from Awake to OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
public class ButtonLockHandlerPaint : MonoBehaviour
{
    public static ButtonLockHandlerPaint instance;

    public GameObject[] lockSprite;
    public Image[] paintImages;

    void Awake()
    {
        instance = this;
    }

    internal void RefreshPaintButtons(int selectedCar)
    {
        for (int i = 0; i < lockSprite.Length; i++)
        {
            bool isActive = false;
            // Same rule as the alloy buttons: a null array shows every lock, otherwise 1 means
            // locked.
            if (GarageCarProperty.instance.paintLockedID == null)
                isActive = true;
            else
                isActive = GarageCarProperty.instance.paintLockedID[i] == 1;
            lockSprite[i].SetActive(isActive);
        }

        for (int i = 0; i < paintImages.Length; i++)
        {
            // carSequenceIndex holds 1-based positions, so subtract 1 to index velriNorCars;
            // swatch i takes that car's colour i.
            int adjustedCarIndex = GameVariables.carSequenceIndex[selectedCar] - 1;
            paintImages[i].color = VelriNorCarSettings.instance.velriNorCars[adjustedCarIndex].carColors[i];
        }
    }

    private void OnDestroy()
    {
        instance = null;
    }
}
