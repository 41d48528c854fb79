// A plain stand-in for the Unity engine, not the engine itself: only the members that the game's
// scripts, the example and the tests call. Engine is the player's own loop, which the example drives.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static Object Instantiate(Object original)
        {
            // Only GameObjects can be copied, and components are cloned field by field. A
            // reference to another object in the copied tree therefore still points at the
            // original, whereas Unity redirects such references to the copy.
            GameObject copy = ((GameObject)original).Copy(null);
            copy.name += "(Clone)";
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Component
        {
            return Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            activeSelf = true;
            Add(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            foreach (Type type in components.Where(t => t != typeof(RectTransform)))
                Add(type);
            Engine.objects.Add(this);
        }

        Component Add(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public Transform transform { get { return (Transform)components[0]; } }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public static GameObject Find(string name)
        {
            // The name must match whole here, so a path with slashes finds nothing, unlike Unity,
            // which walks such a path down the hierarchy.
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public void SetActive(bool value)
        {
            // Only the flag changes. Unity also calls OnEnable or OnDisable, and calls Awake at
            // once on first activation; here Awake waits for the engine's next wake pass.
            activeSelf = value;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
                received |= Engine.Call(behaviour, methodName, value);
            if (!received)
                Console.Error.WriteLine("SendMessage " + methodName + " has no receiver!");
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copy.transform.SetParent(parent);
            foreach (Component component in components.Skip(1))
                copy.components.Add(component.CloneFor(copy));
            foreach (Transform child in transform.children)
                child.gameObject.Copy(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return GetComponent<T>() ?? transform.children.Where(c => c.gameObject.activeInHierarchy)
                .Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }

        internal Component CloneFor(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public static void print(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }
        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform parent)
        {
            if (this.parent != null)
                this.parent.children.Remove(this);
            this.parent = parent;
            if (parent != null)
                parent.children.Add(this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;

        /// <summary>
        /// Sums only the anchored positions up the chain of RectTransform parents. Unity's position
        /// is a world position that also depends on anchors, pivots, scale and the canvas.
        /// </summary>
        public Vector3 position
        {
            get
            {
                RectTransform rect = parent as RectTransform;
                Vector3 origin = rect == null ? new Vector3(0, 0, 0) : rect.position;
                return new Vector3(origin.x + anchoredPosition.x, origin.y + anchoredPosition.y, origin.z);
            }
        }
    }

    public class Collider : Component
    {
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class AudioSource : Behaviour
    {
        public void Play()
        {
            Console.WriteLine("Sound played: " + name);
        }
    }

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
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.keysDown.Contains(key);
        }
    }

    public class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// A fixed 0.02 seconds per frame, scaled by timeScale, where Unity measures real frame
        /// time; fifty frames here make one second.
        /// </summary>
        public static float deltaTime { get { return 0.02f * timeScale; } }
    }

    public class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Min(params float[] values) { return values.Min(); }
        public static float Round(float f) { return MathF.Round(f); }
        public static float Clamp(float value, float min, float max) { return Math.Clamp(value, min, max); }

        public static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * Clamp(t, 0, 1);
        }

        public static float MoveTowards(float current, float target, float maxDelta)
        {
            return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
        }
    }

    public class PlayerPrefs
    {
        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            // Preferences live only in this in-memory dictionary, whereas Unity keeps them on disk
            // between runs.
            return Engine.prefs.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Engine.prefs[key] = value;
        }

        public static void DeleteAll()
        {
            Engine.prefs.Clear();
        }
    }

    public class Application
    {
        public static int loadedLevel { get { return Engine.level; } }

        public static void LoadLevel(string name)
        {
            int index = Engine.scenes.FindIndex(s => s.Key == name);
            if (index < 0)
                Console.Error.WriteLine("Level '" + name + "' couldn't be loaded: it is not in the build");
            else
                LoadLevel(index);
        }

        public static void LoadLevel(int index)
        {
            Engine.nextLevel = index;
        }

        public static void Quit()
        {
            Console.WriteLine("Game quit");
            Engine.quit = true;
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("Opened " + url);
        }
    }

    public class Resources
    {
        public static Object Load(string path, Type systemTypeInstance)
        {
            // The type argument is ignored, unlike Unity, which returns only an asset of that
            // type.
            return Engine.resources.GetValueOrDefault(path);
        }
    }

    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly SortedDictionary<string, int> prefs = new SortedDictionary<string, int>();
        internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysNext = new HashSet<KeyCode>();
        internal static int level, nextLevel = -1;
        public static bool quit;

        public static string scene { get { return scenes[level].Key; } }

        public static void AddScene(string name, Action build)
        {
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        public static void AddResource(string name, GameObject root)
        {
            resources[name] = root;
            Forget(root);
        }

        static void Forget(GameObject gameObject)
        {
            objects.Remove(gameObject);
            foreach (Transform child in gameObject.transform.children)
                Forget(child.gameObject);
        }

        public static void PressKey(KeyCode key)
        {
            keysNext.Add(key);
        }

        public static void Start(string scene)
        {
            Time.timeScale = 1;
            quit = false;
            Application.LoadLevel(scene);
            Load();
            Frame();
        }

        /// <summary>
        /// A frame only wakes behaviours and calls Update. Unlike Unity, nothing here runs
        /// FixedUpdate, LateUpdate, physics or collision detection, so trigger events arrive only
        /// through SendMessage.
        /// </summary>
        public static void Frame()
        {
            keysDown = keysNext;
            keysNext = new HashSet<KeyCode>();
            Wake();
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.enabled))
                Call(behaviour, "Update", null);
            Load();
        }

        static void Wake()
        {
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.awoken))
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake", null);
            }
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.enabled && !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start", null);
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        static void Load()
        {
            if (nextLevel < 0)
                return;
            level = nextLevel;
            nextLevel = -1;
            objects.Clear();
            Console.WriteLine("Scene loaded: " + scene);
            scenes[level].Value();
            Wake();
        }

        internal static bool Call(MonoBehaviour behaviour, string message, object value)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
                return false;
            try
            {
                method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
            return true;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1;
    }
}
