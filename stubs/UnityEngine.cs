// Stand-in for the Unity engine, which no registry here serves: the members that are called, under
// Unity's names. In place of the player loop, Engine.Tick, the stand-in's own call, plays a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine {
    public class Object {
        /// <summary>
        /// This stub destroys immediately, removing the component and calling OnDestroy at once,
        /// and it accepts only components, since a GameObject fails the cast. Unity delays
        /// destruction until after the current Update loop and also destroys whole GameObjects.
        /// </summary>
        public static void Destroy(Object obj) {
            Component component = (Component)obj;
            component.gameObject.components.Remove(component);
            Engine.behaviours.Remove(component as MonoBehaviour);
            Engine.Call(component, "OnDestroy");
        }
    }

    public class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        public string name;
        public Transform transform;

        public GameObject(string name, params Type[] components) {
            this.name = name;
            transform = (Transform)AddComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            foreach (Type type in components.Where(t => t != typeof(RectTransform))) {
                AddComponent(type);
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        private Component AddComponent(Type type) {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            foreach (FieldInfo field in type.GetFields(Engine.Members).Where(f => f.FieldType == typeof(UnityEvent))) {
                field.SetValue(component, new UnityEvent());
            }
            if (component is MonoBehaviour behaviour) {
                Engine.behaviours.Add(behaviour);
                // Only Awake is called here, never OnEnable, whereas Unity calls OnEnable right
                // after Awake for an enabled behaviour.
                Engine.Call(behaviour, "Awake");
            }
            return component;
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
    }

    public class RectTransform : Transform {
        public Vector2 anchoredPosition;
    }

    public class CanvasGroup : Component {
        public float alpha = 1f;
    }

    public class SpriteRenderer : Component {
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class MonoBehaviour : Component {
        internal bool started;
        internal readonly List<IEnumerator> routines = new List<IEnumerator>();

        /// <summary>
        /// This returns nothing, unlike Unity, which returns a Coroutine handle.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) {
            if (routine.MoveNext()) {
                routines.Add(routine);
            }
        }
    }

    public class WaitForSeconds {
        internal float left;
        public WaitForSeconds(float seconds) { left = seconds; }
    }

    public class WaitForSecondsRealtime : WaitForSeconds {
        public WaitForSecondsRealtime(float seconds) : base(seconds) { }
    }

    public static class Time {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public static class Engine {
        internal const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();

        /// <summary>
        /// Plays one frame: Start where not yet called, Update, then the coroutines whose wait is over.
        /// </summary>
        public static void Tick(float seconds) {
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            for (int i = 0; i < behaviours.Count; i++) {
                if (!behaviours[i].started) {
                    behaviours[i].started = true;
                    Call(behaviours[i], "Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours.ToArray()) {
                if (behaviours.Contains(behaviour)) {
                    Call(behaviour, "Update");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours.ToArray()) {
                foreach (IEnumerator routine in behaviour.routines.ToArray()) {
                    if (routine.Current is WaitForSeconds wait && (wait.left -= wait is WaitForSecondsRealtime ? Time.unscaledDeltaTime : Time.deltaTime) > 0f) {
                        continue;
                    }
                    if (!routine.MoveNext()) {
                        behaviour.routines.Remove(routine);
                    }
                }
            }
        }

        internal static void Call(Component component, string method) {
            component.GetType().GetMethod(method, Members)?.Invoke(component, null);
        }
    }

    public struct Vector2 {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0f, 0f);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public override string ToString() => $"({x:F2}, {y:F2})";
    }

    public struct Vector3 {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

        public static Quaternion AngleAxis(float angle, Vector3 axis) {
            float length = MathF.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
            if (length == 0f) {
                return identity;
            }
            float half = angle * MathF.PI / 360f;
            float sin = MathF.Sin(half) / length;
            return new Quaternion(axis.x * sin, axis.y * sin, axis.z * sin, MathF.Cos(half));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2}, {w:F2})";
    }

    public struct Color {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct Keyframe {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    public class AnimationCurve {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        /// <summary>
        /// The keys are joined with straight lines, unlike Unity, which interpolates with each
        /// key's tangents. Keys built from time and value alone have flat tangents there, so
        /// Unity's curve from (0,0) to (1,1) eases in and out where this one is linear.
        /// </summary>
        public float Evaluate(float time) {
            if (keys.Length == 0) {
                return 0f;
            }
            if (time <= keys[0].time) {
                return keys[0].value;
            }
            for (int i = 1; i < keys.Length; i++) {
                if (time <= keys[i].time) {
                    Keyframe a = keys[i - 1], b = keys[i];
                    return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
                }
            }
            return keys[keys.Length - 1].value;
        }
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class SerializeField : Attribute { }
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}

namespace UnityEngine.Events {
    public delegate void UnityAction();

    public class UnityEvent {
        private UnityAction calls;
        public void AddListener(UnityAction call) { calls += call; }
        public void Invoke() { calls?.Invoke(); }
    }
}

namespace UnityEngine.UI {
    public class Image : Component {
        public Color color = new Color(1f, 1f, 1f, 1f);
    }
}
