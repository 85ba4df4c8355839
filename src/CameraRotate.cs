using UnityEngine;

public class CameraRotate : MonoBehaviour
{
    public float speed;
    // Update is called once per frame
    void Update()
    {
        // Spins about the world up axis at speed degrees per second, independent of frame rate.
        transform.Rotate(0, speed * Time.deltaTime, 0);
    }
}
