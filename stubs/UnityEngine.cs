// Stand-in for the Unity engine (namespace UnityEngine): not the engine, only the members that the
// scripts in src/ call, plus the few that the example and the tests use to play the host's part.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();
        public bool active = true;

        public GameObject (string name)
        {
            this.name = name;
            AddComponent<Transform>();
        }

        public T AddComponent<T> () where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T> () where T : Component
        {
            foreach (Component component in components)
                if (component is T found)
                    return found;
            return null;
        }

        public Animation animation { get { return GetComponent<Animation>(); } }

        /// <summary>Calls the named public method on every component that has one, as Unity's messages do.</summary>
        public void SendMessage (string methodName)
        {
            // Only public parameterless methods are found here and a missing receiver is passed
            // over silently; Unity's SendMessage also reaches non-public methods and by default
            // logs an error when no component has the method.
            foreach (Component component in components.ToArray())
                component.GetType().GetMethod(methodName, Type.EmptyTypes)?.Invoke(component, null);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public GUITexture guiTexture { get { return gameObject.GetComponent<GUITexture>(); } }
        public Transform transform { get { return gameObject.GetComponent<Transform>(); } }
    }

    public class MonoBehaviour : Component
    {
    }

    /// <summary>A blank placeholder picture that has only its name.</summary>
    public class Texture2D : Object
    {
        public Texture2D (string name)
        {
            this.name = name;
        }
    }

    public class GUITexture : Component
    {
        public Texture2D texture;
        public Rect pixelInset;

        public bool HitTest (Vector2 position)
        {
            return position.x >= pixelInset.x && position.x < pixelInset.x + pixelInset.width
                && position.y >= pixelInset.y && position.y < pixelInset.y + pixelInset.height;
        }
    }

    public class GUIText : Component
    {
        public string text;
    }

    public class AudioSource : Component
    {
        /// <summary>Set by Play; the host clears it when it has seen it.</summary>
        public bool isPlaying;

        public void Play ()
        {
            isPlaying = true;
        }
    }

    public class Animation : Component
    {
        /// <summary>Every clip lasts this many seconds of Time.time.</summary>
        private const float length = 1f;
        public string clip;
        private float end;

        public bool Play (string name)
        {
            clip = name;
            end = Time.time + length;
            return true;
        }

        public bool IsPlaying (string name)
        {
            return clip == name && Time.time < end;
        }
    }

    public enum Space { World }

    public class Transform : Component
    {
        public Vector3 eulerAngles;

        public void Rotate (float xAngle, float yAngle, float zAngle, Space relativeTo)
        {
            // Adds each angle to its axis and wraps with %, ignoring relativeTo; Unity composes a
            // rotation, so with several axes its eulerAngles differ, and it reports them in 0 to
            // 360, where a negative sum stays negative here.
            eulerAngles = new Vector3((eulerAngles.x + xAngle) % 360, (eulerAngles.y + yAngle) % 360, (eulerAngles.z + zAngle) % 360);
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2 (float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public enum TouchPhase { Began, Ended }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public enum KeyCode { None, Escape }

    /// <summary>The host sets touches and keyDown for one frame.</summary>
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static KeyCode keyDown;

        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch (int index) { return touches[index]; }
        public static bool GetKeyDown (KeyCode key) { return key == keyDown; }
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        /// <summary>The scene last asked for by LoadLevel.</summary>
        public static string loadedLevelName;

        public static void LoadLevel (string name)
        {
            // Only records the name; Unity would go on to load that scene.
            loadedLevelName = name;
        }
    }

    /// <summary>Saved values, kept in memory.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static bool HasKey (string key) { return values.ContainsKey(key); }
        public static void SetInt (string key, int value) { values[key] = value; }
        public static int GetInt (string key, int defaultValue = 0) { return values.TryGetValue(key, out int value) ? value : defaultValue; }
        public static void DeleteAll () { values.Clear(); }
    }

    public static class Debug
    {
        public static void Log (object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>Set by the host each frame.</summary>
    public static class Time
    {
        public static float time;
        public static float deltaTime;
    }
}
