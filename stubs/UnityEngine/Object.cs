// A stand-in for the Unity engine: the scene's objects, as far as the game's scripts use them.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Unity destroys the object at the end of the frame, together with its children; here only
        /// this object leaves the scene, at once.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            GameObject.scene.Remove(obj);
            obj.transform.parent = null;
        }

        /// <summary>
        /// Unlike Unity, the copy gets none of the original's components or children, only a
        /// Transform at its position.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            GameObject copy = new GameObject(original.name + "(Clone)");
            copy.transform.position = original.transform.position;
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        private bool active = true;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
            {
                if (component is T)
                    return (T)component;
            }
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null);
        }

        // As in Unity, an inactive object gets no message.
        public void SendMessage(string methodName, object value)
        {
            if (!activeInHierarchy)
                return;
            // A message that no script answers is dropped silently, where Unity by default logs an
            // error.
            foreach (Component component in components.ToArray())
            {
                if (component is MonoBehaviour)
                    ((MonoBehaviour)component).Call(methodName, value);
            }
        }

        /// <summary>
        /// Unity's Find skips inactive objects; this one returns inactive ones too.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject gameObject in scene)
            {
                if (gameObject.name == name)
                    return gameObject;
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public new string name
        {
            get { return gameObject.name; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    // World positions only: a child does not follow its parent.
    public class Transform : Component, IEnumerable
    {
        private Transform parentTransform;
        private List<Transform> children = new List<Transform>();
        public Vector3 position;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null)
                    parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null)
                    value.children.Add(this);
            }
        }

        public Transform FindChild(string name)
        {
            foreach (Transform child in children)
            {
                if (child.name == name)
                    return child;
            }
            return null;
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(routine);
            coroutine.Step();
            Coroutine.running.Add(coroutine);
            return coroutine;
        }

        // Unity calls a script's messages by name, public or not.
        internal void Call(string methodName, object value)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if (method != null)
                method.Invoke(this, method.GetParameters().Length == 0 ? null : new object[] { value });
        }
    }

    public class Coroutine
    {
        internal static List<Coroutine> running = new List<Coroutine>();
        private IEnumerator routine;
        internal bool done;

        internal Coroutine(IEnumerator routine)
        {
            this.routine = routine;
        }

        // One step, unless it waits for a coroutine that has not finished.
        internal void Step()
        {
            // Any other yielded value waits one frame, whatever it is, and a coroutine keeps
            // running when its object goes inactive, which Unity stops.
            Coroutine waitingFor = routine.Current as Coroutine;
            if (!done && (waitingFor == null || waitingFor.done))
                done = !routine.MoveNext();
        }
    }
}
