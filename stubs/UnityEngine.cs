// A plain stand-in for the Unity engine, which can't be had here: only what src/ and the start call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
    public class Object
    {
        public GameObject gameObject => this as GameObject ?? GameObject.all.First(o => o.components.Contains(this));
        public Transform transform => GetComponent<Transform>();

        public T GetComponent<T>() where T : class => gameObject.components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() where T : class =>
            GetComponent<T>() ?? transform.Cast<Transform>().Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

        internal object Copy() => MemberwiseClone();

        public static T Instantiate<T>(T original) where T : Object => original.gameObject.Clone(null).GetComponent<T>();

        /// <summary>
        /// Removes only this GameObject from the list at once, and a component passed in is
        /// ignored. Unity destroys at frame end, children included, and can destroy a component.
        /// </summary>
        public static void Destroy(Object obj) => GameObject.all.Remove(obj as GameObject);
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal List<Object> components = new List<Object>();
        public string name, tag;
        public bool activeSelf = true;

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            all.Add(this);
            foreach (Type type in types.Any(typeof(Transform).IsAssignableFrom) ? types : types.Prepend(typeof(Transform)))
                components.Add((Object)Activator.CreateInstance(type));
        }

        /// <summary>
        /// Only sets the flag; Unity also sends OnEnable or OnDisable to the components.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public static GameObject FindWithTag(string tag) => all.FirstOrDefault(o => o.tag == tag);

        public void SendMessage(string methodName, object value = null)
        {
            foreach (Object component in components.ToList())
            {
                var method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }

        internal GameObject Clone(Transform parent)
        {
            var copy = (GameObject)Copy();
            copy.components = components.Select(c => (Object)c.Copy()).ToList();
            all.Add(copy);
            copy.transform.parent = parent;
            foreach (Transform child in transform)
                child.gameObject.Clone(copy.transform);
            return copy;
        }
    }

    public class MonoBehaviour : Object
    {
        /// <summary>
        /// Runs the whole routine at once, ignoring yields; Unity resumes it over later frames.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext())
            {
            }
        }
    }

    public class Transform : Object, IEnumerable
    {
        internal Transform parent;
        public Quaternion rotation;
        public Vector3 localScale;

        public Transform root => parent == null ? this : parent.root;
        public int childCount => Children().Count;

        public Transform GetChild(int index) => Children()[index];

        public Transform FindChild(string name) => Children().FirstOrDefault(c => c.gameObject.name == name);

        public void SetParent(Transform parent) => this.parent = parent;

        public IEnumerator GetEnumerator() => Children().GetEnumerator();

        List<Transform> Children() => GameObject.all.Select(o => o.transform).Where(t => t.parent == this).ToList();
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }

    public class Rigidbody : Object
    {
        public Vector3 velocity;
    }

    public class WheelCollider : Object
    {
        public float motorTorque, brakeTorque;
    }

    public class Renderer : Object
    {
        public Material sharedMaterial = new Material();
        /// <summary>
        /// Returns the shared material itself; Unity's material gives this renderer its own copy.
        /// </summary>
        public Material material => sharedMaterial;
    }

    public class Material
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Texture2D mainTexture;

        public void SetColor(string name, Color color) => colors[name] = color;

        public Color GetColor(string name) => colors.GetValueOrDefault(name);
    }

    public class Texture2D : Object
    {
        byte[] pixels;
        public int width, height;

        public Texture2D(int width, int height) => (this.width, this.height, pixels) = (width, height, new byte[width * height * 4]);

        public bool LoadImage(byte[] data)
        {
            try
            {
                var image = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
                (width, height, pixels) = (image.Width, image.Height, image.Data);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public byte[] EncodeToPNG()
        {
            var stream = new MemoryStream();
            new ImageWriter().WritePng(pixels, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
            return stream.ToArray();
        }
    }

    public class WWW
    {
        public readonly string error;
        public readonly Texture2D texture = new Texture2D(2, 2);

        /// <summary>
        /// Fetches synchronously in the constructor; Unity's WWW downloads in the background and is
        /// waited on by yielding it.
        /// </summary>
        public WWW(string url)
        {
            try
            {
                var uri = new Uri(url);
                texture.LoadImage(uri.IsFile ? File.ReadAllBytes(uri.LocalPath) : new HttpClient().GetByteArrayAsync(uri).Result);
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
            }
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f) => (this.r, this.g, this.b, this.a) = (r, g, b, a);

        public static Color white => new Color(1f, 1f, 1f);

        public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) => (this.x, this.y) = (x, y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;

        /// <summary>
        /// Keeps the angles as given, so -90 reads back as -90; Unity's eulerAngles reads back in 0
        /// to 360, giving 270.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);

        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
    }

    public static class Time
    {
        public static float deltaTime => 0.02f;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static string persistentDataPath;
    }
}

namespace UnityEngine.UI
{
    public class Text : Object
    {
        public string text = "";
    }

    public class Image : Object
    {
        public Color color;
    }

    public class InputField : Object
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static Scene active;

        public static Scene GetActiveScene() => active;

        /// <summary>
        /// Only renames the active scene; Unity also loads the scene's objects.
        /// </summary>
        public static void LoadScene(string sceneName) => active.name = sceneName;
    }
}

namespace UnityEngine.EventSystems
{
}
