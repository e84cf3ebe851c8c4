// A stand-in for the Unity engine (UnityEngine and UnityEngine.Events), which runs only inside the
// Unity player: just the members that src/ and example/ call, doing their plain work.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        private const BindingFlags FIELDS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public string name;

        // Clones the prefab with its components: a field that points at one of the prefab's own
        // components points at the clone's, and an event field gets a new, empty event.
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            // Unity also calls Awake on the scripts of a fresh clone; this stub calls nothing.
            GameObject clone = new GameObject(original.name + "(Clone)");
            clone.transform.position = original.transform.position;
            clone.transform.localScale = original.transform.localScale;
            clone.transform.parent = parent;
            Dictionary<object, object> own = new Dictionary<object, object> { { original.transform, clone.transform } };
            foreach (Component component in original.components)
            {
                Component copy = (Component)component.MemberwiseClone();
                copy.gameObject = clone;
                clone.components.Add(copy);
                own[component] = copy;
            }
            foreach (Component copy in clone.components)
            {
                foreach (FieldInfo field in copy.GetType().GetFields(FIELDS))
                {
                    object value = field.GetValue(copy);
                    if (value != null && own.TryGetValue(value, out object mine))
                    {
                        field.SetValue(copy, mine);
                    }
                }
                NewEvents(copy);
            }
            return clone;
        }

        protected static void NewEvents(Component component)
        {
            foreach (FieldInfo field in component.GetType().GetFields(FIELDS))
            {
                if (typeof(UnityEventBase).IsAssignableFrom(field.FieldType))
                {
                    field.SetValue(component, Activator.CreateInstance(field.FieldType));
                }
            }
        }
    }

    public class GameObject : Object
    {
        public readonly Transform transform;

        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            this.transform = new Transform { gameObject = this };
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake or OnEnable runs here. Unity calls them as soon as a script is added to an
            // active object, but here Scene.Start sends them later.
            T component = new T { gameObject = this };
            NewEvents(component);
            this.components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component component in this.components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return null;
        }

        // Calls the method of that name, private ones too, on each script of the object.
        public void SendMessage(string methodName)
        {
            foreach (Component component in this.components)
            {
                MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
                // A method that no script has is skipped without a word here, whereas Unity by
                // default logs an error when no component receives the message.
                method?.Invoke(component, null);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get
            {
                return this.gameObject.transform;
            }
        }

        public T GetComponent<T>() where T : class
        {
            return this.gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component, IEnumerable
    {
        private Transform parentTransform;

        private readonly List<Transform> children = new List<Transform>();

        /// <summary>
        /// This is a world position only: moving a parent does not move its children here, unlike
        /// Unity.
        /// </summary>
        public Vector3 position;

        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            set
            {
                this.parentTransform?.children.Remove(this);
                this.parentTransform = value;
                value?.children.Add(this);
            }
        }

        // The children, as foreach over a transform gives them in the engine.
        public IEnumerator GetEnumerator()
        {
            return this.children.GetEnumerator();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        // Runs the routine through at once; what it yields is not waited for.
        public void StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext())
            {
            }
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Animator : Behaviour
    {
        // The clips are scene art, so a trigger changes nothing here.
        public void SetTrigger(string name)
        {
        }
    }

    public class WaitForSeconds
    {
        public WaitForSeconds(float seconds)
        {
        }
    }

    public class WaitForFixedUpdate
    {
    }

    public static class Time
    {
        // One fixed step a frame.
        public static readonly float deltaTime = 0.02f;
    }

    public static class Random
    {
        // The upper bound is exclusive.
        public static int Range(int minInclusive, int maxExclusive)
        {
            return System.Random.Shared.Next(minInclusive, maxExclusive);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public struct Vector3
    {
        public float x;

        public float y;

        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 right
        {
            get
            {
                return new Vector3(1, 0, 0);
            }
        }

        public static Vector3 back
        {
            get
            {
                return new Vector3(0, 0, -1);
            }
        }

        public static Vector3 down
        {
            get
            {
                return new Vector3(0, -1, 0);
            }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
    }

    public class UnityEvent : UnityEventBase
    {
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        private UnityAction<T0> calls;

        public void AddListener(UnityAction<T0> call)
        {
            this.calls += call;
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            this.calls -= call;
        }

        public void Invoke(T0 arg0)
        {
            this.calls?.Invoke(arg0);
        }
    }
}
