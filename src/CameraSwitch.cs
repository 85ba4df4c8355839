using UnityEngine;

public class CameraSwitch : MonoBehaviour
{
    public GameObject mainCamera;
    public GameObject cameraOfStatue;
    public GameObject firework;
    /// <summary>
    /// Fires for any collider, not only the player, and nothing switches back afterwards.
    /// </summary>
    private void OnTriggerEnter(Collider other) 
    {
        mainCamera.SetActive(false);
        cameraOfStatue.SetActive(true);
        firework.SetActive(true);
    }
}
