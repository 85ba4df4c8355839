// A plain stand-in for the Unity engine's vectors, rotations, maths and physics, with only the members
// that src/ and the host call. Rotations take Unity's order: z, then x, then y; colliders are
// axis-aligned boxes that ignore rotation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => Mathf.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : new Vector3();
        public float this[int index] => index == 0 ? x : index == 1 ? y : z;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) => (this.x, this.y, this.z, this.w) = (x, y, z, w);

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public Vector3 eulerAngles => new Vector3(
            Degrees(MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1))),
            Degrees(MathF.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y))),
            Degrees(MathF.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z))));

        public static Quaternion Euler(float x, float y, float z) => Turn(y, 0, 1, 0) * Turn(x, 1, 0, 0) * Turn(z, 0, 0, 1);

        static Quaternion Turn(float angle, float x, float y, float z)
        {
            float half = angle * Mathf.Deg2Rad / 2, sin = MathF.Sin(half);
            return new Quaternion(x * sin, y * sin, z * sin, MathF.Cos(half));
        }

        static float Degrees(float radians) => (radians * Mathf.Rad2Deg + 360) % 360;

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            var turned = rotation * new Quaternion(point.x, point.y, point.z, 0) * new Quaternion(-rotation.x, -rotation.y, -rotation.z, rotation.w);
            return new Vector3(turned.x, turned.y, turned.z);
        }
    }

    public static class Mathf
    {
        public const float Rad2Deg = 180 / MathF.PI;
        public const float Deg2Rad = MathF.PI / 180;

        public static float Sqrt(float f) => MathF.Sqrt(f);

        public static float Atan2(float y, float x) => MathF.Atan2(y, x);

        // A critically damped spring towards target the shorter way round, solved exactly over the frame's
        // step.
        public static float SmoothDampAngle(float current, float target, ref float currentVelocity, float smoothTime)
        {
            float omega = 2 / smoothTime, offset = ((current - target) % 360 + 540) % 360 - 180;
            float change = (currentVelocity + omega * offset) * Time.deltaTime, decay = MathF.Exp(-omega * Time.deltaTime);
            currentVelocity = (currentVelocity - omega * change) * decay;
            return target + (offset + change) * decay;
        }
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => generator.Next(minInclusive, maxExclusive);
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    // A box of the given size centred on its transform's position.
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;

        internal bool Overlaps(Vector3 centre, Vector3 extent)
        {
            return Enumerable.Range(0, 3).All(i => Math.Abs(centre[i] - transform.position[i]) * 2 < extent[i] + size[i]);
        }

        // The distance along the ray at which it enters this box, or infinity where it misses; an axis
        // the ray runs along divides by zero into infinities that leave it free or rule it out.
        internal float Entry(Vector3 origin, Vector3 direction)
        {
            float near = 0, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float centre = transform.position[i] - origin[i], half = size[i] / 2;
                float first = (centre - half) / direction[i], second = (centre + half) / direction[i];
                near = Math.Max(near, Math.Min(first, second));
                far = Math.Min(far, Math.Max(first, second));
            }
            return near <= far ? near : float.PositiveInfinity;
        }
    }

    public class ControllerColliderHit
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
    }

    public class CharacterController : Collider
    {
        // Goes as far as it can before a solid box, without sliding, and sends OnControllerColliderHit for
        // each box in the way; then sends OnTriggerEnter to each trigger it has come inside.
        public void Move(Vector3 motion)
        {
            var from = transform.position;
            var outside = Physics.Colliders().Where(c => c.isTrigger && !c.Overlaps(from, size)).ToList();
            var solids = Blocking(from + motion);
            if (solids.Count > 0)
            {
                float free = 0, blocked = 1;
                for (int i = 0; i < 20; i++)
                {
                    float half = (free + blocked) / 2;
                    if (Blocking(from + motion * half).Count > 0)
                    {
                        blocked = half;
                    }
                    else
                    {
                        free = half;
                    }
                }
                motion = motion * free;
            }
            transform.position = from + motion;
            solids.ForEach(c => gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit { collider = c }));
            var position = transform.position;
            outside.Where(c => c.Overlaps(position, size)).ToList().ForEach(c => c.gameObject.SendMessage("OnTriggerEnter", this));
        }

        List<Collider> Blocking(Vector3 position)
        {
            return Physics.Colliders().Where(c => c != this && !c.isTrigger && c.Overlaps(position, size)).ToList();
        }
    }

    public static class Physics
    {
        internal static IEnumerable<Collider> Colliders()
        {
            return GameObject.all.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<Collider>());
        }

        // Hits the boxes on the mask's layers, except one the ray starts inside.
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, LayerMask layerMask)
        {
            return Colliders().Any(c => (layerMask.value & 1 << c.gameObject.layer) != 0
                && !c.Overlaps(origin, new Vector3()) && c.Entry(origin, direction) <= maxDistance);
        }

        // Boxes read their transform's position directly, so there is nothing to sync.
        public static void SyncTransforms()
        {
        }
    }
}
