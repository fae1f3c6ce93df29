// Stand-in for Unity's MonoBehaviour and the player's globals (Time, Screen, Input, Debug, Application,
// Resources, JsonUtility): only what the game calls.
using System;
using System.Collections;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);

        public Coroutine StartCoroutine(string methodName) =>
            StartCoroutine((IEnumerator)Engine.Call(this, Engine.FindMethod(GetType(), methodName)));

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.InvokeRepeating(this, methodName, time, repeatRate);
    }

    public sealed class Coroutine
    {
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    // The phone's portrait screen.
    public static class Screen
    {
        /// <summary>
        /// Fixed at 720 by 1280 here, where Unity reports the device's real screen size.
        /// </summary>
        public static int width => 720;
        public static int height => 1280;
    }

    public static class Input
    {
        public static float GetAxis(string axisName) => Engine.axes.TryGetValue(axisName, out float v) ? v : 0;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum RuntimePlatform
    {
        Android,
        IPhonePlayer,
    }

    public static class Application
    {
        // The game's phone.
        public static RuntimePlatform platform => RuntimePlatform.Android;
        /// <summary>
        /// A fixed string here, where Unity reports the built app's own identifier.
        /// </summary>
        public static string identifier => "com.lorroRa.lilWar2";
        public static string persistentDataPath =>
            Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? Directory.GetCurrentDirectory();
    }

    public sealed class Sprite : Object
    {
    }

    // Loads from the game's Resources folder, copied beside the program.
    public static class Resources
    {
        /// <summary>
        /// Only a Sprite request for an existing .png gives an object, a bare named Sprite with no
        /// image; any other type gives null, while Unity loads any asset type.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
            return systemTypeInstance == typeof(Sprite) && File.Exists(file) ? new Sprite { name = Path.GetFileName(path) } : null;
        }
    }

    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static T FromJson<T>(string json)
        {
            try
            {
                return JsonSerializer.Deserialize<T>(json, options);
            }
            catch (JsonException e)
            {
                throw new ArgumentException(e.Message, e);
            }
        }

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
    }
}
