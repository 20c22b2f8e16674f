// Stand-in for UnityEngine, so the game's scripts run without Unity: sound, animation events, UI
// and events. Not the engine.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    public class AudioClip : Object { }

    /// <summary>The stand-in's speaker: prints the clip's name.</summary>
    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("♪ " + clip.name);
    }

    /// <summary>
    /// Bool parameters, and the animation events that Unity fires from a state's clip: when a bool
    /// turns to a value, a message with an argument to the behaviours of its object, after Update.
    /// </summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        readonly List<(string parameter, bool value, string message, object argument)> events = new();
        readonly List<(string parameter, bool value)> changes = new();

        public void AddEvent(string parameter, bool value, string message, object argument) =>
            events.Add((parameter, value, message, argument));

        public bool GetBool(string name) => parameters.TryGetValue(name, out bool value) && value;

        public void SetBool(string name, bool value)
        {
            if (GetBool(name) != value) changes.Add((name, value));
            parameters[name] = value;
        }

        /// <summary>
        /// A trigger is only a bool that stays set until ResetTrigger, where Unity clears it when a
        /// transition consumes it.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = true;
        public void ResetTrigger(string name) => parameters[name] = false;

        internal void Step()
        {
            var now = changes.ToList();
            changes.Clear();
            if (!enabled || !gameObject.activeInHierarchy) return;
            foreach (var e in events.Where(e => now.Contains((e.parameter, e.value))))
                gameObject.SendMessage(e.message, e.argument);
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            // Always true here, where Unity returns false for a name the mixer does not expose.
            return true;
        }

        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        Action listeners;
        public void AddListener(Action call) => listeners += call;
        public void Invoke() => listeners?.Invoke();
    }

    public class UnityEvent<T0>
    {
        Action<T0> listeners;
        public void AddListener(Action<T0> call) => listeners += call;
        public void Invoke(T0 argument) => listeners?.Invoke(argument);
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Toggle : Behaviour
    {
        public bool isOn;
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : Behaviour
    {
        public float minValue = 0f, maxValue = 1f;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
        float current;

        public float value
        {
            get => current;
            set
            {
                float clamped = Math.Clamp(value, minValue, maxValue);
                if (clamped == current) return;
                current = clamped;
                onValueChanged.Invoke(clamped);
            }
        }
    }
}
