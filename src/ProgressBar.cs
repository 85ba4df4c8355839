using FMODUnity;
using UnityEngine;
using UnityEngine.UI;

public class ProgressBar : MonoBehaviour
{
    [SerializeField] private Slider sliderProgress;
    public float fillSpeed = 0.5f;
    private float targetProgress;
    public StudioEventEmitter studioEventEmitter;

    void Awake()
    {
        sliderProgress = gameObject.GetComponent<Slider>();
    }

    /// <summary>
    /// The target is the running total of increments.
    /// </summary>
    public void IncrementProgress(float newProgress)
    {
        targetProgress += newProgress;
    }

    // Update is called once per frame
    void Update()
    {
        // condition!!
        if(sliderProgress.value < targetProgress)
        {
            // Can overshoot the target by up to one frame's step, because the value is not
            // clamped.
            sliderProgress.value += fillSpeed * Time.deltaTime;
        }
        // make a reference to the studio event emitter script to access the progress bar
        studioEventEmitter.ChangeProgressValue(sliderProgress.value);
    }
}
