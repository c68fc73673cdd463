using UnityEngine;
using UnityEngine.UI;

public class PursuitHealthBarRotation : MonoBehaviour {
    public Transform canvasRect;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Turns the bar toward the camera every frame so it stays readable from any angle.
        canvasRect.LookAt(Camera.main.transform.position);
    }
}
