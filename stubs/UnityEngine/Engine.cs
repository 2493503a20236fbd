// A stand-in for the Unity engine: the host's frame and input, and the game's assets.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        // Set by the host for the one frame of a tap.
        public static bool tap;
        public static Vector3 mousePosition;

        /// <summary>
        /// Only button 0 reports here; Unity reports other buttons too.
        /// </summary>
        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && tap;
        }
    }

    public static class Resources
    {
        // The prefabs are engine assets: each is a blank placeholder, not in the scene.
        public static T Load<T>(string path) where T : Object
        {
            GameObject prefab = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
            GameObject.scene.Remove(prefab);
            return prefab as T;
        }
    }

    // Stand-in only: what Unity's player loop does for a scene.
    public static class Engine
    {
        public static void NewScene()
        {
            GameObject.scene.Clear();
            Coroutine.running.Clear();
            Camera.main = null;
            Input.tap = false;
            Time.timeScale = 1f;
            Random.generator = new System.Random(0);
        }

        public static void Frame()
        {
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject gameObject in GameObject.scene.ToArray())
            {
                if (!gameObject.activeInHierarchy)
                    continue;
                foreach (Component component in gameObject.components)
                {
                    if (component is MonoBehaviour)
                        behaviours.Add((MonoBehaviour)component);
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Call("Start", null);
                }
            }
            // Exactly one FixedUpdate a frame here; Unity runs none or several, by elapsed time.
            Call(behaviours, "FixedUpdate");
            Call(behaviours, "Update");
            foreach (Coroutine coroutine in Coroutine.running.ToArray())
                coroutine.Step();
            Coroutine.running.RemoveAll(coroutine => coroutine.done);
            Input.tap = false;
        }

        private static void Call(List<MonoBehaviour> behaviours, string methodName)
        {
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.gameObject.activeInHierarchy)
                    behaviour.Call(methodName, null);
            }
        }
    }
}
