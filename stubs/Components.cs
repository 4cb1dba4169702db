/*
 * Stand-in for the Unity engine, the host that loads the game's scripts; it is not part of the
 * game. The camera, blank sprites, box colliders with a point raycast, a sound source that logs
 * what it plays, UI text and the math types, with only what the game and its host use.
 */
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>An orthographic camera looking down the z axis.</summary>
    public class Camera : Component
    {
        public static Camera main;
        public float orthographicSize = 5f;
        public int pixelWidth;
        public int pixelHeight;

        float halfWidth => orthographicSize * pixelWidth / pixelHeight;

        public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position +
            new Vector3((p.x * 2f / pixelWidth - 1f) * halfWidth, (p.y * 2f / pixelHeight - 1f) * orthographicSize, p.z);

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var d = p - transform.position;
            return new Vector3((d.x / halfWidth + 1f) * pixelWidth / 2f, (d.y / orthographicSize + 1f) * pixelHeight / 2f, d.z);
        }
    }

    /// <summary>A blank sprite of a size in world units.</summary>
    public class SpriteRenderer : Component
    {
        public Vector2 size;
        public int sortingOrder;
        public Bounds bounds => transform.Box(size);
    }

    public class BoxCollider2D : Component
    {
        public Vector2 size;
    }

    public class RaycastHit2D
    {
        public BoxCollider2D collider;
    }

    public static class Physics2D
    {
        /// <summary>A zero-length ray: hits the last active collider whose world box holds the point.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            var hit = new RaycastHit2D();
            foreach (var o in GameObject.Active(Transform.roots))
            {
                var c = o.GetComponent<BoxCollider2D>();
                if (c == null)
                {
                    continue;
                }
                var box = o.transform.Box(c.size);
                if (origin.x >= box.min.x && origin.x <= box.max.x && origin.y >= box.min.y && origin.y <= box.max.y)
                {
                    hit.collider = c;
                }
            }
            return hit;
        }
    }

    public class AudioClip : Object { }

    /// <summary>Plays nothing aloud; keeps the clips it was given, in order.</summary>
    public class AudioSource : Component
    {
        public List<AudioClip> played = new List<AudioClip>();
        public void PlayOneShot(AudioClip clip) => played.Add(clip);
    }

    public struct Bounds
    {
        public Vector3 min;
        public Vector3 max;
    }

    public static class Mathf
    {
        public static float Abs(float f) => System.Math.Abs(f);
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static void InitState(int seed) => random = new System.Random(seed);
        public static int Range(int min, int max) => random.Next(min, max);
        public static int RandomRange(int min, int max) => Range(min, max);
    }

    public struct Vector2
    {
        public float x;
        public float y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0f, 0f);
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;
        public Vector3(float x, float y, float z = 0f) { this.x = x; this.y = y; this.z = z; }
        public float magnitude => (float)System.Math.Sqrt(x * x + y * y + z * z);
        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
