/*
 * Places one minimap marker. Each LateUpdate it maps the target's world position through
 * MiniMapScript, optionally clamps it to the map, scales it by the map zoom and turns it to the
 * target's heading. The map comes from the static instance in Start, so MiniMapScript's Awake must
 * run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class Blip : MonoBehaviour
{
    public Transform target;
    public MiniMapScript miniMap;
    RectTransform mRectTransform;
    Canvas mCanvas;
    public bool clampBlip = true;
    public bool scaleBlip = true;
    public bool rotateBlip = true;

    // Start is called before the first frame update
    void Start()
    {
        miniMap = MiniMapScript.instance;
        mRectTransform = GetComponent<RectTransform>();
    }

    void LateUpdate()
    {
        if (target == null)
        {
            return;
        }

        Vector2 point = miniMap.GetTransformPoint(target.position);

        if (clampBlip)
        {
            point = miniMap.ClampInBounds(point);
        }
        if (scaleBlip)
        {
            mRectTransform.localScale = new Vector3(miniMap.zoom, miniMap.zoom, 1);
        }
        if (rotateBlip)
        {
            mRectTransform.localEulerAngles = miniMap.GetTransformRotation(target.eulerAngles);
        }

        mRectTransform.localPosition = point;
    }

    internal void SetTarget(Transform mTarget)
    {
        target = mTarget;
        // Makes the marker visible; this object must carry an Image component.
        GetComponent<Image>().enabled = true;
    }
}
