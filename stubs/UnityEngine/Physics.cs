// Stand-in for the Unity engine: not Unity, only the members that the game's scripts call.
// This file holds the camera, the rays and a small physics of spheres: bodies move by their
// velocity under gravity, and a pair that begins to overlap gets OnTriggerEnter on both sides.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component { }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public enum ForceMode { Impulse }

    public class Rigidbody : Component
    {
        public bool useGravity = true;
        public Vector3 velocity;
        bool kinematic;

        // A body made kinematic stops, as in the engine.
        public bool isKinematic
        {
            get => kinematic;
            set { kinematic = value; if (value) velocity = Vector3.zero; }
        }

        /// <summary>An impulse in the body's own axes, on a mass of 1.</summary>
        public void AddRelativeForce(float x, float y, float z, ForceMode mode) =>
            velocity += transform.rotation * new Vector3(x, y, z);
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public static class Physics
    {
        static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(SphereCollider, SphereCollider)> touching = new HashSet<(SphereCollider, SphereCollider)>();

        /// <summary>The nearest active collider in front of the ray.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float nearest = float.MaxValue;
            foreach (SphereCollider c in Engine.Active<SphereCollider>())
            {
                Vector3 toCenter = c.transform.position - ray.origin;
                float along = Vector3.Dot(toCenter, ray.direction);
                float miss = Vector3.Dot(toCenter, toCenter) - along * along;
                if (miss > c.radius * c.radius) continue;
                float t = along - MathF.Sqrt(c.radius * c.radius - miss);
                if (t > 0 && t < nearest)
                {
                    nearest = t;
                    hitInfo.transform = c.transform;
                }
            }
            return nearest < float.MaxValue;
        }

        internal static void Step()
        {
            foreach (Rigidbody body in Engine.Active<Rigidbody>().Where(b => !b.isKinematic).ToArray())
            {
                if (body.useGravity) body.velocity += gravity * Time.deltaTime;
                body.transform.position += body.velocity * Time.deltaTime;
            }

            SphereCollider[] colliders = Engine.Active<SphereCollider>().ToArray();
            HashSet<(SphereCollider, SphereCollider)> now = new HashSet<(SphereCollider, SphereCollider)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    SphereCollider a = colliders[i], b = colliders[j];
                    if (a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null) continue;
                    if ((a.transform.position - b.transform.position).magnitude >= a.radius + b.radius) continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b)))
                    {
                        Enter(a, b);
                        Enter(b, a);
                    }
                }
            }
            touching = now;
        }

        static void Enter(Collider self, Collider other)
        {
            foreach (MonoBehaviour m in self.gameObject.components.OfType<MonoBehaviour>().ToArray())
                Engine.Call(m, "OnTriggerEnter", other);
        }
    }

    /// <summary>A simple perspective camera at its object's place, looking along its forward axis.</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public int pixelWidth = 1080, pixelHeight = 1920;

        public static Camera main => Engine.Active<Camera>().FirstOrDefault(c => c.gameObject.CompareTag("MainCamera"));

        // World units at a depth of 1 for one pixel.
        float PixelSize => MathF.Tan(fieldOfView * MathF.PI / 360f) / (pixelHeight / 2f);

        public Ray ScreenPointToRay(Vector2 position) => new Ray(transform.position, transform.rotation *
            new Vector3((position.x - pixelWidth / 2f) * PixelSize, (position.y - pixelHeight / 2f) * PixelSize, 1));

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(local.x / local.z / PixelSize + pixelWidth / 2f, local.y / local.z / PixelSize + pixelHeight / 2f, local.z);
        }
    }
}
