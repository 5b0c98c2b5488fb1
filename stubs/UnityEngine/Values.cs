// Stand-in for the Unity engine's values and small services (vectors, Quaternion, Color, Random,
// Screen, Debug, Application, Input, Camera, sprites, PlayerPrefs, Ping, Social), written for this
// project from its callers: not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    // Holds its Euler angles; the default value is the identity.
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        /// <summary>
        /// Unity's default Quaternion is all zeros, not the identity.
        /// </summary>
        public static Quaternion identity => default(Quaternion);
        /// <summary>
        /// The angles are kept as given, so Euler(0, 0, -20) reads back z = -20; Unity returns
        /// eulerAngles in 0 to 360, here 340.
        /// </summary>
        public static Quaternion Euler(Vector3 euler) => new Quaternion { eulerAngles = euler };
        public static Quaternion Euler(float x, float y, float z) => Euler(new Vector3(x, y, z));
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public static Color white => new Color { r = 1, g = 1, b = 1, a = 1 };
        public static Color black => new Color { a = 1 };
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 800 by 600 here; Unity gives the real screen or window size.
        /// </summary>
        public static int width => 800;
        public static int height => 600;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    // loadedLevelName is set by the example.
    public static class Application
    {
        public static string loadedLevelName = "";

        public static event Action quitting;

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            quitting?.Invoke();
        }

        /// <summary>
        /// Only logs the link here; Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("Application.OpenURL " + url);
    }

    // mousePosition is set by the example; no buttons are pressed here.
    public static class Input
    {
        public static Vector3 mousePosition;

        public static bool GetButtonDown(string buttonName) => false;
    }

    // One pixel of the screen is one unit of the world.
    public class Camera : Behaviour
    {
        public static Camera main { get; } = new Camera();

        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public class SpriteRenderer : Component
    {
        public string sortingLayerName = "Default";
    }

    public class Sprite : Object
    {
    }

    public class Texture2D : Object
    {
    }

    // Kept as lines of key=value in a text file in the working directory.
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Where(line => line.Contains('=')).ToDictionary(line => line.Split('=')[0], line => line.Substring(line.IndexOf('=') + 1))
            : new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out string value) && int.TryParse(value, out int number) ? number : defaultValue;
        public static string GetString(string key) => Values.TryGetValue(key, out string value) ? value : "";
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void SetInt(string key, int value) => SetString(key, value.ToString());

        /// <summary>
        /// Each set rewrites the whole file at once; Unity keeps changes in memory until Save or
        /// quit.
        /// </summary>
        public static void SetString(string key, string value)
        {
            Values[key] = value;
            File.WriteAllLines(file, Values.Select(pair => pair.Key + "=" + pair.Value));
        }

        public static void DeleteAll()
        {
            Values.Clear();
            File.Delete(file);
        }
    }

    // A real ICMP echo, sent in the background.
    public class Ping
    {
        volatile bool done;
        volatile int milliseconds = -1;

        public Ping(string address)
        {
            Debug.Log("Ping " + address);
            new System.Net.NetworkInformation.Ping().SendPingAsync(address, 1000).ContinueWith(task =>
            {
                milliseconds = task.Status == TaskStatus.RanToCompletion && task.Result.Status == IPStatus.Success ? (int)task.Result.RoundtripTime : -1;
                done = true;
            });
        }

        public bool isDone => done;
        public int time => milliseconds;
    }

    public static class Social
    {
        /// <summary>
        /// Active starts as null here, so localUser and ReportScore fail until a platform is set;
        /// Unity supplies a default platform.
        /// </summary>
        public static ISocialPlatform Active { get; set; }
        public static ILocalUser localUser => Active.localUser;

        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
    }

    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }
}
