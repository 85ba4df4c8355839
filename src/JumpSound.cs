using UnityEngine;

public class JumpSound : MonoBehaviour
{
    public AudioSource jumpFX;

    // Update is called once per frame
    void Update()
    {
        // Fires on the same button press as the controller's jump, even when the controller
        // refuses the jump.
        if (Input.GetButtonDown("Jump"))
        {
            jumpFX.Play();
        }
    }
}
