using UnityEngine;

public class FootSteps : MonoBehaviour 
{
    [SerializeField] private AudioClip[] clips;

    private AudioSource audioSource;

    private void Awake() 
    {
        audioSource = GetComponent<AudioSource>();        
    }

    /// <summary>
    /// Has no callers in this class, so it is meant to be invoked by name, such as from an
    /// animation event.
    /// </summary>
    private void Step()
    {
        AudioClip clip = GetRandomClip();
        audioSource.PlayOneShot(clip);
    }

    private AudioClip GetRandomClip()
    {
        // The int overload of Random.Range excludes the maximum, so every index stays valid; clips
        // must not be empty.
        return clips[Random.Range(0, clips.Length)]; // replaced returning typework with a reference 
                                                     // from the inspector on how many Clips are there

    }
}
