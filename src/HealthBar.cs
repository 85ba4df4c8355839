/*
 * Drives a health slider. DecreaseProgress lowers the target by the damage and marks the bar as
 * falling. Update drains the slider toward that target, then refills it, and forwards its value to
 * the studio event emitter every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using FMODUnity;

public class HealthBar : MonoBehaviour
{
    [SerializeField] private Slider sliderHealth;
    public float fillSpeed = 0;
    public float removeSpeed = 0;
    public float exponentialfill;
    public bool IsGoingDown;
    private float currentProgress = 100;
    public StudioEventEmitter studioEventEmitter;

    void Awake()
    {
        sliderHealth = gameObject.GetComponent<Slider>();
    }

    public void DecreaseProgress(float newDamage)
    {
        currentProgress -= newDamage;
        IsGoingDown = true;
    }

    void Update()
    {
        if(sliderHealth.value > currentProgress && IsGoingDown)
        {
            exponentialfill = 0;

            sliderHealth.value -= removeSpeed * Time.deltaTime;
        }
        else if(sliderHealth.value <= 100)
        {
            // While the bar refills, the extra speed grows by 0.001 each frame, so after 100
            // frames it fills at fillSpeed + 0.1 per second.
            exponentialfill += 0.001f;
            IsGoingDown = false;
            sliderHealth.value += (fillSpeed + exponentialfill) * Time.deltaTime;
            currentProgress = sliderHealth.value;
        }

        studioEventEmitter.ChangeHealthValue(sliderHealth.value);
    }
}
