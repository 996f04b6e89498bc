// Stand-in for the Unity engine: the components the game's scripts use. No physics, rendering, audio
// or video: each keeps the values it is given and says what was asked of it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent) { }
    }

    public class Camera : Behaviour
    {
        public static Camera main => Host.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(camera => camera != null);

        // A fixed orthographic view of 1920 x 1080 pixels, 54 pixels a unit, centred on the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position) =>
            new Vector3(transform.position.x + (position.x - 960) / 54, transform.position.y + (position.y - 540) / 54, position.z);
    }

    public class Material : Object
    {
        public Color color = new Color(1, 1, 1, 1);
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component
    {
        public Material material { get; } = new Material();
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer { }

    public class Rigidbody2D : Component
    {
        public float gravityScale = 1;
        public Vector2 totalForce;
        public void AddForce(Vector2 force) => totalForce += force;
    }

    public class Collider2D : Behaviour { }
    public class BoxCollider2D : Collider2D { }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    // The host hands one to OnCollisionEnter2D: the other object in the contact.
    public class Collision2D
    {
        public Collision2D(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    // Triggers are kept as bools that stay set.
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float value) ? value : 0;
        public void SetTrigger(string name) => bools[name] = true;
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        public bool Play() => isPlaying = true;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Canvas : Behaviour { }

    public class Texture : Object { }

    public class MovieTexture : Texture
    {
        public float duration { get; set; }
        public AudioClip audioClip { get; set; } = new AudioClip();
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }
}
