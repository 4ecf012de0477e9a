// Stand-in for the Unity engine (UnityEngine): colliders, rays and Physics.Raycast against box
// colliders, the CharacterController (moves without collisions, sends OnTriggerEnter on entering a
// trigger box) and the perspective Camera on Screen's size.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal bool Live => enabled && !destroyed && gameObject.live && gameObject.activeInHierarchy;

        // The point of the box nearest to p, in world space.
        internal Vector3 Nearest(Vector3 p)
        {
            Vector3 l = transform.InverseTransformPoint(p) - center, h = size / 2;
            return transform.TransformPoint(center + new Vector3(Mathf.Clamp(l.x, -h.x, h.x), Mathf.Clamp(l.y, -h.y, h.y), Mathf.Clamp(l.z, -h.z, h.z)));
        }

        // Distance along the ray to where it enters the box, or -1 (also when it starts inside).
        internal float Enter(Ray ray)
        {
            Vector3 o = transform.InverseTransformPoint(ray.origin);
            Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
            o = o - center;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { size.x / 2, size.y / 2, size.z / 2 };
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-12f)
                {
                    if (Math.Abs(os[i]) > hs[i]) return -1;
                    continue;
                }
                float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far && near >= 0 ? near : -1;
        }
    }

    public class CharacterController : Collider
    {
        public float radius = 0.5f;
        public float height = 2f;
        public Vector3 center;

        [NonSerialized] HashSet<BoxCollider> inside = new HashSet<BoxCollider>();

        /// <summary>
        /// Returns nothing, unlike Unity's Move, which returns CollisionFlags.
        /// </summary>
        public void Move(Vector3 motion)
        {
            transform.position = transform.position + motion;
            foreach (GameObject go in Host.objects.ToArray())
                foreach (BoxCollider box in go.GetComponents<BoxCollider>())
                {
                    if (!box.isTrigger || !box.Live || go == gameObject) continue;
                    // Leaving a box only drops it from the set. Unlike Unity, this stub never
                    // sends OnTriggerExit or OnTriggerStay.
                    if (!Touches(box)) inside.Remove(box);
                    else if (inside.Add(box))
                    {
                        go.SendMessage("OnTriggerEnter", this);
                        gameObject.SendMessage("OnTriggerEnter", box);
                    }
                }
        }

        // The capsule, as five spheres along its axis.
        bool Touches(BoxCollider box)
        {
            // Unity tests the exact capsule, but here only five spheres of the given radius are
            // checked. With height 2 and radius 0.5, half is 0.5 and the spheres sit at offsets
            // -0.5, -0.25, 0, 0.25 and 0.5 along transform.up. For a tall capsule the spacing can
            // exceed the diameter, leaving gaps between them.
            Vector3 c = transform.position + transform.rotation * center;
            float half = Math.Max(0f, height / 2 - radius);
            for (int k = -2; k <= 2; k++)
            {
                Vector3 q = c + transform.up * (half * k / 2f);
                if ((box.Nearest(q) - q).sqrMagnitude <= radius * radius) return true;
            }
            return false;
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

        public Vector3 GetPoint(float distance) => origin + direction * distance;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform => collider == null ? null : collider.transform;
    }

    public static class Physics
    {
        // The nearest enabled box collider on an active object that the ray enters (triggers too).
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = float.PositiveInfinity)
        {
            hitInfo = default(RaycastHit);
            bool hit = false;
            foreach (GameObject go in Host.objects)
                foreach (Component c in go.components)
                {
                    // Only BoxColliders are tested, so a CharacterController, which Unity's
                    // raycast does hit, is never hit here.
                    if (!(c is BoxCollider box) || !box.Live) continue;
                    float t = box.Enter(ray);
                    if (t < 0 || t > distance) continue;
                    distance = t;
                    hit = true;
                    hitInfo = new RaycastHit { collider = box, point = ray.GetPoint(t), distance = t };
                }
            return hit;
        }
    }

    // Perspective projection; viewport (0,0) is the bottom left, z is the depth along forward.
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        // The enabled camera on an active object tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Host.objects)
                {
                    if (go.tag != "MainCamera" || !go.live || !go.activeInHierarchy) continue;
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }

        float tanHalf => (float)Math.Tan(fieldOfView * Math.PI / 360);
        float aspect => (float)Screen.width / Screen.height;

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(0.5f + v.x / (v.z * tanHalf * aspect) / 2, 0.5f + v.y / (v.z * tanHalf) / 2, v.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float z = position.z;
            var v = new Vector3((position.x * 2 - 1) * z * tanHalf * aspect, (position.y * 2 - 1) * z * tanHalf, z);
            return transform.position + transform.rotation * v;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) =>
            ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));

        /// <summary>
        /// The ray starts at the camera's position, while Unity starts it on the near clip plane.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position) =>
            new Ray(transform.position, ScreenToWorldPoint(new Vector3(position.x, position.y, 1f)) - transform.position);
    }
}
