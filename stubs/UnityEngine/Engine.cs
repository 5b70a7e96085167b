// Stand-in for the Unity engine's value types, static services and components that the game's scripts
// use: math, time, input, logging, layers, resources, rendering, physics 2D, particles and audio.
// Nothing is drawn or heard; each keeps the state that the scripts read back.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
  public struct Vector2
  {
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
  }

  public struct Vector3
  {
    public float x, y, z;
    public Vector3(float x, float y, float z = 0f) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
    public static Vector3 one { get { return new Vector3(1, 1, 1); } }
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
    {
      return new Vector3(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t));
    }
  }

  public struct Color
  {
    public float r, g, b, a;
    public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    public static Color white { get { return new Color(1, 1, 1, 1); } }
  }

  public struct Color32
  {
    public byte r, g, b, a;
    public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
  }

  public static class Mathf
  {
    public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
    public static int Clamp(int value, int min, int max) { return Math.Clamp(value, min, max); }
  }

  public static class Random
  {
    static System.Random random = new System.Random();
    public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    public static int Range(int min, int max) { return random.Next(min, max); }
  }

  public static class Time
  {
    public static float deltaTime { get; internal set; }
    public static float time { get; internal set; }
  }

  public enum KeyCode { Escape }

  public static class Input
  {
    public static bool GetKeyDown(KeyCode key) { return PlayerLoop.down == key; }
  }

  public static class Debug
  {
    public static void Log(object message) { Console.WriteLine(message); }
  }

  public static class Application
  {
    public static bool isPlaying { get { return true; } }
  }

  public static class LayerMask
  {
    static List<string> names = new List<string>();

    // Each new name takes the next user layer, from 8 on.
    public static int NameToLayer(string layerName)
    {
      if (!names.Contains(layerName)) names.Add(layerName);
      return 8 + names.IndexOf(layerName);
    }
  }

  public static class Resources
  {
    internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

    // The host registers what a prefab under this path holds.
    public static void Register(string path, Func<GameObject> factory)
    {
      GameObject prefab = new GameObject(Path.GetFileName(path));
      GameObject.all.Remove(prefab);
      prefab.factory = factory;
      prefabs[path] = prefab;
    }

    public static Object Load(string path) { return Load(path, typeof(Object)); }

    // A registered prefab, a TextAsset from Resources/<path>.txt, or a blank placeholder for missing art.
    public static Object Load(string path, Type systemTypeInstance)
    {
      if (prefabs.TryGetValue(path, out GameObject prefab)) return prefab;
      string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
      if (File.Exists(file)) return new TextAsset { name = path, text = File.ReadAllText(file) };
      if (systemTypeInstance == typeof(Material) || systemTypeInstance == typeof(Sprite) || systemTypeInstance == typeof(AudioClip))
      {
        Object placeholder = (Object)Activator.CreateInstance(systemTypeInstance);
        placeholder.name = path;
        return placeholder;
      }
      return null;
    }
  }

  public class TextAsset : Object { public string text { get; set; } }
  public class Material : Object { }
  public class Sprite : Object { }
  public class AudioClip : Object { public float length { get; set; } }
  public class Camera : Component { }

  public class Mesh : Object
  {
    public Vector3[] vertices { get; set; }
    public int[] triangles { get; set; }
  }

  public class MeshFilter : Component { public Mesh mesh { get; set; } }
  public class MeshRenderer : Component { public Material material { get; set; } }

  public class SpriteRenderer : Component
  {
    public Sprite sprite { get; set; }
    public int sortingOrder { get; set; }
  }

  public class Collider2D : Component { }

  public class PolygonCollider2D : Collider2D
  {
    public Vector2[] points { get; set; } = new Vector2[0];
  }

  public class Collision2D { public GameObject gameObject { get; set; } }

  // Alive for its duration, 1 s, after it is enabled.
  public class ParticleSystem : MonoBehaviour
  {
    float enabledTime;
    void OnEnable() { enabledTime = Time.time; }
    public bool IsAlive(bool withChildren) { return Time.time - enabledTime < 1f; }
  }

  public class AudioSource : Component
  {
    public float volume { get; set; } = 1f;
    public float time { get; set; }
    public AudioClip clip { get; set; }
    public void PlayOneShot(AudioClip clip) { Debug.Log(clip.name); }
  }

  [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
  public class RequireComponent : Attribute
  {
    public Type type;
    public RequireComponent(Type type) { this.type = type; }
  }

  public class ExecuteInEditMode : Attribute { }
  public class HideInInspector : Attribute { }
}
