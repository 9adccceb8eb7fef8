// Stand-in for the Unity engine's value types, components and static services that the game's
// scripts call: math, Time, Input, PlayerPrefs, Application, physics queries, the camera, audio,
// animation, downloads and JSON. Plain holders where the engine would render or simulate.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        /// <summary>
        /// Any index other than 0 or 1 gives z here, whereas Unity's Vector3 indexer throws for an
        /// index outside 0 to 2.
        /// </summary>
        public float this[int index] => index == 0 ? x : index == 1 ? y : z;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        /// <summary>Degrees about z, then x, then y, as Unity applies them.</summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            return Axis(y, 0, 1, 0) * Axis(x, 1, 0, 0) * Axis(z, 0, 0, 1);
        }

        static Quaternion Axis(float degrees, float ax, float ay, float az)
        {
            double half = degrees * Math.PI / 360;
            float s = (float)Math.Sin(half);
            return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
    }

    /// <summary>World position and rotation of its object; a child does not follow its parent's moves.</summary>
    public sealed class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }
    }

    public static class Time
    {
        /// <summary>
        /// Unity's Time.deltaTime is read-only; here it is a plain field that the host sets before
        /// each frame.
        /// </summary>
        public static float deltaTime;
        public static float timeScale = 1f;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static float Range(float minInclusive, float maxInclusive)
        {
            // NextDouble stays below 1, so the maximum is effectively never returned, while
            // Unity's float Range can return it.
            return minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
        }
    }

    /// <summary>The mouse, set by the host: Press(true) for a button going down, Press(false) for up.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        static bool down;
        static bool up;

        public static void Press(bool pressed)
        {
            down = pressed;
            up = !pressed;
        }

        /// <summary>
        /// Only button 0 is reported here; Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;

        internal static void EndFrame()
        {
            down = up = false;
        }
    }

    /// <summary>Kept in memory; Save writes them to file, which the host reads back with Load.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        static string file;

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void DeleteAll()
        {
            values.Clear();
        }

        public static void Save()
        {
            // Until Load has set a file, Save does nothing, unlike Unity's PlayerPrefs.Save, which
            // always persists.
            if (file != null)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
            }
        }

        public static void Load(string path)
        {
            file = path;
            values.Clear();
            foreach (string line in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
            {
                int at = line.LastIndexOf('=');
                values[line.Substring(0, at)] = int.Parse(line.Substring(at + 1));
            }
        }
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        /// <summary>The app's bundle id, set by the host.</summary>
        public static string identifier = string.Empty;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>Prints the address and opens nothing.</summary>
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL " + url);
        }

        public static void LoadLevel(string name)
        {
            SceneManager.LoadScene(name);
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger;
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public sealed class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        /// <summary>The nearest enabled box collider of an active object that the ray enters, at any distance.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float best = float.MaxValue;
            foreach (BoxCollider box in Engine.Live().SelectMany(o => o.GetComponents<BoxCollider>()).Where(b => b.enabled))
            {
                Vector3 center = box.transform.position + box.center;
                // Because near starts at 0, a box that contains the origin is hit at distance 0,
                // whereas Unity's raycast misses colliders that the ray starts inside.
                float near = 0, far = float.MaxValue;
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    float low = center[i] - box.size[i] / 2, high = center[i] + box.size[i] / 2;
                    if (direction[i] == 0)
                    {
                        far = origin[i] >= low && origin[i] <= high ? far : -1;
                        continue;
                    }
                    float t1 = (low - origin[i]) / direction[i], t2 = (high - origin[i]) / direction[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far && near < best)
                {
                    best = near;
                    hitInfo = new RaycastHit { collider = box };
                }
            }
            return hitInfo.collider != null;
        }
    }

    /// <summary>
    /// An orthographic view along +z from the camera's position, 100 pixels a unit, with the
    /// camera at the centre of an 800 x 600 screen.
    /// </summary>
    public sealed class Camera : Behaviour
    {
        const float PixelsPerUnit = 100, Width = 800, Height = 600;
        public float farClipPlane = 1000f;

        public static Camera main => Engine.Live().Where(o => o.CompareTag("MainCamera"))
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = position - transform.position;
            return new Vector3(p.x * PixelsPerUnit + Width / 2, p.y * PixelsPerUnit + Height / 2, p.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return transform.position + new Vector3((position.x - Width / 2) / PixelsPerUnit, (position.y - Height / 2) / PixelsPerUnit, position.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), new Vector3(0, 0, 1));
        }
    }

    public class Material : Object
    {
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    public class Texture : Object
    {
    }

    public sealed class Texture2D : Texture
    {
        internal readonly byte[] data;

        internal Texture2D(byte[] data)
        {
            this.data = data;
        }
    }

    public sealed class AudioClip : Object
    {
    }

    /// <summary>Plays nothing: Play prints the clip's name.</summary>
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("Play " + clip?.name);
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    /// <summary>Keeps the parameters it is given; there is no animation.</summary>
    public sealed class Animator : Behaviour
    {
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        public bool GetBool(string name)
        {
            // A parameter that was never set gives false silently here; Unity also logs a warning.
            return parameters.TryGetValue(name, out bool value) && value;
        }

        internal override Component CopyTo(GameObject owner)
        {
            Animator copy = new Animator { gameObject = owner, enabled = enabled };
            return copy;
        }
    }

    /// <summary>Downloads http and file:// addresses when made; yielding it resumes the next frame.</summary>
    public sealed class WWW
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly DownloadHandler download = new DownloadHandler();

        public WWW(string url)
        {
            try
            {
                Uri uri = new Uri(url);
                // The download runs synchronously in the constructor and can block for up to 10
                // seconds, whereas Unity's WWW downloads asynchronously.
                download.data = uri.IsFile ? File.ReadAllBytes(uri.LocalPath) : http.GetByteArrayAsync(uri).Result;
            }
            catch (Exception)
            {
                // A failed download leaves text empty.
            }
        }

        public string text => download.text;
        public Texture2D texture => new Texture2D(download.data ?? new byte[0]);
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            // With IncludeFields, System.Text.Json fills public properties as well as fields,
            // while Unity's JsonUtility fills only serializable fields.
            return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
        }
    }

    /// <summary>The game service stand-in: no player is ever signed in, so no score is posted.</summary>
    public static class Social
    {
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Console.WriteLine("Leaderboard " + board + ": score " + score + " not reported, no player is signed in");
            callback(false);
        }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public byte[] data { get; internal set; }
        public string text => data == null ? string.Empty : Encoding.UTF8.GetString(data);
    }
}
