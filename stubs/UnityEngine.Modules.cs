// Stand-in for the rest of the Unity engine that the game's scripts use (UnityEngine): values, time,
// input, the screen and camera of a 9:16 portrait phone, PlayerPrefs kept in a file, the console,
// audio, textures (nothing is rendered, so the screen reads blank), animators with a one-second clip
// clock, 2D colliders and bodies, and the Social API.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StbImageWriteSharp;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color gray => new Color(0.5f, 0.5f, 0.5f);
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public class SerializeField : Attribute
    {
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    /// <summary>The caller sets the pointer and the key pressed in this frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static KeyCode keyDown;

        public static bool GetKeyDown(KeyCode key) => key != KeyCode.None && key == keyDown;
    }

    public static class Time
    {
        public static float deltaTime => Engine.deltaTime;
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Application
    {
        /// <summary>Where PlayerPrefs and screenshots are kept; the caller may point it elsewhere.</summary>
        public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SpinnerMerge");
        public static bool isEditor => false;

        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
    }

    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    /// <summary>Kept in a file in Application.persistentDataPath: read at start, written on Save and at quit.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values = new Dictionary<string, int>();
        static string path => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        public static void SetInt(string key, int value) => values[key] = value;
        public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(path, values.Select(pair => pair.Key + "\t" + pair.Value));
        }

        internal static void Load()
        {
            values.Clear();
            if (!File.Exists(path)) return;
            foreach (string[] pair in File.ReadAllLines(path).Select(line => line.Split('\t')))
                values[pair[0]] = int.Parse(pair[1]);
        }
    }

    /// <summary>Screen x and y are the same world x and y.</summary>
    public class Camera : Behaviour
    {
        public float aspect;

        public static Camera main => Engine.components.OfType<Camera>().FirstOrDefault(camera => camera.Active);

        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;

        public void Play() => isPlaying = enabled;
        public void Stop() => isPlaying = false;
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public enum TextureFormat
    {
        RGB24 = 3
    }

    public class Texture2D : Texture
    {
        byte[] pixels;

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 3];
        }

        /// <summary>Nothing renders the screen here, so the pixels stay blank.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void Apply()
        {
        }

        public byte[] EncodeToPNG()
        {
            using MemoryStream png = new MemoryStream();
            new ImageWriter().WritePng(pixels, width, height, ColorComponents.RedGreenBlue, png);
            return png.ToArray();
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        Material instance;

        public Material material => instance ??= new Material();
    }

    /// <summary>
    /// Plays one one-second clip: while its object is active the clip's normalized time runs from 0
    /// by speed x deltaTime, and each time the clip completes the clip's event, a method name that the
    /// scene gives, is sent to the object's scripts.
    /// </summary>
    public class Animator : Behaviour
    {
        public float speed = 1;
        public string clipEvent;
        double normalizedTime;
        int lastFrame = -2;

        public void SetBool(string name, bool value)
        {
        }

        internal void Tick()
        {
            if (lastFrame != Engine.frame - 1) normalizedTime = 0;
            lastFrame = Engine.frame;
            normalizedTime += speed * Time.deltaTime;
            if (normalizedTime < 1 - 1e-6) return;
            normalizedTime -= 1;
            if (clipEvent != null) Engine.Send(gameObject, clipEvent);
        }
    }

    /// <summary>A square trigger of the given size, centred on its object.</summary>
    public class Collider2D : Behaviour
    {
        public float size;
    }

    public class Rigidbody2D : Component
    {
        public float angularVelocity;

        public void AddTorque(float torque) => angularVelocity += torque;
    }

    public static class Social
    {
        public static ISocialPlatform Active;
        public static ILocalUser localUser => Active.localUser;

        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
    }
}
