// Stand-in for the Unity engine: only the members that src/ and example/ call. Sounds and scene loads are printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static Object FindObjectOfType(Type type) =>
            GameObject.Live.Where(g => g.activeInHierarchy).SelectMany(g => g.Components).FirstOrDefault(type.IsInstanceOfType);

        /// <summary>
        /// Removes the component at once and does nothing for a GameObject; Unity destroys either
        /// after the current frame.
        /// </summary>
        public static void Destroy(Object obj) => (obj as Component)?.gameObject.Components.Remove((Component)obj);
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> Live = new();
        internal readonly List<Component> Components = new();
        public bool activeInHierarchy { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            Live.Add(this);
        }

        public void SetActive(bool value) => activeInHierarchy = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            Components.Add(component);
            // Calls Awake, OnEnable and Start at once and only while active, and SetActive never
            // calls them later; Unity defers Start to before the first frame and runs Awake and
            // OnEnable when an inactive object is activated.
            foreach (string message in activeInHierarchy ? new[] { "Awake", "OnEnable", "Start" } : [])
            {
                typeof(T).GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
            }
            return component;
        }

        public T GetComponent<T>() => Components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        private int stops;

        public void StopAllCoroutines() => stops++;

        /// <summary>
        /// Runs the routine synchronously up to its first WaitForSeconds and resumes it in a Task
        /// continuation; Unity resumes on the main thread and also pauses a frame at other yields
        /// such as null.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            int started = stops;
            while (routine.MoveNext())
            {
                if (routine.Current is WaitForSeconds wait)
                {
                    Task.Delay(TimeSpan.FromSeconds(wait.seconds)).ContinueWith(_ => { if (started == stops) StartCoroutine(routine); });
                    return;
                }
            }
        }
    }

    public class WaitForSeconds(float seconds)
    {
        internal readonly float seconds = seconds;
    }

    public class SerializeField : Attribute
    {
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type)
        {
        }
    }

    public static class Debug
    {
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public record struct Color(float r, float g, float b, float a = 1f)
    {
        public static Color red => new Color(1, 0, 0);
        public static Color green => new Color(0, 1, 0);
        public static Color black => new Color(0, 0, 0);
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;

        public void PlayOneShot(AudioClip clip) => Console.WriteLine($"AudioSource plays {clip.name}");
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
        public Color color;
    }

    public class Image : Component
    {
        public Color color;
        public Sprite sprite;
    }

    public class InputField : Component
    {
        public string text = "";
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent<T0>
    {
        private Action<T0> listeners;

        public void AddListener(Action<T0> call) => listeners += call;

        public void Invoke(T0 arg0) => listeners?.Invoke(arg0);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Console.WriteLine($"Loading scene {sceneName}");
    }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        private string url;
        private readonly Dictionary<string, string> headers = new();
        public CertificateHandler certificateHandler;
        public int timeout;
        public DownloadHandler downloadHandler;
        public UploadHandler uploadHandler;
        public string error;
        public bool isNetworkError;

        public static UnityWebRequest Get(string uri) => new UnityWebRequest { url = uri };

        public void SetRequestHeader(string name, string value) => headers[name] = value;

        /// <summary>
        /// Blocks until the response arrives and returns null; Unity's SendWebRequest returns an
        /// operation that finishes later.
        /// </summary>
        public object SendWebRequest()
        {
            var handler = new HttpClientHandler();
            if (certificateHandler != null)
            {
                handler.ServerCertificateCustomValidationCallback = (message, certificate, chain, errors) => certificateHandler.ValidateCertificate(certificate.GetRawCertData());
            }
            using var client = new HttpClient(handler);
            client.Timeout = timeout > 0 ? TimeSpan.FromSeconds(timeout) : client.Timeout;
            var request = new HttpRequestMessage(HttpMethod.Get, url) { Content = new ByteArrayContent(uploadHandler?.data ?? []) };
            foreach (var header in headers)
            {
                request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
            }
            try
            {
                using HttpResponseMessage response = client.Send(request);
                downloadHandler?.text = response.Content.ReadAsStringAsync().Result;
                error = response.IsSuccessStatusCode ? null : $"HTTP/1.1 {(int)response.StatusCode} {response.ReasonPhrase}";
            }
            catch (Exception e)
            {
                error = e.Message;
                isNetworkError = true;
            }
            return null;
        }

        public void Dispose()
        {
        }
    }

    public class DownloadHandler
    {
        public string text { get; internal set; }
    }

    public class DownloadHandlerBuffer : DownloadHandler
    {
    }

    public class UploadHandler
    {
        internal byte[] data;
    }

    public class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) => this.data = data;
    }

    public class CertificateHandler
    {
        protected internal virtual bool ValidateCertificate(byte[] certificateData) => false;
    }
}
