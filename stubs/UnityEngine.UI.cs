// Stand-in for Unity's UI, events and scene manager (UnityEngine.UI, UnityEngine.Events,
// UnityEngine.SceneManagement): only the members the game's scripts call. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke()
        {
            foreach (var listener in listeners.ToArray()) listener();
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : MonoBehaviour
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
        public float fillAmount = 1;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        float current;
        /// <summary>Kept within 0..1: a value past a bound stops at it.</summary>
        public float value { get => current; set => current = Mathf.Clamp01(value); }
        public UnityEvent onValueChanged = new UnityEvent();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        /// <summary>What a built scene file is to Unity: a builder that makes the scene's objects.</summary>
        public static void Register(string name, Action build) => scenes[name] = build;

        internal static void Build(string name) => scenes[name]();

        /// <summary>The current scene goes and the named one is built and started over the next frames.</summary>
        public static AsyncOperation LoadSceneAsync(string name)
        {
            var operation = new AsyncOperation();
            Engine.LoadSceneAsync(name, operation);
            return operation;
        }
    }
}
