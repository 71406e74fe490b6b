// Stand-in for the Unity engine's built-in components and assets: plain holders of state with no
// rendering, physics or sound. Physics.Raycast hits nothing; the start program delivers
// OnTriggerEnter itself.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
    }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string t) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

    public class Texture : Object
    {
        public int width, height;
    }
    public class Texture2D : Texture
    {
        public byte[] data;
        Color[] pixels;
        public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
        public void SetPixel(int x, int y, Color c) { pixels[y * width + x] = c; }
        public Color GetPixel(int x, int y) { return pixels[y * width + x]; }
        public Color[] GetPixels() { return (Color[])pixels.Clone(); }
        public void SetPixels(Color[] c) { pixels = (Color[])c.Clone(); }
        /// <summary>No renderer: the screen reads as a blank (white) frame.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                    if (x + destX < width && y + destY < height) SetPixel(x + destX, y + destY, Color.white);
        }
        public void Apply() { }
        public bool LoadImage(byte[] bytes) { data = bytes; return bytes != null && bytes.Length > 0; }
    }
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }
    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Shader shader;
        public Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { color = source.color; mainTexture = source.mainTexture; shader = source.shader; }
        public void SetColor(string propertyName, Color c) { color = c; }
        public Color GetColor(string propertyName) { return color; }
        public void SetTexture(string propertyName, Texture t) { mainTexture = t; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
        public Material sharedMaterial { get { return material; } set { material = value; } }
        public Material[] materials { get { return new[] { material }; } set { material = value[0]; } }
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class MeshFilter : Component { }

    public class TextMesh : Component
    {
        public string text = string.Empty;
        public Color color = Color.white;
        public float characterSize = 1f;
    }

    public class TextAsset : Object
    {
        public string text = string.Empty;
        public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(text); } }
        public TextAsset() { }
        public TextAsset(string name, string text) { this.name = name; this.text = text; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }
    public class BoxCollider : Collider { public Vector3 size = Vector3.one, center; }
    public class SphereCollider : Collider { public float radius = 0.5f; }
    public class MeshCollider : Collider { }
    public class CapsuleCollider : Collider { }

    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
    /// <summary>No collisions: the engine moves the body by its velocity each frame, with drag and
    /// gravity; forces change the velocity at once.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float mass = 1f, drag, angularDrag = 0.05f;
        public bool useGravity = true, isKinematic;
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { velocity += Change(force, mode); }
        public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) { AddForce(transform.TransformDirection(force), mode); }
        public void AddRelativeForce(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddRelativeForce(new Vector3(x, y, z), mode); }
        Vector3 Change(Vector3 f, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.VelocityChange: return f;
                case ForceMode.Impulse: return f / mass;
                case ForceMode.Acceleration: return f * Time.deltaTime;
                default: return f * Time.deltaTime / mass;
            }
        }
        internal void Integrate(float dt)
        {
            if (isKinematic) return;
            if (useGravity) velocity += Physics.gravity * dt;
            velocity /= 1f + drag * dt;
            transform.position += velocity * dt;
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float distance) { return origin + direction * distance; }
    }
    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider ? collider.transform : null; } }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        public static bool Raycast(Ray ray, out RaycastHit hit) { hit = new RaycastHit(); return false; }
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { hit = new RaycastHit(); return false; }
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask) { hit = new RaycastHit(); return false; }
        public static bool Raycast(Vector3 origin, Vector3 direction, float distance) { return false; }
        public static RaycastHit[] RaycastAll(Ray ray) { return new RaycastHit[0]; }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, orthographicSize = 5f, depth;
        public bool orthographic;
        public Color backgroundColor = Color.black;
        public static Camera main
        {
            get
            {
                foreach (GameObject g in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera c = g.GetComponent<Camera>();
                    if (c && c.enabled) return c;
                }
                return null;
            }
        }
        public Ray ScreenPointToRay(Vector3 p)
        {
            return new Ray(transform.position, transform.TransformDirection(new Vector3(p.x / Screen.width - 0.5f, p.y / Screen.height - 0.5f, 1f)));
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 local = transform.InverseTransformPoint(p);
            return new Vector3((local.x + 0.5f) * Screen.width, (local.y + 0.5f) * Screen.height, local.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            return transform.TransformPoint(new Vector3(p.x / Screen.width - 0.5f, p.y / Screen.height - 0.5f, p.z));
        }
    }

    public class Light : Behaviour { public float intensity = 1f; public Color color = Color.white; }

    public class AudioClip : Object
    {
        public float length;
    }
    /// <summary>No sound: playing only records that the clip is playing.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        public bool loop, mute, playOnAwake = true;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
        public static void PlayClipAtPoint(AudioClip c, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume) { }
        void Awake() { if (playOnAwake) Play(); }
    }
    public class AudioListener : Behaviour { public static float volume = 1f; public static bool pause; }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public bool loop = true, playOnAwake = true;
        public float duration = 1f, startLifetime = 1f, startSpeed = 1f, startSize = 1f, emissionRate = 10f;
        public bool enableEmission = true;
        public int particleCount { get { return 0; } }
        public void Play() { isPlaying = true; }
        public void Play(bool withChildren) { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Clear() { }
        public bool IsAlive() { return isPlaying && loop; }
        public bool IsAlive(bool withChildren) { return IsAlive(); }
        public struct Particle { public Vector3 position, velocity; public float lifetime, size; public Color color; }
        public int GetParticles(Particle[] particles) { return 0; }
        public void SetParticles(Particle[] particles, int size) { }
    }
    public class ParticleEmitter : Component { public bool emit = true; }
    public class ParticleRenderer : Renderer { }

    public class GUISkin : Object { }
    public class GUIStyle
    {
        public GUIStyle() { }
        public GUIStyle(GUIStyle other) { }
        public int fontSize;
        public bool wordWrap;
    }
}

namespace UnityEngine.SocialPlatforms
{
    /// <summary>Unity's social platform API: nothing of it is called, only the namespace is named.</summary>
    public interface ISocialPlatform { }
}
