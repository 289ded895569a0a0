// Stand-in for the Unity engine (not Unity's code): plain holders for sound and drawing. A sound
// played is logged; gizmos drawn in a frame are kept for the host to show.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public bool isPaused;

        /// <summary>Logs the clip, unless the source is off.</summary>
        public void PlayOneShot(AudioClip clip)
        {
            if (enabled && gameObject.activeInHierarchy && clip)
                Debug.Log("Sound " + clip.name + " on " + gameObject.name);
        }

        public void Pause() { isPaused = true; }
        public void UnPause() { isPaused = false; }
    }

    public class Camera : Behaviour { }

    public class Canvas : Behaviour { }

    public class Material : Object { }

    public class Renderer : Component
    {
        public Material material;
    }

    public static class Gizmos
    {
        /// <summary>What was drawn in the last frame: shape, position, size and colour.</summary>
        public static readonly List<string> Drawn = new List<string>();

        public static Color color = Color.white;

        public static void DrawCube(Vector3 center, Vector3 size) { Add("Cube", center, size.x); }
        public static void DrawWireCube(Vector3 center, Vector3 size) { Add("WireCube", center, size.x); }
        public static void DrawSphere(Vector3 center, float radius) { Add("Sphere", center, radius); }
        public static void DrawWireSphere(Vector3 center, float radius) { Add("WireSphere", center, radius); }

        static void Add(string shape, Vector3 center, float size)
        {
            Drawn.Add(string.Format("{0} {1} {2} rgba({3},{4},{5},{6})", shape, center, size, color.r, color.g, color.b, color.a));
        }
    }
}
