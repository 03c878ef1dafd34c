// Stand-in for the Unity engine (see the README): the built-in components, time, input and 2D
// physics queries that src/ calls. Nothing is drawn or heard; contacts are reported by the host.
using System;
using System.Linq;

namespace UnityEngine {
    public class SpriteRenderer : Component {
        public Color color = Color.white;
    }

    public class Sprite : Object { }

    public class Texture2D : Object { }

    public class ScriptableObject : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    /// <summary>Moves its object by velocity at each physics step.</summary>
    public class Rigidbody2D : Component {
        public Vector2 velocity;
    }

    /// <summary>A box: its object's position, with its localScale as the size.</summary>
    public class Collider2D : Behaviour { }

    public struct ContactPoint2D {
        public Vector2 normal;
    }

    /// <summary>What the host hands to OnCollisionEnter2D: the other object and the contact normal.</summary>
    public class Collision2D {
        public GameObject gameObject { get; }
        public ContactPoint2D[] contacts { get; }

        public Collision2D(GameObject other, Vector2 normal) {
            gameObject = other;
            contacts = new[] { new ContactPoint2D { normal = normal } };
        }
    }

    public struct RaycastHit2D {
        public Collider2D collider;
        public Transform transform => collider?.transform;
    }

    public static class Physics2D {
        /// <summary>The point pick of a zero-length ray: the first enabled collider whose box holds origin.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) {
            foreach (GameObject gameObject in EngineHost.scene.Where(o => o.Live)) {
                Collider2D collider = gameObject.GetComponent<Collider2D>();
                Transform box = gameObject.transform;
                if (collider != null && collider.enabled
                    && Math.Abs(origin.x - box.position.x) <= box.localScale.x / 2 && Math.Abs(origin.y - box.position.y) <= box.localScale.y / 2) {
                    return new RaycastHit2D { collider = collider };
                }
            }
            return new RaycastHit2D();
        }
    }

    /// <summary>An orthographic camera whose position is at the screen's centre.</summary>
    public class Camera : Behaviour {
        public float orthographicSize = 5;
        public int pixelWidth = 1920;
        public int pixelHeight = 1080;

        float UnitsPerPixel => 2 * orthographicSize / pixelHeight;

        public Vector3 ScreenToWorldPoint(Vector3 screen) => transform.position
            + new Vector3((screen.x - pixelWidth / 2f) * UnitsPerPixel, (screen.y - pixelHeight / 2f) * UnitsPerPixel, screen.z);

        public Vector3 WorldToScreenPoint(Vector3 world) => new Vector3(
            pixelWidth / 2f + (world.x - transform.position.x) / UnitsPerPixel, pixelHeight / 2f + (world.y - transform.position.y) / UnitsPerPixel, world.z - transform.position.z);
    }

    public static class Time {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
    }

    public static class Input {
        internal static bool pressed;
        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButtonDown(int button) => button == 0 && pressed;
    }

    public class RangeAttribute : Attribute {
        public RangeAttribute(float min, float max) { }
    }

    public class HeaderAttribute : Attribute {
        public HeaderAttribute(string header) { }
    }
}
