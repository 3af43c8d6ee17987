// Stand-in for the Unity engine: the player's folders, resources, JSON, the web
// request, sound and animation. Sound is a device: what is played is printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>The repository's Assets folder, found up from the program's folder.</summary>
        public static string dataPath = findAssets(AppContext.BaseDirectory);
        static string persistent = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "WordGame");
        /// <summary>A built desktop player unless the host sets it.</summary>
        public static bool isEditor = false;

        /// <summary>A writable folder; made when asked for, as the engine's always exists.</summary>
        public static string persistentDataPath
        {
            get { return Directory.CreateDirectory(persistent).FullName; }
            // Unity's persistentDataPath can only be read; here a setter lets the host pick the
            // folder.
            set { persistent = value; }
        }

        static string findAssets(string dir)
        {
            for (DirectoryInfo d = new DirectoryInfo(dir); d != null; d = d.Parent)
                if (Directory.Exists(Path.Combine(d.FullName, "Assets")))
                    return Path.Combine(d.FullName, "Assets");
            return Path.Combine(Directory.GetCurrentDirectory(), "Assets");
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        /// <summary>Reads dataPath/Resources/name.xml; null when it is missing.</summary>
        public static Object Load(string name, Type type)
        {
            // Only name.xml is found and the type argument is ignored, whereas Unity's
            // Resources.Load finds a text asset of any supported extension.
            string path = Path.Combine(Application.dataPath, "Resources", name + ".xml");
            return File.Exists(path) ? new TextAsset { name = name, text = File.ReadAllText(path) } : null;
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions fields = new JsonSerializerOptions { IncludeFields = true };

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, fields);
        }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }
    }

    /// <summary>A real HTTP request: a POST of the form's fields, or a GET without a form.</summary>
    public class WWW : IWait
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task request;
        public string error { get; private set; }
        public string text { get; private set; }

        public WWW(string url) : this(url, null)
        {
        }

        public WWW(string url, WWWForm form)
        {
            request = send(url, form);
        }

        async Task send(string url, WWWForm form)
        {
            try
            {
                HttpResponseMessage response = form == null ? await client.GetAsync(url) : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                text = await response.Content.ReadAsStringAsync();
                if (!response.IsSuccessStatusCode)
                    error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        bool IWait.waiting()
        {
            return !request.IsCompleted;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying stays true until Stop, whereas Unity's turns false once the clip finishes.
            isPlaying = true;
            Console.WriteLine("[sound] " + gameObject.name + " plays at volume " + volume);
        }

        public void Stop()
        {
            isPlaying = false;
            Console.WriteLine("[sound] " + gameObject.name + " stops");
        }

        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("[sound] " + gameObject.name + " plays " + clip.name + " at volume " + volume);
        }
    }

    public class Animator : Behaviour
    {
    }
}
