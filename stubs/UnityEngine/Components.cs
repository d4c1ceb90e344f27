// A plain stand-in for the Unity engine: the components the scripts use. No drawing, no sound
// output, no physics beyond a body's velocity.
using System;

namespace UnityEngine
{
    // An orthographic camera over a screen of pixelWidth by pixelHeight pixels.
    public class Camera : Component
    {
        public float orthographicSize = 5;
        public int pixelWidth = 1600, pixelHeight = 900;

        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

        float Unit => 2 * orthographicSize / pixelHeight;

        public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3(
            transform.position.x + (p.x - pixelWidth / 2f) * Unit, transform.position.y + (p.y - pixelHeight / 2f) * Unit, p.z);

        public Vector3 WorldToScreenPoint(Vector3 p) => new Vector3(
            (p.x - transform.position.x) / Unit + pixelWidth / 2f, (p.y - transform.position.y) / Unit + pixelHeight / 2f, p.z);
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;

        public void Play()
        {
        }
    }

    public class SpriteRenderer : Component
    {
        public bool enabled = true;
        public Sprite sprite;
    }

    public class Animator : Component
    {
        public string state;

        public void Play(string stateName) => state = stateName;
    }

    public enum ForceMode2D
    {
        Impulse
    }

    // Mass 1 and no gravity: the velocity moves the body each step, and an impulse adds to it.
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force;
    }

    public class Collider2D : Component
    {
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}
