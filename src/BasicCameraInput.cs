using UnityEngine;

/// <summary>
/// This component simply reads input through the UnityEngine.Input class (or related implementation) and
/// sends it to the CameraControl component.
/// 
/// You could do this in the CameraControl component itself, but this allows you to
/// replace the input system with another one without changing any camera code.
/// </summary>
[RequireComponent(typeof(VehicleParent))]
[DisallowMultipleComponent]
public class BasicCameraInput : MonoBehaviour
{
    CameraControl cam;

    public string xInputAxis;
    public string yInputAxis;

    void Start()
    {
        // RequireComponent only ensures VehicleParent, so cam can be null; input is then not
        // forwarded.
        cam = GetComponent<CameraControl>();
    }

    void FixedUpdate()
    {
        // Both axis names must be set, otherwise nothing is sent.
        if (cam && !string.IsNullOrEmpty(xInputAxis) && !string.IsNullOrEmpty(yInputAxis))
        {
            cam.SetInput(Input.GetAxis(xInputAxis), Input.GetAxis(yInputAxis));
        }
    }
}
