// Stand-in for the Unity engine, not the engine itself: transforms and their math, handed on to
// System.Numerics. Quaternion.Euler takes degrees and turns about z, then x, then y, as Unity does.
using System.Collections.Generic;
using N = System.Numerics;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Vector3 localPosition;
        internal Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        internal readonly List<Transform> children = new List<Transform>();
        Transform up;

        // Setting the parent keeps the world position and rotation, as in Unity.
        public Transform parent
        {
            get { return up; }
            set
            {
                Vector3 keptPosition = position;
                Quaternion keptRotation = rotation;
                Attach(value);
                SetPositionAndRotation(keptPosition, keptRotation);
            }
        }

        internal void Attach(Transform value)
        {
            if (up != null)
            {
                up.children.Remove(this);
            }
            up = value;
            if (value != null)
            {
                value.children.Add(this);
            }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Vector3 position
        {
            get { return up != null ? up.TransformPoint(localPosition) : localPosition; }
            set { localPosition = up != null ? up.InverseTransformPoint(value) : value; }
        }

        public Quaternion rotation
        {
            get { return up != null ? up.rotation * localRotation : localRotation; }
            set { localRotation = up != null ? new Quaternion(N.Quaternion.Inverse(up.rotation.value)) * value : value; }
        }

        public Vector3 forward
        {
            get { return rotation * new Vector3(0, 0, 1); }
        }

        public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
        {
            this.position = position;
            this.rotation = rotation;
        }

        public Vector3 TransformPoint(Vector3 position)
        {
            Vector3 local = localPosition + localRotation * (Vector3)((N.Vector3)localScale * position);
            return up != null ? up.TransformPoint(local) : local;
        }

        Vector3 InverseTransformPoint(Vector3 position)
        {
            N.Vector3 local = up != null ? up.InverseTransformPoint(position) : position;
            return N.Vector3.Transform(local - (N.Vector3)localPosition, N.Quaternion.Inverse(localRotation.value)) / localScale;
        }

        internal Vector3 lossyScale
        {
            get { return up != null ? (N.Vector3)up.lossyScale * localScale : localScale; }
        }

        public void LookAt(Transform target)
        {
            rotation = Quaternion.LookRotation(target.position - position);
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 up
        {
            get { return new Vector3(0, 1, 0); }
        }

        public static Vector3 down
        {
            get { return new Vector3(0, -1, 0); }
        }

        public static Vector3 one
        {
            get { return new Vector3(1, 1, 1); }
        }

        /// <summary>
        /// A zero vector gives NaN here, while Unity returns the zero vector for one too short to
        /// normalize.
        /// </summary>
        public Vector3 normalized
        {
            get { return N.Vector3.Normalize(this); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return (N.Vector3)a + (N.Vector3)b;
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return (N.Vector3)a - (N.Vector3)b;
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return (N.Vector3)a * d;
        }

        public static implicit operator N.Vector3(Vector3 v)
        {
            return new N.Vector3(v.x, v.y, v.z);
        }

        public static implicit operator Vector3(N.Vector3 v)
        {
            return new Vector3(v.X, v.Y, v.Z);
        }
    }

    public struct Quaternion
    {
        internal readonly N.Quaternion value;

        internal Quaternion(N.Quaternion value)
        {
            this.value = value;
        }

        public static Quaternion identity
        {
            get { return new Quaternion(N.Quaternion.Identity); }
        }

        public static Quaternion Euler(float x, float y, float z)
        {
            const float radians = (float)System.Math.PI / 180;
            return new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * radians, x * radians, z * radians));
        }

        public static Quaternion Euler(Vector3 euler)
        {
            return Euler(euler.x, euler.y, euler.z);
        }

        // Turns forward (0, 0, 1) onto the given direction, keeping up above it.
        public static Quaternion LookRotation(Vector3 forward)
        {
            // A zero direction gives NaN components here, where Unity returns the identity
            // rotation.
            N.Vector3 z = N.Vector3.Normalize(forward);
            N.Vector3 x = N.Vector3.Normalize(N.Vector3.Cross(N.Vector3.UnitY, z));
            N.Vector3 y = N.Vector3.Cross(z, x);
            return new Quaternion(N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1)));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(a.value * b.value);
        }

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            return N.Vector3.Transform(point, rotation.value);
        }
    }
}
