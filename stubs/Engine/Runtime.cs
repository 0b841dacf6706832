// Stand-in for the game engine (UnityEngine): time, yield instructions, the application and the
// device, saved preferences, scenes, logging, IMGUI, the web request and the script attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using EngineStandIn;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float realtimeSinceStartup => unscaledTime;
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current => null;

        public bool MoveNext() => keepWaiting;

        public void Reset()
        {
        }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private readonly float m_WaitUntil;

        public WaitForSecondsRealtime(float time)
        {
            m_WaitUntil = Time.realtimeSinceStartup + time;
        }

        public override bool keepWaiting => Time.realtimeSinceStartup < m_WaitUntil;
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal bool m_Done;
    }

    public class AsyncOperation : YieldInstruction
    {
        /// <summary>
        /// Always true here, since scene loads finish at once in this stub; in Unity it turns true
        /// only when the load completes.
        /// </summary>
        public bool isDone => true;
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16,
        WebGLPlayer = 17
    }

    public static class Application
    {
        public static RuntimePlatform platform => Host.Platform;
        public static string version => Host.AppVersion;

        /// <summary>
        /// Records the URL for the host instead of opening it, as Unity does.
        /// </summary>
        public static void OpenURL(string url) => Host.OpenedUrls.Add(url);

        /// <summary>
        /// Sets a flag for the host; Unity closes the running application.
        /// </summary>
        public static void Quit() => Host.QuitRequested = true;
    }

    public static class SystemInfo
    {
        public static int processorCount => Host.ProcessorCount ?? Environment.ProcessorCount;
        public static int systemMemorySize => Host.MemoryMb ?? (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
    }

    public static class Screen
    {
        public static int width => Host.ScreenWidth;
        public static int height => Host.ScreenHeight;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Held in memory only in this stub; Unity saves these values to disk so they last between
        /// runs.
        /// </summary>
        internal static readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void DeleteAll() => Values.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Write("Log", message);
        public static void LogError(object message) => Write("Error", message);
        /// <summary>
        /// The context object is ignored here; Unity attaches it to the message so the editor can
        /// highlight that object.
        /// </summary>
        public static void LogErrorFormat(Object context, string format, params object[] args) => Write("Error", string.Format(format, args));

        private static void Write(string kind, object message)
        {
            if (Host.LogToConsole)
                Console.WriteLine(kind + ": " + message);
        }
    }

    public static class Random
    {
        private static System.Random s_Random = new System.Random();

        public static void InitState(int seed) => s_Random = new System.Random(seed);

        public static int Range(int minInclusive, int maxExclusive) => maxExclusive <= minInclusive ? minInclusive : s_Random.Next(minInclusive, maxExclusive);

        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)s_Random.NextDouble() * (maxInclusive - minInclusive);
    }

    public static class GUI
    {
        public static void DrawTexture(Rect position, Texture image) => Host.Draws.Add((position, image));

        /// <summary>True when the host clicked inside the button during this frame.</summary>
        public static bool Button(Rect position, string text)
        {
            if (Host.PendingClick is Vector2 click && position.Contains(click))
            {
                Host.PendingClick = null;
                return true;
            }
            return false;
        }
    }

    /// <summary>A real HTTP GET, made when the request is created; a coroutine may yield on it.</summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        /// <summary>
        /// Blocks the caller until the response arrives; Unity's request runs in the background and
        /// isDone turns true later.
        /// </summary>
        public WWW(string url)
        {
            try
            {
                using (var response = Client.GetAsync(url).GetAwaiter().GetResult())
                {
                    text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                    if (!response.IsSuccessStatusCode)
                        error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                text = string.Empty;
                error = e.Message;
            }
            isDone = true;
        }

        public string text { get; }
        public string error { get; }
        public bool isDone { get; }

        public override bool keepWaiting => !isDone;

        public void Dispose()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    public abstract class PropertyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : PropertyAttribute
    {
        public readonly string header;

        public HeaderAttribute(string header)
        {
            this.header = header;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : PropertyAttribute
    {
        public readonly float min;
        public readonly float max;

        public RangeAttribute(float min, float max)
        {
            this.min = min;
            this.max = max;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string menuName { get; set; }
        public string fileName { get; set; }
        public int order { get; set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static string Active = string.Empty;

        public static Scene GetActiveScene() => new Scene { name = Active };

        /// <summary>
        /// Only records the name in this stub; Unity unloads the current scene's objects and loads
        /// the new scene.
        /// </summary>
        public static void LoadScene(string sceneName) => Active = sceneName;

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Active = sceneName;
            return new AsyncOperation();
        }
    }
}
