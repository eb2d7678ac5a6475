// Stand-in for the Unity engine's physics: colliders are boxes of `size` centred on their
// transform's position, and the ground is the plane y = 0. Written for this project from what
// its scripts call; it is not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public Vector3 size = Vector3.one;

        float Low(int axis) => transform.position[axis] - size[axis] / 2;
        float High(int axis) => transform.position[axis] + size[axis] / 2;

        internal bool Contains(Vector3 p) => Enumerable.Range(0, 3).All(i => p[i] > Low(i) && p[i] < High(i));

        internal bool Overlaps(Collider other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            return Enumerable.Range(0, 3).All(i => Math.Abs(a[i] - b[i]) * 2 < size[i] + other.size[i]);
        }

        internal float DistanceTo(Vector3 p) =>
            Vector3.Distance(p, new Vector3(Math.Clamp(p.x, Low(0), High(0)), Math.Clamp(p.y, Low(1), High(1)), Math.Clamp(p.z, Low(2), High(2))));

        /// <summary>How far along the unit direction the ray enters the box, or -1 if it misses.</summary>
        internal float Entry(Vector3 origin, Vector3 direction)
        {
            float near = 0, far = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                if (direction[i] == 0)
                {
                    if (origin[i] < Low(i) || origin[i] > High(i)) return -1;
                    continue;
                }
                float a = (Low(i) - origin[i]) / direction[i], b = (High(i) - origin[i]) / direction[i];
                near = Math.Max(near, Math.Min(a, b));
                far = Math.Min(far, Math.Max(a, b));
            }
            return near <= far ? near : -1;
        }
    }

    public class MeshCollider : Collider { }

    public class CharacterController : Collider
    {
        public void Move(Vector3 motion)
        {
            Vector3 p = transform.position + motion;
            if (p.y < 0) p.y = 0;
            transform.position = p;
        }

        public void SimpleMove(Vector3 speed) => Move(new Vector3(speed.x, 0, speed.z) * Time.deltaTime);
    }

    public class Collision
    {
        internal Collision(Collider other) { collider = other; }

        public Collider collider { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public struct RaycastHit
    {
        public Transform transform { get; internal set; }
    }

    public static class Physics
    {
        internal static List<Collider> Active() => Object.FindObjectsOfType<Collider>().ToList();

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) =>
            Active().Where(c => (layerMask & 1 << c.gameObject.layer) != 0 && c.DistanceTo(position) <= radius).ToArray();

        /// <summary>The nearest box hit; a ray that starts inside a box does not hit it.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            float nearest = float.MaxValue;
            foreach (Collider c in Active().Where(c => !c.Contains(origin)))
            {
                float t = c.Entry(origin, direction.normalized);
                if (t >= 0 && t <= maxDistance && t < nearest)
                {
                    nearest = t;
                    hitInfo.transform = c.transform;
                }
            }
            return nearest <= maxDistance;
        }
    }

    public static class LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>();

        /// <summary>A new name gets the next free user layer, from 8.</summary>
        public static int NameToLayer(string layerName)
        {
            if (!layers.TryGetValue(layerName, out int layer)) layers[layerName] = layer = 8 + layers.Count;
            return layer;
        }
    }
}
