// Stand-in for the Unity engine (renderers, camera, audio, 2D colliders, particles, animator), written for this
// project: only what the game's scripts call. Nothing is rendered, simulated or heard: these keep their values, the
// colliders answer point tests, and a played sound is logged.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture2D : Object
    {
        /// <summary>
        /// Width and height are ignored here and nothing is allocated, unlike Unity, where the
        /// texture keeps its size and pixel storage.
        /// </summary>
        public Texture2D(int width, int height) { }
    }

    public class Sprite : Object
    {
        public Rect rect { get; private set; }
        /// <summary>In pixels, like Unity's.</summary>
        public Vector2 pivot { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // The texture argument is dropped in this stub, unlike Unity, whose Sprite keeps a
            // reference to its texture.
            return new Sprite { rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height) };
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Material() { }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material mat;
        public Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TrailRenderer : Renderer
    {
        public Gradient colorGradient = new Gradient();
        public float time = 1;
        /// <summary>
        /// Does nothing in this stub, since no trail points are kept, unlike Unity, where Clear
        /// removes every point the trail has recorded so far.
        /// </summary>
        public void Clear() { }
    }

    /// <summary>Orthographic: screen pixels map linearly onto the camera's view.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float aspect => (float)Screen.width / Screen.height;

        /// <summary>The first active camera whose object is tagged "MainCamera".</summary>
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect, c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(((p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f) * Screen.width, ((p.y - c.y) / (2 * orthographicSize) + 0.5f) * Screen.height, p.z - c.z);
        }
    }

    public class AudioClip : Object
    {
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) => new AudioClip { name = name };
    }

    /// <summary>A speaker is a device: a played clip is logged.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) => Console.WriteLine("sound: " + clip.name);
    }

    public abstract class Collider2D : Behaviour
    {
        /// <summary>Whether the world point lies inside the collider's shape as seen on the XY plane.</summary>
        public abstract bool OverlapPoint(Vector2 point);

        protected bool InPolygon(Vector2 p, IList<Vector2> local)
        {
            var w = local.Select(v => (Vector2)transform.TransformPoint(v)).ToArray();
            bool inside = false;
            for (int i = 0, j = w.Length - 1; i < w.Length; j = i++)
                if ((w[i].y > p.y) != (w[j].y > p.y) && p.x < (w[j].x - w[i].x) * (p.y - w[i].y) / (w[j].y - w[i].y) + w[i].x)
                    inside = !inside;
            return inside;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        public override bool OverlapPoint(Vector2 point)
        {
            var s = transform.lossyScale;
            return Vector2.Distance(transform.position, point) <= radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
        }
    }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = new Vector2[0];
        public override bool OverlapPoint(Vector2 point) => InPolygon(point, points);
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        /// <summary>A point test at the origin: enabled colliders of active objects on the mask's layers.</summary>
        public static int RaycastNonAlloc(Vector2 origin, Vector2 direction, RaycastHit2D[] results, float distance = float.PositiveInfinity, int layerMask = -5)
        {
            // Direction and distance are ignored in this stub, so only colliders containing the
            // origin are hit. Unity instead casts along the direction up to the given distance.
            int count = 0;
            foreach (var c in Object.FindObjectsOfType<Collider2D>())
            {
                if (count == results.Length) break;
                if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && c.OverlapPoint(origin))
                    results[count++] = new RaycastHit2D { collider = c };
            }
            return count;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public bool isKinematic;
        public void Sleep() { velocity = Vector2.zero; angularVelocity = 0; }
    }

    public class ParticleSystem : Component
    {
        float lifetime = 1, rate = 10;

        public struct MinMaxCurve
        {
            public float constant;
            public MinMaxCurve(float constant) { this.constant = constant; }
            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }

        public struct MainModule
        {
            internal ParticleSystem system;
            public MinMaxCurve startLifetime { get { return system.lifetime; } set { system.lifetime = value.constant; } }
        }

        public struct EmissionModule
        {
            internal ParticleSystem system;
            public MinMaxCurve rateOverTime { get { return system.rate; } set { system.rate = value.constant; } }
        }

        public MainModule main => new MainModule { system = this };
        public EmissionModule emission => new EmissionModule { system = this };
    }

    public class Animator : Behaviour { }

    public struct AnimatorStateInfo { }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }
}
