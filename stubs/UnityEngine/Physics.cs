// Stand-in for the Unity engine (Camera, colliders, Rigidbody, Physics.Raycast): not Unity's code,
// only the members these scripts call. Rays are cast against sphere colliders only.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A perspective camera filling the screen.
    /// </summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60.0f;

        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }

        /// <summary>
        /// Half the view's height at distance 1.
        /// </summary>
        private float halfHeight { get { return (float)Math.Tan(fieldOfView * Math.PI / 360.0); } }

        /// <summary>
        /// The ray from the camera through a screen point; its z is ignored.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 pos)
        {
            float x = (2.0f * pos.x / pixelWidth - 1.0f) * halfHeight * pixelWidth / pixelHeight;
            float y = (2.0f * pos.y / pixelHeight - 1.0f) * halfHeight;
            return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1.0f));
        }

        /// <summary>
        /// The screen point (x, y) of a world position, with its depth in front of the camera as z.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float x = local.x / local.z / (halfHeight * pixelWidth / pixelHeight);
            float y = local.y / local.z / halfHeight;
            return new Vector3((x + 1.0f) * pixelWidth / 2.0f, (y + 1.0f) * pixelHeight / 2.0f, local.z);
        }
    }

    public class Collider : Component { }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest active collider in front of the ray's origin.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default(RaycastHit);
            float nearest = float.PositiveInfinity;
            foreach (GameObject go in Engine.objects)
            {
                if (!go.activeInHierarchy) continue;
                SphereCollider sphere = go.GetComponent<SphereCollider>();
                if (sphere is null) continue;
                Vector3 toCenter = go.transform.position + go.transform.rotation * sphere.center - ray.origin;
                float along = Vector3.Dot(toCenter, ray.direction);
                float offset = toCenter.sqrMagnitude - along * along;
                float radiusSquared = sphere.radius * sphere.radius;
                if (offset > radiusSquared) continue;
                float distance = along - (float)Math.Sqrt(radiusSquared - offset);
                if (distance < 0 || distance >= nearest) continue;
                nearest = distance;
                hitInfo.point = ray.origin + ray.direction * distance;
                hitInfo.collider = sphere;
            }
            return nearest < float.PositiveInfinity;
        }
    }
}
