// Stand-in for the rest of the game engine that src/ calls (UnityEngine): input, time, screen,
// camera, animator, renderers, particles, light, line, player prefs and the application.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { A, C, D, E, Q, R, S, W, X, Z, Space, LeftShift, Escape, UpArrow, DownArrow, LeftArrow, RightArrow }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        /// <summary>
        /// Only Jump, bound to Space, is known here and any other button reads false, unlike Unity,
        /// where buttons come from the Input Manager.
        /// </summary>
        public static bool GetButton(string button) => button == "Jump" && GetKey(KeyCode.Space);
        public static bool GetButtonDown(string button) => button == "Jump" && GetKeyDown(KeyCode.Space);

        /// <summary>
        /// Keys give a raw -1, 0 or 1 at once, unlike Unity's smoothed keyboard axes, and any name
        /// but Horizontal reads the vertical keys.
        /// </summary>
        public static float GetAxis(string axis)
        {
            bool horizontal = axis == "Horizontal";
            float plus = GetKey(horizontal ? KeyCode.D : KeyCode.W) || GetKey(horizontal ? KeyCode.RightArrow : KeyCode.UpArrow) ? 1 : 0;
            float minus = GetKey(horizontal ? KeyCode.A : KeyCode.S) || GetKey(horizontal ? KeyCode.LeftArrow : KeyCode.DownArrow) ? 1 : 0;
            return plus - minus;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get; internal set; } = 0.02f;
        public static float time { get; internal set; }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
    }

    public class Camera : Behaviour
    {
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5;

        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);

        /// <summary>Pixels from the screen centre, in world units, from the camera's position.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 point)
        {
            // Treats every camera as orthographic and unrotated, facing +z, unlike Unity, which
            // uses the camera's projection and rotation.
            float unit = 2 * orthographicSize / Screen.height;
            var p = transform.position;
            return new Vector3(p.x + (point.x - Screen.width / 2f) * unit, p.y + (point.y - Screen.height / 2f) * unit, p.z + point.z);
        }
    }

    public class Animator : Behaviour
    {
        [System.NonSerialized] Dictionary<string, bool> bools = new Dictionary<string, bool>();
        [System.NonSerialized] Dictionary<string, float> floats = new Dictionary<string, float>();
        /// <summary>The last state played, for the host to read.</summary>
        public string state { get; private set; }
        public void Play(string stateName) => state = stateName;
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.GetValueOrDefault(name);
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.GetValueOrDefault(name);
    }

    public class Material
    {
        public Color color = new Color(1, 1, 1);
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        [field: System.NonSerialized] public Material material { get; } = new Material();
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = new Color(1, 1, 1);
    }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[0];

        public int positionCount
        {
            get => points.Length;
            set => System.Array.Resize(ref points, value);
        }

        public void SetPosition(int index, Vector3 position) => points[index] = position;
        public Vector3 GetPosition(int index) => points[index];
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Once played it stays playing, unlike Unity, where a non-looping system stops after its
        /// duration.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1;
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => ints.GetValueOrDefault(key, defaultValue);
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Application
    {
        /// <summary>
        /// Only records the request for the host to read, where Unity would quit or open the link.
        /// </summary>
        public static void Quit() => Host.quitAsked = true;
        public static void OpenURL(string url) => Host.urlOpened = url;
    }

    /// <summary>Only so that a using line compiles.</summary>
    public class GraphicsBuffer { }
}

namespace UnityEngine.Rendering
{
    /// <summary>Only so that a using line compiles.</summary>
    public enum ShadowCastingMode { Off, On }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color { get; set; } = new Color(1, 1, 1);
    }

    public class Text : Behaviour
    {
        public string text { get; set; }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        internal static Scene active;
        public static Scene GetActiveScene() => active;
        public static void LoadScene(string sceneName) => LoadScene(Host.BuildScenes.IndexOf(sceneName));

        /// <summary>Makes that scene active and destroys every object of the scene being left.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            foreach (var g in Host.Live(true)) if (g.transform.parent == null) Object.Destroy(g);
            active = new Scene { name = Host.BuildScenes[sceneBuildIndex], buildIndex = sceneBuildIndex };
        }
    }
}
