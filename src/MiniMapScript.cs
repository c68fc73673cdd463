/*
 * Centres the minimap on the hero car and supplies the conversions each Blip uses. Unless rotation
 * is locked, LateUpdate rebuilds two ground-plane basis vectors from the car's right and forward
 * axes. GetTransformPoint projects a world offset onto them and multiplies by zoom. Start keeps
 * one of two map objects by stage.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiniMapScript : MonoBehaviour
{
    public static MiniMapScript instance;
    public Transform target;
    public bool lockMapRotation;

	public GameObject miniMap1;
	public GameObject miniMap2;

    public float zoom = 5f;

    Vector2 xRotation = Vector2.right;
    Vector2 yRotation = Vector2.up;
    public bool clampCircular = true;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        target = HeroCarProperty.instance.transform;

        if (LevelsMissionManager.instance.currentStage == 0)
        {
            miniMap1.SetActive(true);
            Destroy(miniMap2);
        }
        else if (LevelsMissionManager.instance.currentStage == 1)
        {
            miniMap2.SetActive(true);
            Destroy(miniMap1);
        }
    }

    void LateUpdate()
    {
        if (lockMapRotation)
        {
            return;
        }

        xRotation = new Vector2(target.right.x, -target.right.z);
        yRotation = new Vector2(-target.forward.x, target.forward.z);
    }

    public Vector2 GetTransformPoint(Vector3 mPosition)
    {
        // Example: with rotation locked the bases stay right and up, so an object 2 units east of
        // the car at zoom 5 lands at (10, 0).
        Vector3 diff = mPosition - target.position;
        Vector2 mVect = diff.x * xRotation;
        mVect += diff.z * yRotation;
        mVect *= zoom;
        return mVect;
    }

    public Vector2 ClampInBounds(Vector2 point)
    {
        Rect rect = GetComponent<RectTransform>().rect;

        if (!clampCircular)
        {
            point = Vector2.Max(point, rect.min);
            point = Vector2.Min(point, rect.max);
            return point;
        }

        // Circular mode uses a fixed radius of 64, not the rect size.
        return Vector2.ClampMagnitude(point, 64f);
    }

    public Vector3 GetTransformRotation(Vector3 mRotation)
    {
        if (lockMapRotation)
        {
            // On a locked map only the object's own yaw turns the marker.
            return new Vector3(0, 0, -mRotation.y);
        }

        return new Vector3(0, 0, target.eulerAngles.y - mRotation.y);
    }

    private void OnDestroy()
    {
        instance = null;
    }
}
