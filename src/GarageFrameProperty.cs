/*
 * A UI panel that, while enabled, moves the EventSystem selection to its selectedObject. When
 * disabled it restores the previously selected object. It can also toggle itself and set its text
 * label.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GarageFrameProperty : MonoBehaviour
{
    public Text economomyValue; 
    public GameObject selectedObject;
    public GameObject lastObjectselected;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnEnable()
    {
        // Records the selection before taking it over, so OnDisable can give it back.
        lastObjectselected = EventSystem.current.currentSelectedGameObject;
        if (selectedObject)
            EventSystem.current.SetSelectedGameObject(selectedObject);
    }

    private void OnDisable()
    {
        // Also checks that a current EventSystem exists, since there may be none when this object
        // is disabled.
        if (lastObjectselected && EventSystem.current) { 
            EventSystem.current.SetSelectedGameObject(lastObjectselected);
        }
    }

    public void ActivateObject()
    {
        gameObject.SetActive(true);
    }

    public void DeactivateObject()
    {
        gameObject.SetActive(false);
    }

    public void SetTextValue(string mText)
    {
        economomyValue.text = mText;
    }
}
