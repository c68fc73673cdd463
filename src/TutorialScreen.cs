/*
 * Tutorial overlay. UpdateMessage sets the text, shows the message panel only for non-empty text,
 * sets the left and right boxes, and activates the screen. The other methods hide the screen,
 * reset the boxes and clear the text, or toggle the arrows.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialScreen : MonoBehaviour {

    public Text message;
    public GameObject leftMessageBox;
    public GameObject rightMessageBox;

	public RectTransform leftArrow;
	public RectTransform rightArrow;

	// Use this for initialization
	void Start () 
	{
	
	}


    public void UpdateMessage (string mValue, bool leftEnable = false, bool rightEnable = false) 
    {
        message.text = mValue;
        // Empty text hides the message's parent panel rather than showing an empty box.
        if (mValue != string.Empty)
        {
            message.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            message.transform.parent.gameObject.SetActive(false);
        }

        leftMessageBox.SetActive(leftEnable);
        rightMessageBox.SetActive(rightEnable);
        gameObject.SetActive(true);
    }

    public void DeactivateObject()
    {
        gameObject.SetActive(false);
    }

    public void DeactivateCustomObjects(bool leftEnable = false, bool rightEnable = false)
    {
        leftMessageBox.SetActive(leftEnable);
        rightMessageBox.SetActive(rightEnable);
        // Clears the text but leaves the message panel's visibility as it was.
        message.text = string.Empty;
    }

	public void UseArrows (bool useLeft = false, bool useRight = false) 
	{
		leftArrow.gameObject.SetActive (useLeft);
		rightArrow.gameObject.SetActive (useRight);
	}

}
