// Stands in for the Unity engine, written from what the game's scripts call: no physics step, no scene
// files and no renderer. Whatever would be seen or heard is written as one line to the console, and the
// host program (example/) runs the frames, sets the input and loads the levels asked for.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        bool destroyed;

        /// <summary>The object is gone: its behaviours get no more calls and the finds skip it.</summary>
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            GameObject.live.Remove(obj as GameObject);
        }

        /// <summary>Every live game object, and every component of one, of the given type.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return GameObject.live.SelectMany(go => go.components.Prepend<Object>(go)).OfType<T>().ToArray();
        }

        public static implicit operator bool(Object exists)
        {
            return exists != null && !exists.destroyed;
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public readonly Transform transform;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            live.Add(this);
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject Find(string name)
        {
            return live.Find(go => go.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return live.Find(go => go.tag == tag);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return live.FindAll(go => go.tag == tag).ToArray();
        }

        /// <summary>Calls the named method, public or not, on each behaviour of a live object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                if (!this)
                {
                    return;
                }
                MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                object[] arguments = method?.GetParameters().Length == 1 ? new[] { value } : null;
                method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Transform parent;
        /// <summary>Rotation about the z axis, in degrees.</summary>
        float angle;

        public Vector3 up
        {
            get
            {
                double radians = angle * Math.PI / 180;
                return new Vector3((float)-Math.Sin(radians), (float)Math.Cos(radians));
            }
        }

        /// <summary>Turns the object about the point by the angle, for turns about the z axis only.</summary>
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            float degrees = angle * Math.Sign(axis.z);
            double radians = degrees * Math.PI / 180;
            Vector3 from = position - point;
            position = point + new Vector3((float)(from.x * Math.Cos(radians) - from.y * Math.Sin(radians)),
                (float)(from.x * Math.Sin(radians) + from.y * Math.Cos(radians)), from.z);
            this.angle += degrees;
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
        public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##})");
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;
        public static readonly Vector3 forward = new Vector3(0, 0, 1);

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
    }

    /// <summary>Keeps the sum of the forces it was given, as there is no physics step.</summary>
    public class Rigidbody2D : Component
    {
        public float drag;
        public bool freezeRotation;
        public Vector2 force;

        public void AddForce(Vector2 force)
        {
            this.force += force;
        }
    }

    public class FixedJoint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
    }

    public class Collider2D : Behaviour
    {
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string name)
        {
            Console.WriteLine("[animation] " + gameObject.name + ": " + name);
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play()
        {
            Console.WriteLine("[sound] " + gameObject.name + (clip ? " plays " + clip.name : ""));
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public static class Input
    {
        /// <summary>The axes the host holds in this frame, with their values.</summary>
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxisRaw(string axisName)
        {
            return axes.GetValueOrDefault(axisName);
        }

        public static float GetAxis(string axisName)
        {
            return GetAxisRaw(axisName);
        }
    }

    public static class Time
    {
        static readonly Stopwatch clock = Stopwatch.StartNew();
        public static float realtimeSinceStartup => (float)clock.Elapsed.TotalSeconds;
        /// <summary>The length of the last frame, set by the host's frame loop.</summary>
        public static float smoothDeltaTime { get; set; }
    }

    public static class Application
    {
        public static string persistentDataPath { get; set; } = Directory.CreateDirectory(Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create),
            AppDomain.CurrentDomain.FriendlyName)).FullName;
        /// <summary>The level asked for; the host loads it at the end of the frame.</summary>
        public static string levelToLoad { get; set; }

        public static void LoadLevel(string name)
        {
            levelToLoad = name;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}
