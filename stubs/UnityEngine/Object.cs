// A stand-in of the Unity engine, for running the game's scripts here: its objects, its scene and
// the frame that calls the scripts. Only what the scripts and the example call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public string name;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) {
            Engine.destroyed.Add(obj);
        }
    }

    public class GameObject : Object {
        internal static List<GameObject> scene = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public Transform transform;

        /// <summary>Adds the new object to the scene.</summary>
        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new() {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>Every object of this scene is a root, so "/name" finds the same as "name".</summary>
        public static GameObject Find(string name) {
            return scene.Find(g => g.name == name.TrimStart('/'));
        }

        public static GameObject[] FindGameObjectsWithTag(string tag) {
            return scene.FindAll(g => g.tag == tag).ToArray();
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : Component {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component {
        public Vector3 position;
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool started;

        /// <summary>Calls the script's own method of that name, private or not, where it has one.</summary>
        internal void Send(string message) {
            MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if(method != null) {
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }
    }

    public class ScriptableObject : Object {
    }

    public class CreateAssetMenuAttribute : Attribute {
        public string fileName;
        public string menuName;
        public int order;
    }

    public class TextAreaAttribute : Attribute {
        public TextAreaAttribute(int minLines, int maxLines) {
        }
    }

    /// <summary>
    /// The host's part of the engine: clearing the scene and running a frame with the input that
    /// the host feeds.
    /// </summary>
    public static class Engine {
        internal static List<Object> destroyed = new List<Object>();

        public static void Clear() {
            GameObject.scene.Clear();
            destroyed.Clear();
            Input.held.Clear();
            Input.Feed(new string[0], new Dictionary<string, float>());
            Application.quitCalled = false;
        }

        /// <summary>
        /// One frame with these buttons held and these axes: Start for the behaviours that have not
        /// started, then FixedUpdate once for each physics step that the frame's time holds, then
        /// Update, then the destroyed objects leave the scene.
        /// </summary>
        public static void RunFrame(ICollection<string> buttons, IDictionary<string, float> axes) {
            Input.Feed(buttons, axes);
            List<MonoBehaviour> behaviours = GameObject.scene.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            foreach(MonoBehaviour b in behaviours.Where(b => !b.started)) {
                b.started = true;
                b.Send("Start");
            }
            for(int step = 0; step < Math.Round(Time.deltaTime / Time.fixedDeltaTime); step++) {
                behaviours.ForEach(b => b.Send("FixedUpdate"));
            }
            behaviours.ForEach(b => b.Send("Update"));
            // Only whole objects leave the scene: the scripts destroy nothing else.
            foreach(Object obj in destroyed) {
                GameObject.scene.Remove(obj as GameObject);
            }
            destroyed.Clear();
        }
    }
}
