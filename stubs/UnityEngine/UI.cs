// Stand-in for the Unity engine (not Unity's code): plain holders for the UI, the pointer events
// and the scene manager, with which the host registers a builder for each scene name.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class Image : Graphic
    {
        public float fillAmount = 1f;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public int clickCount;
    }

    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static Scene active;

        /// <summary>For the host: what builds the scene of that name.</summary>
        public static void RegisterScene(string sceneName, Action builder) { builders[sceneName] = builder; }

        public static Scene GetActiveScene() { return active; }

        /// <summary>Switches at once: every object not kept by DontDestroyOnLoad is destroyed, then
        /// the new scene is built and woken.</summary>
        public static void LoadScene(string sceneName)
        {
            if (!builders.TryGetValue(sceneName, out Action builder))
                throw new ArgumentException("Scene '" + sceneName + "' is not registered.");
            active = new Scene { name = sceneName };
            PlayerLoop.BuildScene(builder);
        }
    }
}
