// Stand-in for the Unity engine's devices and plain components: keyboard and mouse input as the
// host hands it in, the application, screen and cursor, audio that only keeps time, an animator
// that only keeps its parameters, camera, renderer, canvas group and gizmos. Nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None,
        Space,
        Escape,
        LeftShift,
        LeftControl,
        Mouse0,
        Mouse1,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
    }

    public static class Input
    {
        private static HashSet<KeyCode> held = new HashSet<KeyCode>(), heldLastFrame = new HashSet<KeyCode>();
        private static float mouseX, mouseY;

        internal static void SetFrame(IEnumerable<KeyCode> keys, float x, float y)
        {
            heldLastFrame = held;
            held = new HashSet<KeyCode>(keys);
            mouseX = x;
            mouseY = y;
        }

        internal static void Reset()
        {
            SetFrame(new KeyCode[0], 0, 0);
            heldLastFrame.Clear();
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);

        /// <summary>
        /// Held this frame and not the last.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !heldLastFrame.Contains(key);

        public static float GetAxis(string axisName) => axisName == "Mouse X" ? mouseX : axisName == "Mouse Y" ? mouseY : 0;
    }

    public static class Application
    {
        public static int targetFrameRate = -1;

        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();

        internal static void Reset()
        {
            targetFrameRate = -1;
            quitting = null;
        }
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
        public static bool fullScreen;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public enum CursorLockMode
    {
        None,
        Locked,
        Confined,
    }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) => new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        private float playedAt = float.NegativeInfinity;

        /// <summary>
        /// Starts the clip from its beginning.
        /// </summary>
        public void Play() => playedAt = Time.time;

        public bool isPlaying => clip != null && Time.time < playedAt + clip.length;
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();
        private readonly Dictionary<int, int> triggerFrames = new Dictionary<int, int>();

        public static int StringToHash(string name) => name.GetHashCode();

        public void SetBool(int id, bool value) => bools[id] = value;

        public void SetTrigger(int id) => triggerFrames[id] = Time.frameCount;

        /// <summary>
        /// A trigger reads as set in the frame it was set, as if the animator took it that frame.
        /// </summary>
        public bool GetBool(int id) => bools.TryGetValue(id, out var value) ? value : triggerFrames.TryGetValue(id, out var frame) && frame == Time.frameCount;
    }

    public class Renderer : Component
    {
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }

    public static class Gizmos
    {
        public static Color color;

        /// <summary>
        /// The last line drawn, kept for whoever looks.
        /// </summary>
        public static (Vector3 from, Vector3 to) lastLine;

        public static void DrawLine(Vector3 from, Vector3 to) => lastLine = (from, to);
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
    }

    public class Text : Graphic
    {
    }
}

namespace TMPro
{
    // Stand-in for TextMeshPro's UI text: it keeps the text.
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.EventSystems
{
    // Stand-in for the UI event system: its frame's processing is only counted.
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; set; }

        /// <summary>
        /// The frames in which this system did its processing.
        /// </summary>
        public int processedFrames { get; private set; }

        /// <summary>
        /// The first system to wake becomes current, as the engine's first enabled one does.
        /// </summary>
        private void Awake()
        {
            current ??= this;
        }

        /// <summary>
        /// Only the current system processes its frame.
        /// </summary>
        protected virtual void Update()
        {
            if (current == this)
            {
                processedFrames++;
            }
        }
    }
}

namespace UnityEngine.Rendering
{
    // Stand-in for the render pipeline's post-processing volumes: they hold values, nothing renders.
    public class VolumeComponent : ScriptableObject
    {
    }

    public class ClampedFloatParameter
    {
        public float value;
    }

    public class VolumeProfile : ScriptableObject
    {
        private readonly List<VolumeComponent> components = new List<VolumeComponent>();

        public T Add<T>() where T : VolumeComponent, new()
        {
            var component = new T();
            components.Add(component);
            return component;
        }

        public bool TryGet<T>(Type type, out T component) where T : VolumeComponent
        {
            component = (T)components.Find(type.IsInstanceOfType);
            return component != null;
        }
    }
}

namespace UnityEngine.Rendering.Universal
{
    public class MotionBlur : VolumeComponent
    {
        public ClampedFloatParameter intensity = new ClampedFloatParameter();
    }
}
