// Stand-in for the Unity engine's built-in components (UnityEngine): colliders, rigidbodies,
// renderers, sprites, camera, audio (one printed line per sound started), Animator and Animation.
// Nothing is drawn and no sound is played.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Behaviour
    {
        public bool isTrigger;
        internal virtual float Radius => 0f;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override float Radius => radius;
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
        internal override float Radius => radius;
    }

    public class Collision
    {
        public GameObject gameObject;
        public Collider collider;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;

        /// <summary>Adds velocity away from the centre, weaker with distance, none past the radius.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f)
        {
            Vector3 away = transform.position - explosionPosition;
            float distance = away.magnitude;
            if (distance > explosionRadius) return;
            Vector3 direction = distance > 1e-5f ? away / distance : Vector3.up;
            // Adds the push straight to velocity and ignores mass, unlike Unity, which applies it
            // as a force, so heavier bodies move less.
            velocity += (direction + Vector3.up * upwardsModifier).normalized * explosionForce * (1 - distance / explosionRadius);
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer { }

    public class Sprite : Object
    {
        public Bounds bounds;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Material : Object { }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public static Camera main => Host.Active<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        float playingFor;
        public bool isPlaying => playingFor > 0;

        void Started(AudioClip played)
        {
            Debug.Log("Sound: " + (played?.name ?? "no clip") + " on " + name);
            playingFor = played == null ? 0 : System.Math.Max(playingFor, played.length);
        }

        public void Play() { playingFor = 0; Started(clip); }
        public void Stop() => playingFor = 0;
        /// <summary>
        /// volumeScale is ignored here, unlike Unity, where it scales the one-shot's volume.
        /// </summary>
        public void PlayOneShot(AudioClip oneShot, float volumeScale = 1f) => Started(oneShot);
        internal override void Tick(float deltaTime) => playingFor -= deltaTime;
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public IReadOnlyDictionary<string, bool> parameters => bools;
        /// <summary>
        /// Stores any name, unlike Unity, where a parameter missing from the controller gives a
        /// warning and is not set.
        /// </summary>
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
        public static int StringToHash(string name) => name.GetHashCode();
        internal override void ResetCopy() => bools = new Dictionary<string, bool>(bools);
    }

    public class Animation : Behaviour
    {
        string playing;
        /// <summary>
        /// Always returns true, unlike Unity, which returns false when the named clip is not on the
        /// component.
        /// </summary>
        public bool Play(string animation) { playing = animation; Debug.Log("Animation: " + animation + " on " + name); return true; }
        public bool IsPlaying(string animation) => playing == animation;
    }
}
