// Stand-in for the Unity engine, not the engine itself: its object model (objects, GameObjects,
// components), with only the members that the game, stubs/ and example/ call.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object counts as false.
        public static implicit operator bool(Object obj)
        {
            return obj != null && !obj.destroyed;
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Copy(original, parent, null, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Copy(original, null, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return Copy(original, parent, position, rotation);
        }

        // The whole copy is placed before any Awake, and every reference into the original's
        // hierarchy then points at its copy.
        static T Copy<T>(T original, Transform parent, Vector3? position, Quaternion rotation) where T : Object
        {
            var part = original as Component;
            var copies = new Dictionary<Object, Object>();
            PlayerLoop.placing++;
            GameObject copy = CopyTree(part != null ? part.gameObject : original as GameObject, parent, copies);
            foreach (Object made in copies.Values)
            {
                PointAtCopies(made, copies);
            }
            if (position.HasValue)
            {
                copy.transform.SetPositionAndRotation(position.Value, rotation);
            }
            PlayerLoop.placing--;
            PlayerLoop.Wake();
            return (T)copies[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> copies)
        {
            // The copy keeps the source's name in this stub, unlike Unity, which appends "(Clone)"
            // to the root's name.
            var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
            Transform from = source.transform, to = copy.transform;
            to.localPosition = from.localPosition;
            to.localRotation = from.localRotation;
            to.localScale = from.localScale;
            to.Attach(parent);
            copies[source] = copy;
            copies[from] = to;
            foreach (Component part in source.components)
            {
                if (part != from)
                {
                    // In this stub every field, private ones included, is copied shallowly, so the
                    // copy shares arrays and lists with the original. Unity copies only serialized
                    // fields and gives the copy its own arrays and lists.
                    var made = (Component)part.MemberwiseClone();
                    copy.components.Add(made);
                    copies[part] = made;
                }
            }
            foreach (Transform child in from.children)
            {
                CopyTree(child.gameObject, to, copies);
            }
            return copy;
        }

        static void PointAtCopies(Object made, Dictionary<Object, Object> copies)
        {
            for (System.Type type = made.GetType(); type != typeof(Object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Object copy;
                    var target = field.GetValue(made) as Object;
                    if (target != null && copies.TryGetValue(target, out copy))
                    {
                        field.SetValue(made, copy);
                    }
                }
            }
        }

        // Only GameObjects are destroyed here; null or an object destroyed before is let be.
        public static void Destroy(Object obj, float t = 0)
        {
            if (t > 0)
            {
                PlayerLoop.doomed.Add(((GameObject)obj, PlayerLoop.clock + t));
            }
            else if (obj)
            {
                PlayerLoop.Destroy((GameObject)obj);
            }
        }

        /// <summary>
        /// In this stub, a component passed here throws InvalidCastException, unlike Unity, which
        /// accepts a component and keeps its GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }

        // Active objects in the scene only, so prefabs and switched-off objects are skipped.
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in PlayerLoop.objects)
            {
                T found = go.GetComponent<T>();
                if (found != null && go.activeInHierarchy)
                {
                    return found;
                }
            }
            return null;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        // Made before the first scene loads, an object is a prefab: in no scene and never running.
        internal bool active = true, inScene = PlayerLoop.sceneLoaded, kept;
        public string tag = "Untagged";
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (inScene)
            {
                PlayerLoop.objects.Add(this);
            }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return inScene && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (!value && activeInHierarchy)
            {
                PlayerLoop.Disable(this);
            }
            active = value;
            if (value)
            {
                PlayerLoop.Wake();
            }
        }

        public T GetComponent<T>()
        {
            foreach (Component part in components)
            {
                if (part is T)
                {
                    return (T)(object)part;
                }
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var part = new T { gameObject = this };
            components.Add(part);
            if (PlayerLoop.placing == 0 && activeInHierarchy)
            {
                PlayerLoop.Awake(part);
            }
            return part;
        }

        // Messages reach active objects only, enabled or disabled behaviours alike.
        public void SendMessage(string methodName, object value)
        {
            if (activeInHierarchy)
            {
                foreach (Component part in components.ToArray())
                {
                    PlayerLoop.Send(part, methodName, value);
                }
            }
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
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
        public void StartCoroutine(IEnumerator routine)
        {
            PlayerLoop.StartCoroutine(this, routine);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class HideInInspector : System.Attribute
    {
    }

    public class ExecuteInEditMode : System.Attribute
    {
    }

    public class AddComponentMenu : System.Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }
}

namespace UnityEngine.EventSystems
{
}

namespace UnityEngine.Profiling
{
}
