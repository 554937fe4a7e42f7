// Stand-in for the Unity engine: the plain values and services that the scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
        public static Vector3 zero
        {
            get { return new Vector3(); }
        }
        public static Vector3 one
        {
            get { return new Vector3(1, 1, 1); }
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public static Quaternion identity
        {
            get { return new Quaternion { w = 1 }; }
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
        public static Color white
        {
            get { return new Color(1, 1, 1); }
        }
    }

    public static class Mathf
    {
        public static float Clamp01(float value)
        {
            return Math.Clamp(value, 0f, 1f);
        }
        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Clamp01(t);
        }
        public static float Repeat(float t, float length)
        {
            return t - MathF.Floor(t / length) * length;
        }
        public static int FloorToInt(float f)
        {
            return (int)MathF.Floor(f);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer
    }

    public static class Application
    {
        public static string productName = "Driving";
        public static string bundleIdentifier = "com.example.driving";
        public static string version = "1.0";
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
        }
    }

    /// <summary>
    /// One fixed step runs each frame, so deltaTime is always the fixed step.
    /// </summary>
    public static class Time
    {
        public static float fixedDeltaTime = 0.02f;

        public static float deltaTime
        {
            get { return fixedDeltaTime; }
        }
    }

    public static class Input
    {
        /// <summary>
        /// The device tilt, set by the host.
        /// </summary>
        public static Vector3 acceleration;
    }

    public class Texture2D : Object
    {
    }

    public class Sprite : Object
    {
        public Texture2D texture;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // The rect and pivot are ignored; Unity cuts the sprite from that part of the texture
            // around that pivot.
            return new Sprite { name = texture.name, texture = texture };
        }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        /// <summary>
        /// Loads a text file by its name without extension from the Resources folder beside the build.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            // Only text files come back: any other T gets null where Unity would load that asset.
            // A missing Resources folder throws DirectoryNotFoundException instead of giving null.
            var file = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), path + ".*").FirstOrDefault();
            return file == null ? null : new TextAsset { name = path, text = File.ReadAllText(file) } as T;
        }
    }

    /// <summary>
    /// Values kept in a JSON file, so they survive a restart; the host and tests set its path.
    /// </summary>
    public static class PlayerPrefs
    {
        static string file = "PlayerPrefs.json";
        static Dictionary<string, string> values;

        public static string path
        {
            get { return file; }
            set
            {
                file = value;
                values = null;
            }
        }
        static Dictionary<string, string> Values
        {
            get
            {
                return values ??= File.Exists(file)
                    ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(file))
                    : new Dictionary<string, string>();
            }
        }
        public static string GetString(string key)
        {
            return Values.GetValueOrDefault(key, "");
        }
        public static int GetInt(string key)
        {
            return Values.TryGetValue(key, out var value) ? int.Parse(value) : 0;
        }
        public static void SetString(string key, string value)
        {
            Values[key] = value;
        }
        public static void SetInt(string key, int value)
        {
            Values[key] = value.ToString();
        }
        /// <summary>
        /// Nothing reaches the file unless Save is called, while Unity also writes the values when
        /// the application quits.
        /// </summary>
        public static void Save()
        {
            File.WriteAllText(file, JsonConvert.SerializeObject(Values, Formatting.Indented));
        }
    }

    /// <summary>
    /// A download, done at once: file:// addresses, and relative ones from the build's folder.
    /// </summary>
    public class WWW
    {
        public readonly string url, text, error;

        public WWW(string url)
        {
            this.url = url;
            try
            {
                text = File.ReadAllText(new Uri(new Uri(AppContext.BaseDirectory), url).LocalPath);
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }
        public Texture2D texture
        {
            get { return new Texture2D { name = url }; }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Destroys what DontDestroyOnLoad did not keep, then has the host build the level.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            // Loading happens at once, inside the caller, whereas Unity finishes LoadScene in the
            // next frame.
            Engine.Clear(false);
            Engine.buildLevel(sceneBuildIndex);
        }
    }
}

namespace UnityEngine.Events
{
    /// <summary>
    /// Its listeners are wired in a scene, and the host wires none, so Invoke calls nothing.
    /// </summary>
    [Serializable]
    public class UnityEvent<T0>
    {
        public void Invoke(T0 arg0)
        {
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Slider : MonoBehaviour
    {
        float current;

        public float value
        {
            get { return current; }
            set { current = Mathf.Clamp01(value); }
        }
    }
}
