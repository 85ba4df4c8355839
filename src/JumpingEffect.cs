/*
 * Plays the jump clip through the AudioSource set in jumpSound.
 */
using UnityEngine;

public class JumpingEffect : MonoBehaviour
{
    public AudioSource jumpSound;

    public void PlayJumpsound()
    {
        jumpSound.Play();
    }
}
