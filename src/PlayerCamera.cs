/*
 * Turns the camera each frame toward target without moving it. The rotation eases by smooth1 *
 * deltaTime of the remaining angle, which is about a tenth per frame at 60 fps with the default 6.
 */
using UnityEngine;

public class PlayerCamera : MonoBehaviour
{
    public Transform target;
    public float distance = 15.0f;
    public float height = 5.0f;
    public float heightDamping = 3.0f;
    public float rotationDamping = 3.0f;
	public float smooth1=6.0f;

    // Use this for initialization
    void Start()
    {

    }

    void Update()
    {
        if (target)
        {
           SmoothLookAt();
            
        }
    }

    void SmoothLookAt()
    {
        Vector3 relPlayerPosition = target.position - transform.position;
        Quaternion destRotation = Quaternion.LookRotation(relPlayerPosition, Vector3.up);
        transform.rotation = Quaternion.Lerp(transform.rotation, destRotation, smooth1 * Time.deltaTime);
    }
}
