/*
 * Stand-in for the Unity components the game's scripts touch: Camera, the inert renderers, audio,
 * animator, line and particle parts, and 2D physics (box colliders, bodies with gravity and
 * impulses, enter messages, raycast). No rendering, audio output or physics solver.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class SpriteRenderer : Behaviour
    {
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float volume = 1, pitch = 1;
        /// <summary>
        /// Play and Stop do nothing in this stub and no sound is made, whereas Unity starts and
        /// stops the source's clip.
        /// </summary>
        public void Play() { }
        public void Stop() { }
        /// <summary>
        /// PlayClipAtPoint is empty here, while Unity plays the clip from a temporary audio source
        /// at that position.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1) { }
    }

    public class Animator : Behaviour { }

    public class LineRenderer : Component
    {
        readonly Vector3[] positions = new Vector3[2];
        public float startWidth, endWidth;
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    // Plays when its object is enabled and on Play; alive for duration (scaled seconds) after.
    public class ParticleSystem : Component
    {
        public float duration = 1;
        public bool enableEmission { get; set; } = true;
        double playedAt = double.NegativeInfinity;
        internal override void Enabled() => Play();
        public void Play() => playedAt = Host.now;
        public void Play(bool withChildren)
        {
            foreach (ParticleSystem ps in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this }) ps.Play();
        }
        /// <summary>
        /// IsAlive here only compares the time since the last Play against duration and ignores
        /// enableEmission; Unity's also stays true while particles remain or while the system
        /// loops.
        /// </summary>
        public bool IsAlive(bool withChildren = true)
        {
            foreach (ParticleSystem ps in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this })
                if (Host.now < ps.playedAt + ps.duration - 1e-6) return true;
            return false;
        }
    }

    public enum ForceMode2D { Force, Impulse }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal (Vector2 min, Vector2 max) Box()
        {
            Vector3 s = transform.lossyScale;
            Vector2 c = (Vector2)transform.position + offset;
            var half = new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2);
            return (c - half, c + half);
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        public float gravityScale = 1;
        /// <summary>
        /// Mass is taken as 1 here, whereas Unity divides the force by the body's mass in both
        /// modes.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
            velocity += mode == ForceMode2D.Impulse ? force : force * Time.deltaTime;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        static List<BoxCollider2D> Boxes()
        {
            var list = new List<BoxCollider2D>();
            foreach (GameObject go in Host.objects)
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is BoxCollider2D b && b.enabled) list.Add(b);
            return list;
        }

        // Bodies move, then each pair of boxes that begins to overlap gets its enter messages.
        internal static void Step(float dt)
        {
            foreach (GameObject go in Host.objects.ToArray())
            {
                Rigidbody2D rb = go.GetComponent<Rigidbody2D>();
                // Kinematic bodies do not move at all in this stub, whereas Unity still moves them
                // by their velocity.
                if (rb == null || rb.isKinematic || !go.activeInHierarchy) continue;
                rb.velocity += new Vector2(0, -9.81f) * rb.gravityScale * dt;
                go.transform.position += (Vector3)(rb.velocity * dt);
            }
            // Overlaps only raise enter messages here: solid bodies pass through each other, no
            // Stay or Exit message follows, and pairs with no Rigidbody2D still get messages,
            // unlike Unity, which separates solid bodies and sends Stay and Exit messages.
            List<BoxCollider2D> boxes = Boxes();
            var boxesOf = new List<(Vector2 min, Vector2 max)>();
            foreach (BoxCollider2D b in boxes) boxesOf.Add(b.Box());
            var now = new HashSet<(Collider2D, Collider2D)>();
            var began = new List<(Collider2D a, Collider2D b)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    var (a, b) = (boxesOf[i], boxesOf[j]);
                    if (boxes[i].gameObject == boxes[j].gameObject || a.max.x <= b.min.x || b.max.x <= a.min.x || a.max.y <= b.min.y || b.max.y <= a.min.y) continue;
                    var pair = (boxes[i], boxes[j]);
                    now.Add(pair);
                    if (!Host.contacts.Contains(pair)) began.Add(pair);
                }
            Host.contacts = now;
            foreach (var (a, b) in began)
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Host.SendToObject(a.gameObject, "OnTriggerEnter2D", b);
                    Host.SendToObject(b.gameObject, "OnTriggerEnter2D", a);
                }
                else
                {
                    Host.SendToObject(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                    Host.SendToObject(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                }
            }
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            var hit = new RaycastHit2D();
            double nearest = double.PositiveInfinity;
            foreach (BoxCollider2D b in Boxes())
            {
                var (min, max) = b.Box();
                double enter = 0, exit = double.PositiveInfinity;
                if (!Slab(origin.x, direction.x, min.x, max.x, ref enter, ref exit) || !Slab(origin.y, direction.y, min.y, max.y, ref enter, ref exit)) continue;
                if (enter < nearest)
                {
                    nearest = enter;
                    hit.collider = b;
                }
            }
            return hit;
        }

        static bool Slab(float o, float d, float min, float max, ref double enter, ref double exit)
        {
            if (Math.Abs(d) < 1e-9) return o >= min && o <= max;
            double t1 = (min - o) / d, t2 = (max - o) / d;
            enter = Math.Max(enter, Math.Min(t1, t2));
            exit = Math.Min(exit, Math.Max(t1, t2));
            return enter <= exit;
        }
    }
}
