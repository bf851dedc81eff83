// Stand-in for Unity's Camera, Screen, RectTransformUtility and Physics raycasts (no renderer or
// physics engine is here). The camera looks along +z from its position; its rotation is ignored.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    [Flags]
    public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2 }

    public enum TransparencySortMode { Default = 0, Perspective = 1, Orthographic = 2 }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed at 1920 by 1080 and can be assigned here, whereas Unity's
        /// values are read-only and follow the real window.
        /// </summary>
        public static int width = 1920;
        public static int height = 1080;
    }

    public class Camera : Behaviour
    {
        float? aspectSet;

        public Color backgroundColor = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0f);
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public int cullingMask = -1;
        public float depth;
        public DepthTextureMode depthTextureMode;
        public float farClipPlane = 1000f;
        public float fieldOfView = 60f;
        public bool allowHDR = true;
        public float nearClipPlane = 0.3f;
        public bool orthographic;
        public float orthographicSize = 5f;
        public Rect pixelRect = new Rect(0f, 0f, Screen.width, Screen.height);
        public TransparencySortMode transparencySortMode;
        public bool useOcclusionCulling = true;

        public float aspect
        {
            get => aspectSet ?? pixelRect.width / pixelRect.height;
            set => aspectSet = value;
        }

        public Rect rect
        {
            get => new Rect(pixelRect.x / Screen.width, pixelRect.y / Screen.height, pixelRect.width / Screen.width, pixelRect.height / Screen.height);
            set => pixelRect = new Rect(value.x * Screen.width, value.y * Screen.height, value.width * Screen.width, value.height * Screen.height);
        }

        public static Camera main => GameObject.scene.Where(g => g.activeInHierarchy && g.tag == "MainCamera")
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        // Half the view's height at one unit ahead (perspective) or in world units (orthographic).
        float halfHeight => orthographic ? orthographicSize : MathF.Tan(fieldOfView * MathF.PI / 360f);

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var d = position - transform.position;
            var h = orthographic ? halfHeight : halfHeight * d.z;
            return new Vector3(0.5f + d.x / (2f * h * aspect), 0.5f + d.y / (2f * h), d.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var v = WorldToViewportPoint(position);
            return new Vector3(pixelRect.x + v.x * pixelRect.width, pixelRect.y + v.y * pixelRect.height, v.z);
        }

        public Ray ViewportPointToRay(Vector3 pos)
        {
            var offset = new Vector3((pos.x - 0.5f) * 2f * halfHeight * aspect, (pos.y - 0.5f) * 2f * halfHeight, 0f);
            return orthographic
                ? new Ray(transform.position + offset, Vector3.forward)
                : new Ray(transform.position, offset + Vector3.forward);
        }
    }

    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            return cam == null ? worldPoint : cam.WorldToScreenPoint(worldPoint);
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    // An axis-aligned box at the object's position plus center.
    public class BoxCollider : Component
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1f, 1f, 1f);

        // Distance along the ray to the box, or null when it misses (slab test).
        internal float? intersect(Ray ray)
        {
            // The object's scale is not applied here, unlike Unity, whose box collider scales with
            // its transform.
            var min = transform.position + center - size * 0.5f;
            var max = min + size;
            // Because near starts at 0, a ray that starts inside the box hits it at distance 0.
            // Unity's raycast does not detect a collider that contains the ray's origin.
            float near = 0f, far = float.MaxValue;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (d[i] == 0f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return null;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far) return null;
            }
            return near;
        }
    }

    public static class Physics
    {
        // The nearest BoxCollider on an active object whose layer is in the mask.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            float? nearest = null;
            foreach (var g in GameObject.scene)
            {
                if (!g.activeInHierarchy || (layerMask & (1 << g.layer)) == 0) continue;
                foreach (var box in g.GetComponents<BoxCollider>())
                {
                    var distance = box.intersect(ray);
                    if (distance <= maxDistance && (nearest == null || distance < nearest)) nearest = distance;
                }
            }
            if (nearest == null) return false;
            hitInfo.point = ray.origin + ray.direction * nearest.Value;
            return true;
        }
    }

    public struct LayerMask
    {
        // Unity's built-in layers; any other name gets the next free layer from 8 (the project's layer settings).
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };

        /// <summary>
        /// For a name not set up in the layer settings, Unity returns -1 rather than adding a
        /// layer.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            int layer = names.IndexOf(layerName);
            if (layer >= 0) return layer;
            while (names.Count < 8) names.Add(null);
            names.Add(layerName);
            return names.Count - 1;
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (var n in layerNames) mask |= 1 << NameToLayer(n);
            return mask;
        }
    }
}
