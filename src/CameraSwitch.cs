/*
 * When an object tagged Player enters this trigger, the main camera is turned off and the statue
 * camera and firework objects are turned on.
 */
using UnityEngine;

public class CameraSwitch : MonoBehaviour
{
    public GameObject mainCamera;
    public GameObject cameraOfStatue;
    public GameObject firework;
    /// <summary>
    /// Nothing switches back afterwards.
    /// </summary>
    private void OnTriggerEnter(Collider other) 
    {
        if (!other.CompareTag("Player")) return;
        mainCamera.SetActive(false);
        cameraOfStatue.SetActive(true);
        firework.SetActive(true);
    }
}
