// Stand-in for the Unity engine's built-in components (UnityEngine): 2D physics, particles,
// lights, sprites, the animator, audio, PlayerPrefs and JsonUtility. What a player would see or
// hear is printed.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);
    }

    /// <summary>Moved by its velocity each physics step, gravity added; mass 1.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            velocity += force * (mode == ForceMode2D.Impulse ? 1f : Time.fixedDeltaTime);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class Collision2D
    {
        public Collision2D(GameObject other) => gameObject = other;
        public GameObject gameObject { get; }
    }

    public class ParticleSystem : Component
    {
        private bool playing;

        public void Play()
        {
            playing = true;
            Console.WriteLine("[particles] " + name + " playing");
        }

        public void Stop()
        {
            if (playing) Console.WriteLine("[particles] " + name + " stopped");
            playing = false;
        }
    }

    public class Light : Behaviour
    {
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    public class Animator : Component
    {
        public void SetTrigger(string name) => Console.WriteLine("[animation] " + this.name + ": " + name);
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("[sound] " + clip.name);
    }

    /// <summary>Saved settings, kept in memory for the session; a missing key reads as the caller's default.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        static T Get<T>(string key, T defaultValue) => prefs.TryGetValue(key, out var v) && v is T t ? t : defaultValue;

        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0f) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetFloat(string key, float value) => prefs[key] = value;
        public static void SetString(string key, string value) => prefs[key] = value;
    }

    /// <summary>Hands on to System.Text.Json, with public fields as the engine serializes them.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }
}
