// Stand-in for the Unity engine: not Unity, only the members that the game's scripts call.
// This file holds sound, animation and art. Nothing is heard or drawn: each keeps the state
// that the scripts set, for the host to show.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        bool playing;
        // A disabled source does not play, as in the engine.
        public bool isPlaying => playing && enabled && gameObject.activeInHierarchy;
        public void Play() => playing = enabled;
        public void Stop() => playing = false;
    }

    /// <summary>The legacy animation; the stand-in has no clips to play.</summary>
    public class Animation : Behaviour
    {
        public void Play() { }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public class Texture : Object { }

    public class Sprite : Object
    {
        public Texture texture = new Texture();
    }

    public class Material
    {
        public Texture mainTexture;
    }

    public class MeshRenderer : Component
    {
        public Material material = new Material();
    }

    public class RectTransform
    {
        public Vector2 sizeDelta;
    }
}
