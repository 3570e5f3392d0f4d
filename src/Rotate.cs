using UnityEngine;

public class Rotate : MonoBehaviour
{
	public float speed;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Each frame spins at speed degrees per second around y and adds a fixed -1 degree on z
        // per frame, so the z spin depends on frame rate.
        transform.Rotate(new Vector3(0, speed * Time.deltaTime, -1));
    }
}
