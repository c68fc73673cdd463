using UnityEngine;

public class PlayerMoveMap : MonoBehaviour
{
    public Vector3 startPoint;
    public float speed = 15f;
    public float rotSpeed = 25f;
    // Start is called before the first frame update
    void Start()
    {
        startPoint = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // Scaled by deltaTime, so speed is units per second and rotSpeed degrees per second.
        float move = Input.GetAxis("Vertical") * Time.deltaTime * speed;
        float rot = Input.GetAxis("Horizontal") * Time.deltaTime * rotSpeed;

        // Local-space move, so it follows the current heading.
        transform.Translate(0, 0, move);
        transform.Rotate(0, rot, 0);
    }
}
