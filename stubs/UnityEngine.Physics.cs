// Stand-in for Unity's physics engine (PhysX), plainest: a Rigidbody moves by its velocity, the
// wheel colliders under it push it along its forward (motorTorque) and slow it (brakeTorque), and a
// trigger box tells its object once when another collider's position enters it. No collisions.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public float mass = 1;
        public Vector3 velocity;
    }

    public class Collider : Component
    {
        public bool isTrigger;
        internal readonly HashSet<Collider> inside = new HashSet<Collider>();

        internal virtual bool Contains(Vector3 point)
        {
            return false;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>
        /// Tests an axis-aligned box around the object's position; rotation and scale, which
        /// Unity's box follows, are ignored.
        /// </summary>
        internal override bool Contains(Vector3 point)
        {
            Vector3 d = point - transform.position - center;
            return Mathf.Abs(d.x) <= size.x / 2 && Mathf.Abs(d.y) <= size.y / 2 && Mathf.Abs(d.z) <= size.z / 2;
        }
    }

    public class WheelCollider : Collider
    {
        public float motorTorque, brakeTorque, radius = 0.5f;
        public float rpm { get; internal set; }
    }

    public static class Physics
    {
        /// <summary>
        /// Simulate never applies this, while PhysX pulls every Rigidbody that uses gravity.
        /// </summary>
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        /// <summary>Moves every body one step, then reports trigger entries.</summary>
        public static void Simulate(float step)
        {
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
            {
                WheelCollider[] wheels = body.GetComponentsInChildren<WheelCollider>();
                if (wheels.Length > 0)
                {
                    Vector3 forward = body.transform.forward;
                    float speed = Vector3.Dot(body.velocity, forward), push = 0, hold = 0;
                    foreach (WheelCollider wheel in wheels)
                    {
                        push += wheel.motorTorque / wheel.radius;
                        hold += wheel.brakeTorque / wheel.radius;
                    }
                    speed += push / body.mass * step;
                    hold *= step / body.mass;
                    speed = speed > 0 ? Mathf.Max(0, speed - hold) : Mathf.Min(0, speed + hold);
                    body.velocity = forward * speed;
                    foreach (WheelCollider wheel in wheels)
                        wheel.rpm = speed / (2 * System.MathF.PI * wheel.radius) * 60;
                }
                body.transform.position += body.velocity * step;
            }

            Collider[] colliders = Object.FindObjectsOfType<Collider>();
            foreach (Collider trigger in colliders)
            {
                if (!trigger.isTrigger) continue;
                foreach (Collider other in colliders)
                {
                    if (other.gameObject == trigger.gameObject) continue;
                    // Leaving only clears the entry so a later entry fires again; no OnTriggerExit
                    // is sent, unlike Unity.
                    if (!trigger.Contains(other.transform.position)) trigger.inside.Remove(other);
                    else if (trigger.inside.Add(other)) trigger.gameObject.SendMessage("OnTriggerEnter", other);
                }
            }
        }
    }
}
