// Stand-in for the engine's built-in components (UnityEngine): camera, sound, animator, 2D
// colliders and the renderer. Nothing draws or plays; sounds print a line. Not the engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main => Engine.Live().Where(g => g.activeInHierarchy && g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public float pitch = 1;

        // The placeholder clips are silent and last no time.
        public bool isPlaying => false;

        public void PlayOneShot(AudioClip clip)
        {
            if (volume > 0 && clip != null)
                Console.WriteLine("sound: " + clip.name);
        }
    }

    /// <summary>Keeps its parameters and animates nothing but what a dialog's clips do: show or hide it.</summary>
    public class Animator : Behaviour
    {
        Dictionary<string, bool> values = new Dictionary<string, bool>();

        public string lastTrigger { get; private set; }

        /// <summary>For the triggers that the scene names, whether the object shows after them.</summary>
        public Dictionary<string, bool> shows;

        public void SetTrigger(string name)
        {
            values[name] = true;
            lastTrigger = name;
            if (shows != null && shows.TryGetValue(name, out bool show))
                gameObject.SetActive(show);
        }

        public void SetBool(string name, bool value) => values[name] = value;

        public bool GetBool(string name) => values.TryGetValue(name, out bool value) && value;

        internal override void OnClone() => values = new Dictionary<string, bool>(values);
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D
    {
        public Collision2D(Collider2D other) { collider = other; }

        public Collider2D collider { get; }

        public GameObject gameObject => collider.gameObject;
    }

    public class Sprite : Object { }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }

    public class MeshRenderer : Component
    {
        Material own;

        public Material material => own ?? (own = new Material());

        internal override void OnClone() => own = null;
    }
}
