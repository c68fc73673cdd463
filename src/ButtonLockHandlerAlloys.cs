/*
 * Drives the alloy-wheel picker: a frame scrolls vertically through 7 slots (index 0 to 6), and
 * lock icons show per wheel. Awake publishes the component as a static instance, and OnDestroy
 * clears it. The up and down buttons change currentIndex, shift the frame's target y by 75 per
 * step and hide whichever arrow has hit an end. Update eases the frame toward that target.
 * RefreshAlloyButtons takes its lock flags from GarageCarProperty.
 */
using UnityEngine;

public class ButtonLockHandlerAlloys : MonoBehaviour
{
    public static ButtonLockHandlerAlloys instance;

    public GameObject[] lockSprite;
    public GameObject leftButton, rightButton;
    public RectTransform frameTransform;

    int currentIndex = 0;
    /// <summary>
    /// Destination for the frame's anchored position; Update eases toward it, so MoveFrame only has
    /// to change this value.
    /// </summary>
    Vector3 target;

    void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        // currentIndex starts at 0, so this branch runs here: it seeds target from the frame's
        // current position and hides the left arrow.
        if(currentIndex == 0)
        {
            target = frameTransform.anchoredPosition;
            MoveFrame(0);
            leftButton.gameObject.SetActive(false);
        }
        else  if (currentIndex == 6)
        {
            MoveFrame(-375);
            rightButton.gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(frameTransform!=null)
            frameTransform.anchoredPosition = Vector3.Lerp(frameTransform.anchoredPosition, target, Time.deltaTime*10f);
    }

    internal void RefreshAlloyButtons(int selectedCar)
    {
        for (int i = 0; i < lockSprite.Length; i++)
        {
            bool isActive = false;
            // A null lock array shows every lock icon; otherwise a flag of 1 shows the icon for
            // slot i.
            if (GarageCarProperty.instance.wheelsLockedID ==null)
                isActive = true;
            else
                isActive = GarageCarProperty.instance.wheelsLockedID[i] == 1;
            lockSprite[i].SetActive(isActive);
        }
    }

    public void BtnDownPressed()
    {
        if (currentIndex < 6)
        {
            currentIndex++;
            leftButton.gameObject.SetActive(true);
            MoveFrame(75);
            if (currentIndex == 6)
                rightButton.gameObject.SetActive(false);
        }
    }

    public void BtnUpPressed()
    {
        if(currentIndex>0)
        {
            currentIndex--;
            rightButton.gameObject.SetActive(true);
            MoveFrame(-75);
            if (currentIndex == 0)
                leftButton.gameObject.SetActive(false);

        }
    }

    void MoveFrame(float mOffSet)
    {
        target.y += mOffSet;
    }

    private void OnDestroy()
    {
        instance = null;
    }
}
