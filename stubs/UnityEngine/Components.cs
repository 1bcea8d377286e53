// Stand-in for the Unity engine: renderers, colliders and rays, cameras, particles, animators and
// the immediate-mode GUI. Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;

        public Material(string name = "Material") { this.name = name; }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material current;

        /// <summary>
        /// Returns one instance and creates a default white material on first read, whereas Unity
        /// copies the shared material into a new instance for this renderer.
        /// </summary>
        public Material material { get { return current ?? (current = new Material()); } set { current = value; } }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public struct Bounds
    {
        public Vector3 center, size;

        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }

        public Vector3 extents { get { return size * 0.5f; } }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }

        internal bool Overlaps(Bounds other)
        {
            return min.x < other.max.x && other.min.x < max.x && min.y < other.max.y && other.min.y < max.y
                && min.z < other.max.z && other.min.z < max.z;
        }
    }

    // A box from the transform's position and scale, times a box collider's size.
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        /// <summary>
        /// An axis-aligned box centred on the transform's position. Rotation and a box collider's
        /// center offset are ignored, and any collider that is not a BoxCollider counts as a unit
        /// box scaled by the transform. Unity instead bounds the collider's real shape in world
        /// space.
        /// </summary>
        public Bounds bounds
        {
            get
            {
                Vector3 s = Vector3.Scale(transform.lossyScale, this is BoxCollider ? ((BoxCollider)this).size : Vector3.one);
                return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;

        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics
    {
        // The nearest collider box the ray meets within maxDistance.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (GameObject go in Engine.objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                Collider c = go.GetComponent<Collider>();
                if (c == null || !c.enabled) continue;
                Bounds b = c.bounds;
                // A ray that starts inside a box hits it at distance 0, whereas Unity's raycasts
                // miss colliders that contain the ray's origin; triggers count here too and layers
                // are not checked.
                float near = 0, far = maxDistance;
                bool miss = false;
                for (int axis = 0; axis < 3 && !miss; axis++)
                {
                    float o = Axis(ray.origin, axis), d = Axis(ray.direction, axis);
                    float lo = Axis(b.min, axis), hi = Axis(b.max, axis);
                    if (Math.Abs(d) < 1E-9f) { miss = o < lo || o > hi; continue; }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                    miss = near > far;
                }
                if (!miss && (!found || near < hitInfo.distance))
                {
                    hitInfo = new RaycastHit { collider = c, distance = near };
                    found = true;
                }
            }
            return found;
        }

        static float Axis(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }
    }

    public struct Plane
    {
        public Vector3 normal;
        public float distance;

        public Plane(Vector3 inNormal, Vector3 inPoint) { normal = inNormal.normalized; distance = -Vector3.Dot(normal, inPoint); }

        public float GetDistanceToPoint(Vector3 point) { return Vector3.Dot(normal, point) + distance; }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public bool orthographic;
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled && go.tag == "MainCamera" && go.activeInHierarchy) return c;
                }
                return null;
            }
        }

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        // Half the view's height and width at one unit of depth, or in units when orthographic.
        internal Vector2 HalfSize()
        {
            float h = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * Math.PI / 360.0);
            return new Vector2(h * aspect, h);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector2 half = HalfSize();
            float nx = position.x / Screen.width * 2 - 1, ny = position.y / Screen.height * 2 - 1;
            Quaternion r = transform.rotation;
            if (orthographic)
                return new Ray(transform.position + r * new Vector3(nx * half.x, ny * half.y, 0), r * Vector3.forward);
            // The ray starts at the camera's position, whereas Unity starts it on the near clip
            // plane.
            return new Ray(transform.position, r * new Vector3(nx * half.x, ny * half.y, 1));
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            Vector2 half = HalfSize();
            float depth = orthographic ? 1 : p.z;
            return new Vector3((p.x / depth / half.x + 1) / 2 * Screen.width, (p.y / depth / half.y + 1) / 2 * Screen.height, p.z);
        }
    }

    public static class GeometryUtility
    {
        // Left, right, bottom, top, near and far, with normals pointing into the view.
        public static Plane[] CalculateFrustumPlanes(Camera camera)
        {
            Transform t = camera.transform;
            Quaternion r = t.rotation;
            Vector3 pos = t.position, forward = r * Vector3.forward, right = r * Vector3.right, up = r * Vector3.up;
            Vector2 half = camera.HalfSize();
            Plane[] planes = new Plane[6];
            if (camera.orthographic)
            {
                planes[0] = new Plane(right, pos - right * half.x);
                planes[1] = new Plane(-right, pos + right * half.x);
                planes[2] = new Plane(up, pos - up * half.y);
                planes[3] = new Plane(-up, pos + up * half.y);
            }
            else
            {
                planes[0] = new Plane(r * new Vector3(1, 0, half.x), pos);
                planes[1] = new Plane(r * new Vector3(-1, 0, half.x), pos);
                planes[2] = new Plane(r * new Vector3(0, 1, half.y), pos);
                planes[3] = new Plane(r * new Vector3(0, -1, half.y), pos);
            }
            planes[4] = new Plane(forward, pos + forward * camera.nearClipPlane);
            planes[5] = new Plane(-forward, pos + forward * camera.farClipPlane);
            return planes;
        }

        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
        {
            foreach (Plane p in planes)
            {
                Vector3 e = bounds.extents;
                Vector3 far = bounds.center + new Vector3(p.normal.x >= 0 ? e.x : -e.x, p.normal.y >= 0 ? e.y : -e.y, p.normal.z >= 0 ? e.z : -e.z);
                if (p.GetDistanceToPoint(far) < 0) return false;
            }
            return true;
        }
    }

    // Plays from Play or Emit until Stop, or for its duration when it does not loop.
    public class ParticleSystem : Component
    {
        public float startLifetime = 5f;
        public float duration = 5f;
        public bool loop = true;
        public float time;
        bool playing;

        public bool isPlaying { get { return playing; } }

        public void Play()
        {
            if (!playing) time = 0;
            playing = true;
        }

        /// <summary>
        /// Starts the system playing and creates no particles, unlike Unity, where Emit adds
        /// particles without playing the system.
        /// </summary>
        public void Emit(int count) { Play(); }

        public void Stop() { playing = false; }

        public void Clear() { }

        internal void Advance(float deltaTime)
        {
            if (!playing) return;
            time += deltaTime;
            if (!loop && time >= duration) playing = false;
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        /// <summary>
        /// Any name is stored, whereas Unity ignores a parameter its controller does not define and
        /// warns about it.
        /// </summary>
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
    }

    // Counts as playing once played; the host fires its events.
    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true for good once played, whereas Unity turns it false when the clip
        /// ends.
        /// </summary>
        public bool Play() { isPlaying = true; return true; }
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    // Keeps the labels of the current frame instead of drawing them.
    public static class GUI
    {
        public static readonly List<string> labels = new List<string>();

        public static void Label(Rect position, string text, GUIStyle style) { labels.Add(text); }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }
}
