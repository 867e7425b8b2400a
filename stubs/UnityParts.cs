// Stand-in for the parts of the Unity engine that a player would see or hear (lights, materials,
// sound, animation, UI text) and for its events: they keep their state and say what they did.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class Renderer : Component
    {
        public Material[] materials;
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Color GetColor(string name) => colors.TryGetValue(name, out var color) ? color : Color.black;
        public void SetColor(string name, Color value) => colors[name] = value;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string name) => Debug.Log(this + ": trigger " + name);
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerSnapshot : Object
    {
        public void TransitionTo(float timeToReach) => Debug.Log(this + ": transition over " + timeToReach + " s");
    }
}

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent
    {
        Action calls;

        public void AddListener(Action call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }
}
