// Stand-in for the game engine (not the engine itself): the orthographic camera, screen rays and
// box colliders that src/ and example/ call.
using System;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; private set; } = 800;
        public static int height { get; private set; } = 600;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    /// <summary>
    /// An orthographic camera looking along its own forward axis.
    /// </summary>
    public sealed class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5;

        /// <summary>
        /// The first camera active in the scene.
        /// </summary>
        public static Camera main
        {
            get { return FindObjectOfType<Camera>(); }
        }

        private Vector2 ViewSize
        {
            get { return new Vector2(orthographicSize * 2 * Screen.width / Screen.height, orthographicSize * 2); }
        }

        /// <summary>
        /// The ray starts on the camera's plane under the screen point and runs along forward.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 pos)
        {
            var local = new Vector3((pos.x / Screen.width - 0.5f) * ViewSize.x, (pos.y / Screen.height - 0.5f) * ViewSize.y, 0);
            return new Ray(transform.position + transform.rotation * local, transform.rotation * Vector3.forward);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3((local.x / ViewSize.x + 0.5f) * Screen.width, (local.y / ViewSize.y + 0.5f) * Screen.height, local.z);
        }
    }

    public struct Ray
    {
        public Vector3 origin { get; set; }
        public Vector3 direction { get; set; }

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        public Vector3 GetPoint(float distance)
        {
            return origin + direction * distance;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public float distance { get; set; }
    }

    public abstract class Collider : Component
    {
        /// <summary>
        /// Hits only from outside the collider and within maxDistance along the ray.
        /// </summary>
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            if (!Intersect(ray, out var distance) || distance > maxDistance)
            {
                return false;
            }
            hitInfo.distance = distance;
            hitInfo.point = ray.GetPoint(distance);
            return true;
        }

        internal abstract bool Intersect(Ray ray, out float distance);
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        /// <summary>
        /// A slab test in the box's own transform.
        /// </summary>
        internal override bool Intersect(Ray ray, out float distance)
        {
            var inverse = Quaternion.Inverse(transform.rotation);
            var origin = inverse * (ray.origin - transform.position) - center;
            var direction = inverse * ray.direction;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            distance = 0;
            for (var axis = 0; axis < 3; axis++)
            {
                var half = size[axis] / 2;
                if (Math.Abs(direction[axis]) < 1e-6f)
                {
                    if (Math.Abs(origin[axis]) > half)
                    {
                        return false;
                    }
                    continue;
                }
                var first = (-half - origin[axis]) / direction[axis];
                var second = (half - origin[axis]) / direction[axis];
                near = Math.Max(near, Math.Min(first, second));
                far = Math.Min(far, Math.Max(first, second));
            }
            distance = near;
            return near <= far && near >= 0;
        }
    }
}
