// Stand-in for the Unity engine (see the README): scene objects, their components and scripts, with
// only the members that src/, the example and the tests call. No rendering, sound or physics solver.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        internal bool destroyed;
        public string name;

        // As in the engine, a destroyed object compares equal to null.
        static bool IsNull(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Copies the object with its children and components into the scene at position (rotation
        /// is not kept). Public fields are copied, those that point into the original pointing at the
        /// copy's counterpart; private fields start fresh.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
            var copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = original.CopyTree(null, position - original.transform.position, copies);
            foreach (var pair in copies) {
                if (pair.Key is Component component) {
                    foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
                        object value = field.GetValue(component);
                        field.SetValue(pair.Value, value != null && copies.TryGetValue(value, out object counterpart) ? counterpart : value);
                    }
                }
            }
            return copy;
        }

        /// <summary>Removes the object with its children at the end of the frame.</summary>
        public static void Destroy(Object obj) {
            if (obj != null) {
                EngineHost.destroying.Add((GameObject)obj);
            }
        }
    }

    public class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        bool activeSelf = true;
        public string tag = "Untagged";
        public Transform transform { get; } = new Transform();

        public GameObject(string name = "GameObject") {
            this.name = name;
            transform.gameObject = this;
            EngineHost.scene.Add(this);
        }

        public bool active => activeSelf;
        internal bool Live => activeSelf && (transform.parent is null || transform.parent.gameObject.Live);

        public void SetActive(bool value) => activeSelf = value;
        public bool CompareTag(string tag) => this.tag == tag;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new() {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name) => EngineHost.scene.FirstOrDefault(o => o.Live && o.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => EngineHost.scene.FirstOrDefault(o => o.Live && o.tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => EngineHost.scene.Where(o => o.Live && o.tag == tag).ToArray();

        /// <summary>Calls the method of that name, private or not, on each script of this object.</summary>
        public void SendMessage(string methodName, object value) {
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList()) {
                script.GetType().GetMethod(methodName, EngineHost.AnyInstance)?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, new[] { value }, null);
            }
        }

        internal GameObject CopyTree(Transform parent, Vector3 shift, Dictionary<object, object> copies) {
            var copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copies[this] = copy;
            copy.transform.parent = parent;
            copy.transform.position = transform.position + shift;
            copy.transform.localScale = transform.localScale;
            copy.transform.eulerAngles = transform.eulerAngles;
            foreach (Component component in components) {
                var counterpart = (Component)Activator.CreateInstance(component.GetType());
                counterpart.gameObject = copy;
                copy.components.Add(counterpart);
                copies[component] = counterpart;
            }
            foreach (Transform child in transform.children) {
                child.gameObject.CopyTree(copy.transform, shift, copies);
            }
            return copy;
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    /// <summary>Positions are world positions; a parent's move, scale or turn does not carry to its children.</summary>
    public class Transform : Component {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;

        public Transform parent {
            get => parentTransform;
            set {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public void Rotate(Vector3 eulers) => eulerAngles += eulers;
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => EngineHost.StartRoutine(this, routine);
    }

    public class WaitForSeconds {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}
