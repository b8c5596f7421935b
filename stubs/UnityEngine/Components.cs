// Stand-in for the Unity engine built-in components (animation, camera, rendering, particles, physics, canvas) as plain data holders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal int hash;
        internal float time;

        /// <summary>
        /// normalizedTime here is the seconds spent in the state times the speed, with no clip
        /// length. In Unity it is the fraction of the state's length, so 1 means one full loop.
        /// </summary>
        public float normalizedTime => time;
        public bool IsName(string name) => Animator.StringToHash(name) == hash;
    }

    /// <summary>
    /// Parameters and triggers are only stored and read back here, and no state machine acts on
    /// them. In Unity, triggers and parameters drive transitions between states, and a trigger is
    /// consumed when a transition uses it.
    /// </summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
        readonly HashSet<int> triggers = new HashSet<int>();
        int state;
        float stateTime;
        float lastSync;
        float speedValue = 1f;

        public float speed
        {
            get { return speedValue; }
            set
            {
                Sync();
                speedValue = value;
            }
        }

        void Sync()
        {
            stateTime += (Time.time - lastSync) * speedValue;
            lastSync = Time.time;
        }

        public static int StringToHash(string name)
        {
            unchecked
            {
                int h = (int)2166136261;
                foreach (char c in name)
                {
                    h = (h ^ c) * 16777619;
                }
                return h;
            }
        }

        T Get<T>(int id) => parameters.TryGetValue(id, out object v) && v is T t ? t : default(T);

        public void SetBool(string name, bool value) => parameters[StringToHash(name)] = value;
        public void SetBool(int id, bool value) => parameters[id] = value;
        public bool GetBool(string name) => Get<bool>(StringToHash(name));
        public bool GetBool(int id) => Get<bool>(id);
        public void SetFloat(string name, float value) => parameters[StringToHash(name)] = value;
        public void SetFloat(int id, float value) => parameters[id] = value;
        public float GetFloat(string name) => Get<float>(StringToHash(name));
        public float GetFloat(int id) => Get<float>(id);
        public void SetInteger(string name, int value) => parameters[StringToHash(name)] = value;
        public void SetInteger(int id, int value) => parameters[id] = value;
        public int GetInteger(string name) => Get<int>(StringToHash(name));
        public int GetInteger(int id) => Get<int>(id);
        public void SetTrigger(string name) => triggers.Add(StringToHash(name));
        public void SetTrigger(int id) => triggers.Add(id);
        public void ResetTrigger(string name) => triggers.Remove(StringToHash(name));
        public void ResetTrigger(int id) => triggers.Remove(id);

        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) => Play(StringToHash(stateName), layer, normalizedTime);

        public void Play(int stateNameHash, int layer = -1, float normalizedTime = 0f)
        {
            state = stateNameHash;
            stateTime = float.IsInfinity(normalizedTime) ? 0f : normalizedTime;
            lastSync = Time.time;
        }

        /// <summary>
        /// The duration is ignored and the state switches at once. Unity blends from the current
        /// state into the new one over that duration.
        /// </summary>
        public void CrossFade(string stateName, float duration, int layer = -1, float normalizedTime = 0f) => Play(stateName, layer, normalizedTime);

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            Sync();
            return new AnimatorStateInfo { hash = state, time = stateTime };
        }
    }

    public struct Ray
    {
        public Vector3 origin { get; set; }
        public Vector3 direction { get; set; }

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public float orthographicSize = 5f;
        public bool orthographic;

        public static Camera main
        {
            get
            {
                foreach (GameObject g in HeadlessEngine.AllObjects)
                {
                    var c = g.tag == "MainCamera" ? g.GetComponent<Camera>() : null;
                    if (c != null && c.enabled)
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        float UnitsPerPixel(float fov, float depth)
        {
            return 2f * (orthographic ? orthographicSize : depth * (float)Math.Tan(fov * 0.5f * Mathf.Deg2Rad)) / Screen.height;
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float u = UnitsPerPixel(fieldOfView, p.z);
            return transform.TransformPoint(new Vector3((p.x - Screen.width * 0.5f) * u, (p.y - Screen.height * 0.5f) * u, p.z));
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 local = transform.InverseTransformPoint(w);
            float u = UnitsPerPixel(fieldOfView, Math.Max(local.z, 1e-4f));
            return new Vector3(local.x / u + Screen.width * 0.5f, local.y / u + Screen.height * 0.5f, local.z);
        }

        public Ray ScreenPointToRay(Vector3 p)
        {
            Vector3 near = ScreenToWorldPoint(new Vector3(p.x, p.y, 0.3f));
            return new Ray(near, ScreenToWorldPoint(new Vector3(p.x, p.y, 1.3f)) - near);
        }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; } = new Material();

        /// <summary>
        /// sharedMaterial and material are the same object here. In Unity, reading material gives
        /// the renderer its own copy of the shared material.
        /// </summary>
        public Material sharedMaterial
        {
            get { return material; }
            set { material = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class TrailRenderer : Renderer
    {
        /// <summary>
        /// Nothing happens here; Unity removes all points of the trail.
        /// </summary>
        public void Clear()
        {
        }
    }

    public struct ParticleSystemMinMaxCurve
    {
        public float constant { get; set; }
    }

    public class ParticleSystem : Component
    {
        bool emitting = true;
        bool playing;

        public struct MainModule
        {
            /// <summary>
            /// The lifetime is fixed at 5 here. Unity returns the lifetime set on the particle
            /// system.
            /// </summary>
            public ParticleSystemMinMaxCurve startLifetime => new ParticleSystemMinMaxCurve { constant = 5f };
        }

        public struct EmissionModule
        {
            readonly ParticleSystem ps;

            internal EmissionModule(ParticleSystem ps)
            {
                this.ps = ps;
            }

            public bool enabled
            {
                get { return ps.emitting; }
                set { ps.emitting = value; }
            }
        }

        public MainModule main => new MainModule();
        public EmissionModule emission => new EmissionModule(this);
        public bool isPlaying => playing;

        public void Play() => playing = true;
        public void Stop() => playing = false;
    }

    public class AudioClip : Object
    {
    }

    public class Collider2D : Behaviour
    {
        public virtual bool OverlapPoint(Vector2 point) => false;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;

        public override bool OverlapPoint(Vector2 point)
        {
            Vector3 local = transform.InverseTransformPoint(point);
            return Math.Abs(local.x) <= size.x * 0.5f && Math.Abs(local.y) <= size.y * 0.5f;
        }
    }

    public struct RaycastHit
    {
        public Transform transform { get; set; }
    }

    public static class Physics
    {
        /// <summary>
        /// This stub never hits anything and always gives an empty hit. Unity tests the ray against
        /// the colliders in the scene.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            return false;
        }
    }

    public class Canvas : Behaviour
    {
        public float scaleFactor { get; set; } = 1f;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
        public bool ignoreParentGroups { get; set; }
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    [RequireComponent(typeof(MeshRenderer))]
    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Font font { get; set; }
        public int fontSize { get; set; }
        public TextAnchor anchor { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class Font : Object
    {
        public Material material { get; set; } = new Material();
    }

    public interface ILogger
    {
        void Log(object message);
    }

    internal class Logger : ILogger
    {
        public void Log(object message) => Debug.Log(message);
    }

    /// <summary>
    /// No request is made: the download counts as finished at once, with no error. The texture is a
    /// blank 2×2 one, and the bundle loads its assets through Resources. Unity fetches the URL.
    /// </summary>
    public class WWW : IDisposable
    {
        readonly string url;

        public WWW(string url)
        {
            this.url = url;
            Debug.Log("WWW (no network, blank result): " + url);
        }

        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            Caching.cached.Add(url + "#" + version);
            return new WWW(url);
        }

        public bool isDone => true;
        public float progress => 1f;
        public string error => null;
        public Texture2D texture => new Texture2D(2, 2) { name = url };
        public AssetBundle assetBundle => new AssetBundle { name = System.IO.Path.GetFileName(url) };

        public void Dispose()
        {
        }
    }

    public static class Caching
    {
        internal static readonly HashSet<string> cached = new HashSet<string>();

        public static bool IsVersionCached(string url, int version) => cached.Contains(url + "#" + version);
    }

    public class AssetBundle : Object
    {
        public T LoadAsset<T>(string name) where T : Object => Resources.Load<T>(name);

        public void Unload(bool unloadAllLoadedObjects)
        {
        }
    }

    public static class ColorUtility
    {
        static readonly Dictionary<string, Color> named = new Dictionary<string, Color>
        {
            { "red", Color.red }, { "cyan", Color.cyan }, { "blue", Color.blue }, { "yellow", new Color(1f, 1f, 0f) }, { "magenta", Color.magenta },
            { "white", Color.white }, { "black", Color.black }, { "grey", new Color(0.5f, 0.5f, 0.5f) }, { "green", new Color(0f, 0.5f, 0f) },
        };

        public static bool TryParseHtmlString(string htmlString, out Color color)
        {
            color = Color.black;
            if (string.IsNullOrEmpty(htmlString))
            {
                return false;
            }
            if (htmlString[0] != '#')
            {
                return named.TryGetValue(htmlString.ToLowerInvariant(), out color);
            }
            string hex = htmlString.Substring(1);
            if (hex.Length == 3 || hex.Length == 4)
            {
                hex = string.Concat(System.Linq.Enumerable.Select(hex, c => new string(c, 2)));
            }
            if ((hex.Length != 6 && hex.Length != 8) || !uint.TryParse(hex, System.Globalization.NumberStyles.HexNumber, null, out uint v))
            {
                return false;
            }
            if (hex.Length == 6)
            {
                v = (v << 8) | 0xFF;
            }
            color = new Color32((byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v);
            return true;
        }
    }

    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className)
        {
            throw new Exception("java.lang.ClassNotFoundException: " + className + " (no Java VM in the headless player)");
        }

        public T GetStatic<T>(string fieldName) => default(T);
        public T CallStatic<T>(string methodName, params object[] args) => default(T);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
