using FMOD;
using FMOD.Studio;
using FMODUnity;
using UnityEngine;


public class ParameterChange : MonoBehaviour
{

   // audio is kinda like objects/components

    private FMOD.Studio.EventInstance music;
    private FMOD.Studio.EventDescription musicDescription;

    private FMOD.Studio.PARAMETER_DESCRIPTION HealthPd;
    private FMOD.Studio.PARAMETER_DESCRIPTION ProgressPd;
    private FMOD.Studio.PARAMETER_ID HealthPID;
    private FMOD.Studio.PARAMETER_ID ProgressPID;


    // Start is called before the first frame update
    void Start()
    {
        // The instance starts playing at once, before its parameter IDs are looked up.
        music = RuntimeManager.CreateInstance("event:/MusicVida"); // call the create event function
        music.start();
        musicDescription = RuntimeManager.GetEventDescription("event:/MusicVida");
        // Looking parameters up by name once here lets Update set them by ID every frame.
        musicDescription.getParameterDescriptionByName("Health", out HealthPd);
        musicDescription.getParameterDescriptionByName("Progress", out ProgressPd);
        HealthPID = HealthPd.id; // get parameter ID for Health
        ProgressPID = ProgressPd.id;

    }

    // Update is called once per frame
    void Update()
    {
        print("I am updating the parameters");
        // Sets fixed values every frame, so this script does not follow the health or progress
        // bars.
        music.setParameterByID(HealthPID, 30f, false); //replaces the set-4-event
        music.setParameterByID(ProgressPID, 1f, false); //replaces the set-4-event
    }
}
