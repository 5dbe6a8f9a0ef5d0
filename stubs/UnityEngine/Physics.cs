// Stand-in for the Unity engine, not the engine itself: the little physics that the game calls.
// Rigidbodies move by their velocity each frame; contacts and triggers are delivered by the host.
using N = System.Numerics;

namespace UnityEngine
{
    public class Collider : Component
    {
    }

    // The box is the object's scale, centred on it and lined up with the world axes.
    public class BoxCollider : Collider
    {
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public GameObject gameObject;
        public ContactPoint[] contacts;
    }

    public enum ForceMode
    {
        Force,
        Impulse,
        VelocityChange,
        Acceleration
    }

    public enum RigidbodyConstraints
    {
        None,
        FreezeAll
    }

    public class Rigidbody : Component
    {
        public float mass = 1;
        public Vector3 velocity;
        public RigidbodyConstraints constraints;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            // Force and Acceleration act over the frame; Force and Impulse move the mass.
            bool overFrame = mode == ForceMode.Force || mode == ForceMode.Acceleration;
            bool byMass = mode == ForceMode.Force || mode == ForceMode.Impulse;
            velocity = velocity + force * ((overFrame ? Time.deltaTime : 1) / (byMass ? mass : 1));
        }

        // No turning is simulated, so where the force acts changes nothing.
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode)
        {
            AddForce(force, mode);
        }
    }

    public static class Physics
    {
        // The nearest active BoxCollider that the ray meets within maxDistance.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float nearest = float.PositiveInfinity;
            foreach (GameObject go in PlayerLoop.objects)
            {
                if (go.GetComponent<BoxCollider>() != null && go.activeInHierarchy)
                {
                    N.Vector3 half = (N.Vector3)go.transform.lossyScale / 2, centre = go.transform.position, from = origin;
                    N.Vector3 a = (centre - half - from) / direction, b = (centre + half - from) / direction;
                    N.Vector3 near = N.Vector3.Min(a, b), far = N.Vector3.Max(a, b);
                    float enter = System.Math.Max(System.Math.Max(near.X, near.Y), near.Z);
                    float exit = System.Math.Min(System.Math.Min(far.X, far.Y), far.Z);
                    if (enter <= exit && exit >= 0 && System.Math.Max(enter, 0) <= System.Math.Min(nearest, maxDistance))
                    {
                        nearest = System.Math.Max(enter, 0);
                        hitInfo.point = origin + direction * nearest;
                    }
                }
            }
            return nearest <= maxDistance;
        }
    }
}
