// A plain stand-in for the Unity engine, not the real thing: bodies, colliders, the line test,
// the animator and the audio source. There is no physics solver: a body moves by its velocity,
// and contacts reach the scripts as messages from the host part.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezePositionX = 1,
        FreezePositionY = 2,
        FreezeRotation = 4,
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public RigidbodyConstraints2D constraints;

        public void AddForce(Vector2 force) => velocity += force * Time.deltaTime;

        /// <summary>A frozen axis keeps its position, and its velocity becomes 0.</summary>
        internal void Move()
        {
            if ((constraints & RigidbodyConstraints2D.FreezePositionX) != 0)
                velocity.x = 0;
            if ((constraints & RigidbodyConstraints2D.FreezePositionY) != 0)
                velocity.y = 0;
            transform.position += (Vector3)velocity * Time.deltaTime;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class CircleCollider2D : Collider2D
    {
    }

    /// <summary>A contact as the host part delivers it: collider and gameObject are the other side.</summary>
    public class Collision2D
    {
        public Collision2D(Collider2D other) => collider = other;
        public Collider2D collider { get; }
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class LayerMask
    {
        static readonly List<string> names = new List<string> { "Default" };

        /// <summary>Each name gets a fixed number the first time it is asked for.</summary>
        public static int NameToLayer(string layerName)
        {
            if (!names.Contains(layerName))
                names.Add(layerName);
            return names.IndexOf(layerName);
        }
    }

    public static class Physics2D
    {
        /// <summary>A hit when the segment crosses the box of an active BoxCollider2D on a layer in the mask.</summary>
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            foreach (var box in Engine.Live<BoxCollider2D>().Where(b => (layerMask & (1 << b.gameObject.layer)) != 0))
            {
                Vector2 center = box.transform.position;
                float t0 = 0, t1 = 1;
                if (Clip(start.x, end.x, center.x - box.size.x / 2, center.x + box.size.x / 2, ref t0, ref t1)
                    && Clip(start.y, end.y, center.y - box.size.y / 2, center.y + box.size.y / 2, ref t0, ref t1))
                    return new RaycastHit2D { collider = box };
            }
            return new RaycastHit2D();
        }

        static bool Clip(float from, float to, float min, float max, ref float t0, ref float t1)
        {
            float d = to - from;
            if (d == 0)
                return from >= min && from <= max;
            float a = (min - from) / d, b = (max - from) / d;
            t0 = Math.Max(t0, Math.Min(a, b));
            t1 = Math.Min(t1, Math.Max(a, b));
            return t0 <= t1;
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        /// <summary>The last state played.</summary>
        public string state { get; private set; }
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0;
        public void Play(string stateName) => state = stateName;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) => this.name = name;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = clip != null;
        public void Stop() => isPlaying = false;
    }
}
