// Stand-in for the Unity engine (not Unity itself): plain physics. A Rigidbody moves by its
// velocity; the WheelColliders under it push it forward, hold it back and turn it sideways; box
// colliders that start to overlap send OnCollisionEnter. No gravity, mass, yaw or collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float drag;
        public Vector3 centerOfMass;
    }

    public class Collider : Component { }

    /// <summary>An axis-aligned box of the given size around its object's position.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal bool Overlaps(BoxCollider other)
        {
            Vector3 gap = transform.position - other.transform.position;
            return Math.Abs(gap.x) < (size.x + other.size.x) / 2 && Math.Abs(gap.y) < (size.y + other.size.y) / 2
                && Math.Abs(gap.z) < (size.z + other.size.z) / 2;
        }
    }

    public class WheelCollider : Collider
    {
        public float motorTorque, brakeTorque, steerAngle;
        public float radius = 0.5f;

        /// <summary>Turns per minute of a wheel rolling at its car's forward speed.</summary>
        public float rpm => (Physics.BodyOf(this)?.velocity.z ?? 0) / (2 * (float)Math.PI * radius) * 60;
    }

    public struct ContactPoint
    {
        public Collider otherCollider;
    }

    public class Collision
    {
        public ContactPoint[] contacts;
    }

    internal static class Physics
    {
        private static readonly HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        internal static void Reset() => touching.Clear();

        internal static Rigidbody BodyOf(Component part)
        {
            for (Transform t = part.transform; t != null; t = t.parent)
                if (t.gameObject.rigidbody != null) return t.gameObject.rigidbody;
            return null;
        }

        internal static void Step(float dt)
        {
            List<Component> live = Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToList();
            foreach (Rigidbody body in live.OfType<Rigidbody>())
            {
                List<WheelCollider> wheels = live.OfType<WheelCollider>().Where(w => BodyOf(w) == body).ToList();
                Vector3 v = body.velocity;
                if (wheels.Count > 0)
                {
                    // Unit mass: the torques are the forward acceleration; the car never backs up.
                    v.z = Math.Max(0, v.z + wheels.Sum(w => w.motorTorque - w.brakeTorque) * dt);
                    // No yaw: the car slides sideways at a tenth of its speed per degree of steer.
                    v.x = v.z * wheels.Average(w => w.steerAngle) / 10;
                }
                v = v * Math.Max(0, 1 - body.drag * dt);
                body.velocity = v;
                body.transform.position += v * dt;
            }
            List<BoxCollider> boxes = live.OfType<BoxCollider>().ToList();
            foreach (BoxCollider mover in boxes)
            {
                Rigidbody body = BodyOf(mover);
                if (body == null) continue;
                foreach (BoxCollider other in boxes.Where(b => BodyOf(b) != body))
                {
                    if (!mover.Overlaps(other)) touching.Remove((mover, other));
                    else if (touching.Add((mover, other)))
                        foreach (MonoBehaviour script in body.gameObject.components.OfType<MonoBehaviour>().ToList())
                            Host.Call(script, "OnCollisionEnter", new Collision { contacts = new[] { new ContactPoint { otherCollider = other } } });
                }
            }
        }
    }
}
