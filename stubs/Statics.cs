// Stand-in for the Unity engine's static services (UnityEngine): Time, Input, Application, Debug,
// PlayerPrefs (kept in one file named by the PLAYERPREFS_FILE environment variable), Screen,
// QualitySettings, SystemInfo (this machine's memory, read for real), RenderSettings, Gizmos,
// AudioListener and Physics (no simulation: sphere queries over the active colliders).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1f;
        public static float time;
        public static int frameCount;
    }

    public enum KeyCode { X, Z }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static bool GetKey(KeyCode key) => keys.Contains(key);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
    }

    public static class Application
    {
        /// <summary>
        /// A fixed, settable field in this stub; in Unity this value is read-only and comes from
        /// the build's player settings.
        /// </summary>
        public static string identifier = "com.example.citygame";
        public static int loadedLevel => Host.SceneIndex;
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
        public static void LoadLevel(string name) => Host.RequestLoad(name);
        public static void LoadLevel(int index) => Host.RequestLoad(index);
        public static AsyncOperation LoadLevelAsync(string name) { Host.RequestLoad(name); return new AsyncOperation(); }
    }

    public class AsyncOperation { }

    public static class Debug
    {
        public static void Log(object message) => Host.Out.WriteLine(message);
        public static void LogError(object message) => Host.Out.WriteLine("Error: " + message);
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ??
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "citygame", "playerprefs.txt");

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null && loadedFrom == FilePath) return values;
                loadedFrom = FilePath;
                values = File.Exists(loadedFrom)
                    ? File.ReadAllLines(loadedFrom).Select(l => l.Split('\t')).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
                    : new Dictionary<string, string>();
                return values;
            }
        }

        static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(loadedFrom)));
            File.WriteAllLines(loadedFrom, values.Select(p => p.Key + "\t" + p.Value));
        }

        public static int GetInt(string key, int defaultValue = 0) =>
            Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
        public static void SetInt(string key, int value) => SetString(key, value.ToString());
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out string v) ? v : defaultValue;
        /// <summary>
        /// Each SetString, SetInt and successful DeleteKey rewrites the whole file at once, whereas
        /// Unity keeps changes in memory until PlayerPrefs.Save is called or the application quits.
        /// </summary>
        public static void SetString(string key, string value) { Values[key] = value; Save(); }
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed numbers that nothing here updates, unlike Unity, which reports the real window or
        /// display size.
        /// </summary>
        public static int width = 1920, height = 1080;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class QualitySettings
    {
        static int level = 2;
        public static string[] names = { "Low", "Medium", "High" };
        public static int GetQualityLevel() => level;
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = Math.Clamp(index, 0, names.Length - 1);
    }

    public static class SystemInfo
    {
        public static int systemMemorySize
        {
            get
            {
                string total = File.Exists("/proc/meminfo") ? File.ReadLines("/proc/meminfo").FirstOrDefault(l => l.StartsWith("MemTotal:")) : null;
                if (total != null) return (int)(long.Parse(total.Split(' ', StringSplitOptions.RemoveEmptyEntries)[1]) / 1024);
                return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
            }
        }
    }

    public static class RenderSettings
    {
        public static bool fog;
    }

    public static class Gizmos
    {
        /// <summary>
        /// The body is empty, so nothing is drawn; Unity draws a wireframe sphere in the scene
        /// view.
        /// </summary>
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public struct RaycastHit
    {
        public float distance;
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>The enabled colliders of active objects within radius (plus a sphere collider's own radius).</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Host.Active<Collider>().Where(c => c.enabled && Vector3.Distance(c.transform.position, position) <= radius + c.Radius).ToArray();

        /// <summary>The nearest collider sphere on the ray, of an object whose layer is in the mask.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            float best = float.MaxValue;
            foreach (Collider c in Host.Active<Collider>().Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                Vector3 toCentre = c.transform.position - origin;
                float along = Vector3.Dot(toCentre, d), off2 = Vector3.Dot(toCentre, toCentre) - along * along, r2 = c.Radius * c.Radius;
                if (off2 > r2) continue;
                float hit = along - (float)Math.Sqrt(r2 - off2);
                if (hit < 0 || hit > maxDistance || hit >= best) continue;
                best = hit;
                hitInfo = new RaycastHit { distance = hit, collider = c };
            }
            return best < float.MaxValue;
        }
    }
}
