// A plain stand-in for the FMOD Studio runtime and its Unity integration (FMODUnity), with only the
// members that src/ and the host call: each event keeps its instances, each instance its parameters.
using System.Collections.Generic;
using FMOD.Studio;

namespace FMOD
{
    public enum RESULT
    {
        OK
    }
}

namespace FMOD.Studio
{
    public enum PLAYBACK_STATE
    {
        PLAYING,
        STOPPED
    }

    public struct PARAMETER_ID
    {
        internal string name;
    }

    public struct PARAMETER_DESCRIPTION
    {
        public PARAMETER_ID id;
    }

    public class EventDescription
    {
        internal readonly List<EventInstance> instances = new List<EventInstance>();

        public RESULT getParameterDescriptionByName(string name, out PARAMETER_DESCRIPTION parameter)
        {
            parameter = new PARAMETER_DESCRIPTION { id = new PARAMETER_ID { name = name } };
            return RESULT.OK;
        }

        public RESULT getInstanceList(out EventInstance[] array)
        {
            array = instances.ToArray();
            return RESULT.OK;
        }
    }

    public class EventInstance
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();
        PLAYBACK_STATE state = PLAYBACK_STATE.STOPPED;

        public RESULT start()
        {
            state = PLAYBACK_STATE.PLAYING;
            return RESULT.OK;
        }

        public RESULT getPlaybackState(out PLAYBACK_STATE state)
        {
            state = this.state;
            return RESULT.OK;
        }

        /// <summary>
        /// ignoreseekspeed changes nothing here and each value is stored at once, whereas FMOD
        /// moves a parameter towards a new value at its seek speed unless ignoreseekspeed is true.
        /// </summary>
        public RESULT setParameterByName(string name, float value, bool ignoreseekspeed = false)
        {
            parameters[name] = value;
            return RESULT.OK;
        }

        public RESULT setParameterByID(PARAMETER_ID id, float value, bool ignoreseekspeed = false)
        {
            return setParameterByName(id.name, value, ignoreseekspeed);
        }

        public RESULT getParameterByName(string name, out float value)
        {
            parameters.TryGetValue(name, out value);
            return RESULT.OK;
        }
    }
}

namespace FMODUnity
{
    public static class RuntimeManager
    {
        static readonly Dictionary<string, EventDescription> events = new Dictionary<string, EventDescription>();

        public static EventDescription GetEventDescription(string path)
        {
            // An unknown path gives a new empty event here, where FMODUnity's RuntimeManager
            // throws EventNotFoundException.
            events.TryAdd(path, new EventDescription());
            return events[path];
        }

        public static EventInstance CreateInstance(string path)
        {
            var instance = new EventInstance();
            GetEventDescription(path).instances.Add(instance);
            return instance;
        }
    }

    // Plays its event from Start; the bars hand it their values every frame.
    public class StudioEventEmitter : UnityEngine.MonoBehaviour
    {
        public string Event;
        public EventInstance EventInstance { get; private set; }

        void Start()
        {
            EventInstance = RuntimeManager.CreateInstance(Event);
            EventInstance.start();
        }

        public void ChangeHealthValue(float value) => EventInstance.setParameterByName("Health", value);

        public void ChangeProgressValue(float value) => EventInstance.setParameterByName("Progress", value);
    }
}
