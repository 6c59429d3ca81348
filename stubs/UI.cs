// Stand-in for the engine's UI, scenes and events (UnityEngine.UI, UnityEngine.SceneManagement,
// UnityEngine.Events): what src/ calls, and a click that the host hands in. Not the engine.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);

        public void Invoke() => calls.ForEach(c => c());
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => calls.Add(call);

        public void Invoke(T0 arg0) => calls.ForEach(c => c(arg0));
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;

        public Animator animator => GetComponent<Animator>();

        /// <summary>On screen: active, and its own Image, if it has one, enabled.</summary>
        public bool drawn => gameObject.activeInHierarchy && GetComponent<Image>()?.enabled != false;

        internal virtual void Press() { }
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();

        internal override void Press() => onClick.Invoke();
    }

    public class Toggle : Selectable
    {
        bool on;

        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        public bool isOn
        {
            get => on;
            set
            {
                if (on == value)
                    return;
                on = value;
                onValueChanged.Invoke(value);
            }
        }

        internal override void Press() => isOn = !isOn;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }

        public string name { get; }

        public int buildIndex { get; }
    }

    /// <summary>A load takes effect at the end of the frame in which it is asked for.</summary>
    public static class SceneManager
    {
        public static Scene GetActiveScene() => Engine.activeScene;

        public static void LoadScene(string sceneName) => Engine.RequestLoad(Engine.SceneIndex(sceneName));

        public static void LoadScene(int sceneBuildIndex) => Engine.RequestLoad(sceneBuildIndex);
    }
}
