// Stand-in for Unity's scene objects and components: Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform and the few engine components the game uses (Camera, Collider,
// AudioSource, Animation, TextMesh). Lifecycle calls come from Host; camera, audio and animation
// only record what they are asked to do.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        // Copies the object with its components into the scene at the given place.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Anything but a GameObject throws InvalidCastException here; Unity also clones a
            // component passed in, with its object, and returns the copy.
            GameObject source = (GameObject)original;
            GameObject copy = new GameObject(source.name + "(Clone)") { layer = source.layer };
            copy.SetActive(source.activeSelf);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
                copy.Attach(c.CloneFor());
            Host.WakeIfRunning(copy.components);
            return copy;
        }

        // Takes effect at the end of the frame, as in Unity.
        public static void Destroy(Object obj)
        {
            // A component or any other object is left alone, while Unity's Destroy removes a
            // component from its object.
            if (obj is GameObject go)
                go.destroyed = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            Host.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public int layer { get; set; }
        public bool activeSelf => active;

        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Attach(c);
            Host.WakeIfRunning(new[] { c });
            return c;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() where T : class => components.OfType<T>().ToArray();

        // The stand-in keeps no hierarchy, so the object itself is all there is to search.
        public T GetComponentInChildren<T>() where T : class => GetComponent<T>();

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();

        internal virtual Component CloneFor()
        {
            // The copy keeps every field and shares lists, arrays and referenced objects with the
            // original, unlike Unity, which copies serialized fields by value.
            Component c = (Component)MemberwiseClone();
            if (c is Behaviour b)
                b.awake = b.started = false;
            return c;
        }
    }

    public class Transform : Component
    {
        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;

        // Both in the object's own space, Unity's default.
        public void Rotate(Vector3 axis, float angle) => rotation = rotation * Quaternion.AngleAxis(angle, axis);
        public void Translate(Vector3 translation) => position += rotation * translation;
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awake, started;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                bool was = isEnabled;
                isEnabled = value;
                // Setting false calls nothing here, whereas Unity sends OnDisable.
                if (value && !was && awake && gameObject.activeSelf)
                    Call("OnEnable");
            }
        }

        // Runs a lifecycle method if the script has one; an exception is logged and the frame goes on.
        internal void Call(string method)
        {
            MethodInfo m = null;
            for (Type t = GetType(); m == null && t != typeof(Behaviour); t = t.BaseType)
                m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            try
            {
                m?.Invoke(this, null);
            }
            catch (TargetInvocationException ex)
            {
                Debug.Log(ex.InnerException);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
    }

    // A perspective camera with a 60 degree vertical field of view at its object's transform.
    public class Camera : Behaviour
    {
        public Ray ScreenPointToRay(Vector3 position)
        {
            // The field of view is fixed at 60 degrees and the ray starts at the camera's
            // position; Unity uses the camera's own field of view and starts on the near clip
            // plane.
            float tan = (float)Math.Tan(Math.PI / 6);
            float dx = (2 * position.x / Screen.width - 1) * tan * Screen.width / Screen.height;
            float dy = (2 * position.y / Screen.height - 1) * tan;
            return new Ray(transform.position, transform.rotation * new Vector3(dx, dy, 1));
        }
    }

    // Stands for a floor: the horizontal plane at its object's height.
    public class Collider : Component
    {
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height) { }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public AudioClip playing { get; private set; }

        public void Play() => playing = clip;
    }

    public class AnimationState
    {
        public float speed = 1;
    }

    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public string playing { get; private set; }

        public AnimationState this[string clipName]
        {
            get
            {
                // An unknown clip name makes a new state here; Unity gives null.
                if (!states.TryGetValue(clipName, out AnimationState s))
                    states[clipName] = s = new AnimationState();
                return s;
            }
        }

        public bool Play(string clipName)
        {
            // Always true, even for a clip never added; Unity returns false when it cannot play
            // the clip.
            playing = clipName;
            return true;
        }

        internal override Component CloneFor()
        {
            Animation a = (Animation)base.CloneFor();
            a.states = new Dictionary<string, AnimationState>();
            return a;
        }
    }

    public class TextMesh : Component
    {
        public string text { get; set; }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public static class Physics
    {
        // Nearest floor plane along the ray among active colliders whose layer is in the mask.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            float best = float.PositiveInfinity;
            foreach (Collider c in Host.ActiveObjects.Select(o => o.GetComponent<Collider>()).Where(c => c != null))
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0 || ray.direction.y == 0)
                    continue;
                float t = (c.transform.position.y - ray.origin.y) / ray.direction.y;
                if (t >= 0 && t <= maxDistance && t < best)
                {
                    best = t;
                    hitInfo = new RaycastHit { point = ray.origin + ray.direction * t, collider = c };
                }
            }
            return best != float.PositiveInfinity;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1000;
        public static int height { get; internal set; } = 600;
    }

    public static class Input
    {
        internal static bool leftUp;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButtonUp(int button) => button == 0 && leftUp;
    }
}
