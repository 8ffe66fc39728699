// Stand-ins for Unity's static services: Time, Debug (standard output), Screen, Application,
// Handheld, Input (set by the host each frame) and Camera.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get { return Engine.FrameTime; } }
    }

    public static class Debug
    {
        /// <summary>Where log lines go; standard output unless a host points it elsewhere.</summary>
        public static Action<string> Sink = Console.WriteLine;
        public static void Log(object message) { Sink("" + message); }
        public static void LogException(Exception e) { Sink("Exception: " + e); }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }

    public static class Screen
    {
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
        public static int sleepTimeout { get; set; }
    }

    public enum SystemLanguage { English, German, Portuguese, Chinese, Russian, French, Italian, Spanish, Japanese, ChineseTraditional, Unknown }

    public static class Application
    {
        /// <summary>The language of the machine's UI culture.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo c = CultureInfo.CurrentUICulture;
                switch (c.TwoLetterISOLanguageName)
                {
                    case "en": return SystemLanguage.English;
                    case "de": return SystemLanguage.German;
                    case "pt": return SystemLanguage.Portuguese;
                    case "zh": return c.Name.Contains("Hant") || c.Name.EndsWith("TW") || c.Name.EndsWith("HK") ? SystemLanguage.ChineseTraditional : SystemLanguage.Chinese;
                    case "ru": return SystemLanguage.Russian;
                    case "fr": return SystemLanguage.French;
                    case "it": return SystemLanguage.Italian;
                    case "es": return SystemLanguage.Spanish;
                    case "ja": return SystemLanguage.Japanese;
                    default: return SystemLanguage.Unknown;
                }
            }
        }

        /// <summary>The host sends OnApplicationQuit and stops after the current frame.</summary>
        public static void Quit() { Engine.QuitRequested = true; }
    }

    public static class Handheld
    {
        public static void Vibrate() { Debug.Log("(vibrate)"); }
    }

    public enum KeyCode { None, Escape, Home, Menu }

    public static class Input
    {
        static bool pressed, wasPressed;
        static readonly HashSet<KeyCode> keysNext = new HashSet<KeyCode>(), keysNow = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; private set; }

        /// <summary>Host call: the pointer (touch) position in screen pixels and whether button 0
        /// is held, for the next frames.</summary>
        public static void SetPointer(float x, float y, bool down)
        {
            mousePosition = new Vector3(x, y, 0);
            pressed = down;
        }

        /// <summary>Host call: the key reads as pressed down in the next frame.</summary>
        public static void PressKey(KeyCode key) { keysNext.Add(key); }

        public static bool GetMouseButtonDown(int button) { return button == 0 && pressed && !wasPressed; }
        public static bool GetMouseButton(int button) { return button == 0 && pressed; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !pressed && wasPressed; }
        public static bool GetKeyDown(KeyCode key) { return keysNow.Contains(key); }

        internal static void BeginFrame()
        {
            keysNow.Clear();
            keysNow.UnionWith(keysNext);
            keysNext.Clear();
        }

        internal static void EndFrame() { wasPressed = pressed; }

        internal static void Reset()
        {
            pressed = wasPressed = false;
            keysNext.Clear();
            keysNow.Clear();
        }
    }

    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;
        public Color backgroundColor;

        public static Camera main
        {
            get
            {
                foreach (Camera c in Object.FindObjectsOfType<Camera>())
                    if (c.enabled && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        /// <summary>Orthographic: the screen's centre is the camera's position and the screen's
        /// height spans twice orthographicSize; the point's z is kept.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unitsPerPixel = 2f * orthographicSize / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unitsPerPixel, c.y + (p.y - Screen.height / 2f) * unitsPerPixel, p.z);
        }
    }
}
