// Stand-in for the Unity engine (see the README): the world of scene objects and the frame loop.
// The host calls here are not the engine's; the example and the tests use them to do its part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public static class EngineHost {
        /// <summary>Every frame lasts this long in unscaled time.</summary>
        public const float FrameSeconds = 0.02f;
        internal const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<GameObject> destroying = new List<GameObject>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string sceneToLoad;
        static readonly List<Routine> routines = new List<Routine>();
        static double clock;

        class Routine {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public double resumeAt;
        }

        /// <summary>Registers what a scene holds: build creates its objects when it is loaded.</summary>
        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>Takes the object and its children out of the scene as an asset that Instantiate copies.</summary>
        public static GameObject MakePrefab(GameObject gameObject) {
            scene.Remove(gameObject);
            foreach (Transform child in gameObject.transform.children) {
                MakePrefab(child.gameObject);
            }
            return gameObject;
        }

        /// <summary>Presses the left mouse button at a screen point for the next frame.</summary>
        public static void PressMouse(Vector3 screenPoint) {
            Input.pressed = true;
            Input.mousePosition = screenPoint;
        }

        /// <summary>Empties the world: no objects, scenes, routines or pending work; time runs at scale 1.</summary>
        public static void Clear() {
            foreach (GameObject gameObject in scene.ToList()) {
                Remove(gameObject);
            }
            destroying.Clear();
            routines.Clear();
            scenes.Clear();
            sceneToLoad = null;
            clock = 0;
            Time.timeScale = 1;
            Input.pressed = false;
        }

        /// <summary>Runs frames in the engine's order: Start, FixedUpdate and physics, Update, coroutines, destroys, scene load.</summary>
        public static void RunFrames(int count = 1) {
            for (int frame = 0; frame < count; frame++) {
                Time.deltaTime = FrameSeconds * Time.timeScale;
                clock += Time.deltaTime;
                foreach (MonoBehaviour script in Scripts().Where(s => !s.started)) {
                    script.started = true;
                    Call(script, "Start");
                }
                if (Time.timeScale > 0) {
                    foreach (MonoBehaviour script in Scripts()) {
                        Call(script, "FixedUpdate");
                    }
                    foreach (Rigidbody2D body in scene.Where(o => o.Live).SelectMany(o => o.components.OfType<Rigidbody2D>()).ToList()) {
                        body.transform.position += (Vector3)body.velocity * Time.deltaTime;
                    }
                }
                foreach (MonoBehaviour script in Scripts()) {
                    Call(script, "Update");
                }
                Input.pressed = false;
                foreach (Routine routine in routines.ToList()) {
                    if (routine.owner == null) {
                        routines.Remove(routine);
                    } else if (clock >= routine.resumeAt && routine.owner.gameObject.Live) {
                        Step(routine);
                    }
                }
                foreach (GameObject gameObject in destroying.ToList()) {
                    Remove(gameObject);
                }
                destroying.Clear();
                if (sceneToLoad != null) {
                    foreach (GameObject gameObject in scene.ToList()) {
                        Remove(gameObject);
                    }
                    Action build = scenes[sceneToLoad];
                    sceneToLoad = null;
                    build();
                }
            }
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator steps) {
            var routine = new Routine { owner = owner, steps = steps };
            routines.Add(routine);
            Step(routine);
        }

        static void Step(Routine routine) {
            if (routine.steps.MoveNext()) {
                routine.resumeAt = clock + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : 0);
            } else {
                routines.Remove(routine);
            }
        }

        static List<MonoBehaviour> Scripts() =>
            scene.Where(o => o.Live).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(s => s.enabled).ToList();

        static void Call(MonoBehaviour script, string method) {
            if (script.started) {
                script.GetType().GetMethod(method, AnyInstance, Type.EmptyTypes)?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }

        static void Remove(GameObject gameObject) {
            foreach (Transform child in gameObject.transform.children.ToList()) {
                Remove(child.gameObject);
            }
            gameObject.transform.parent = null;
            gameObject.destroyed = true;
            gameObject.transform.destroyed = true;
            foreach (Component component in gameObject.components) {
                component.destroyed = true;
            }
            scene.Remove(gameObject);
        }
    }
}
