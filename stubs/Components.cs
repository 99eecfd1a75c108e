// Stand-in for Unity's built-in components: Collider, Collision, Rigidbody, Animator, AudioSource, AudioClip,
// Renderer, MeshRenderer, MeshFilter, Material, Sprite, Light, Camera, Tree, Canvas and CanvasGroup.
// No renderer, physics solver or audio output: they keep their state, and a Rigidbody moves under its forces.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class Collision
    {
        public Vector3 relativeVelocity;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        /// <summary>
        /// useGravity is never read here, so bodies do not fall, unlike Unity, which applies
        /// gravity to non-kinematic bodies that have useGravity set.
        /// </summary>
        public bool useGravity = true;
        internal Vector3 velocity;
        internal Vector3 angularVelocity;
        Vector3 force;
        Vector3 torque;

        public void AddForce(Vector3 f) { force = force + f; }

        public void AddTorque(Vector3 t) { torque = torque + t; }

        // One fixed step with unit mass and inertia: forces change the velocities, which move and turn the body.
        internal void Simulate(float dt)
        {
            if (!isKinematic)
            {
                velocity = velocity + force * dt;
                angularVelocity = angularVelocity + torque * dt;
                transform.position = transform.position + velocity * dt;
                float degrees = angularVelocity.magnitude * dt * 180f / (float)System.Math.PI;
                if (degrees > 0f) transform.rotation = Quaternion.AngleAxis(degrees, angularVelocity.normalized) * transform.rotation;
            }
            force = Vector3.zero;
            torque = Vector3.zero;
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetTrigger(string name) { parameters[name] = true; }

        public void SetInteger(string name, int value) { parameters[name] = value; }

        public void SetFloat(string name, float value) { parameters[name] = value; }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        bool playing;
        double startedAt;

        public void Play()
        {
            playing = true;
            startedAt = Time.realtime;
        }

        public bool isPlaying
        {
            get { return playing && clip != null && (loop || Time.realtime - startedAt < clip.length); }
        }
    }

    public class Material : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Renderer : Component
    {
        public Material material;

        /// <summary>
        /// isVisible here is true whenever the object is live, unlike Unity, where it depends on
        /// whether a camera sees the renderer.
        /// </summary>
        public bool isVisible { get { return gameObject.live; } }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class MeshFilter : Component
    {
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public enum CameraClearFlags
    {
        Skybox = 1,
        SolidColor = 2,
        Nothing = 4
    }

    public class Camera : Behaviour
    {
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;

        public static Camera main
        {
            get { return Engine.LiveComponents().OfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); }
        }
    }

    public class Tree : Component
    {
    }

    public class Canvas : Behaviour
    {
    }

    public class CanvasGroup : Component
    {
        public bool blocksRaycasts = true;
    }
}
