// A stand-in for Unity's UnityEngine: bodies, colliders, the camera and the one ray query src/ calls.
// No physics solver: bodies only move by their velocity, and touches are told by the host.
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        public bool freezeRotation;
        public Vector3 linearVelocity, angularVelocity;

        // Mass 1, no gravity, no drag; Force acts over one fixed step, Impulse at once.
        public void AddForce(Vector3 force, ForceMode mode) =>
            linearVelocity += mode == ForceMode.Force ? force * Engine.step : force;

        internal override void Tick(float deltaTime) => transform.position += linearVelocity * deltaTime;
    }

    public class ConstantForce : Behaviour { }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider { }

    public class Collision
    {
        internal Collision(GameObject other) => gameObject = other;
        public GameObject gameObject { get; }
    }

    public class Camera : Behaviour
    {
        // The first active camera on an object tagged MainCamera.
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera")
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        // Only the view's centre is asked for: a ray from the camera along its forward.
        public Ray ViewportPointToRay(Vector3 position) => new Ray(transform.position, transform.forward);
    }

    public static class Physics
    {
        // The nearest enabled collider the ray enters, each a box of its transform's position and
        // scale; a box holding the ray's origin is skipped.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float nearest = float.PositiveInfinity;
            float[] origin = { ray.origin.x, ray.origin.y, ray.origin.z };
            float[] direction = { ray.direction.x, ray.direction.y, ray.direction.z };
            foreach (var gameObject in Engine.scene.Where(g => g.active))
            {
                var collider = gameObject.GetComponent<Collider>();
                if (collider == null || !collider.enabled)
                    continue;
                var p = gameObject.transform.position;
                var s = gameObject.transform.localScale / 2;
                float[] min = { p.x - s.x, p.y - s.y, p.z - s.z }, max = { p.x + s.x, p.y + s.y, p.z + s.z };
                float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
                for (int i = 0; i < 3; i++)
                {
                    float t1 = (min[i] - origin[i]) / direction[i], t2 = (max[i] - origin[i]) / direction[i];
                    if (direction[i] == 0)
                        (t1, t2) = origin[i] < min[i] || origin[i] > max[i]
                            ? (float.PositiveInfinity, float.NegativeInfinity)
                            : (float.NegativeInfinity, float.PositiveInfinity);
                    enter = System.Math.Max(enter, System.Math.Min(t1, t2));
                    exit = System.Math.Min(exit, System.Math.Max(t1, t2));
                }
                if (enter > 0 && enter <= exit && enter < nearest)
                {
                    nearest = enter;
                    hitInfo = new RaycastHit { point = ray.GetPoint(enter), distance = enter };
                }
            }
            return nearest < float.PositiveInfinity;
        }
    }
}
