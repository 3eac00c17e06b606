// Stands in for Unity's engine: Camera, with the real projection arithmetic on a 1280x720 screen.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera tagged MainCamera, else the first enabled camera.</summary>
        public static Camera main { get { var all = allCameras; return all.FirstOrDefault(c => c.CompareTag("MainCamera")) ?? all.FirstOrDefault(); } }
        static readonly List<Camera> made = new List<Camera>();
        public Camera() { made.Add(this); }
        public static Camera[] allCameras
        {
            get
            {
                made.RemoveAll(c => !Alive(c));
                return made.Where(c => c.enabled && !(c.go is null) && !c.go.isAsset && c.gameObject.activeInHierarchy).OrderBy(c => c.depth).ToArray();
            }
        }
        public static int allCamerasCount => allCameras.Length;

        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public Rect pixelRect => new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);
        public int pixelWidth => (int)pixelRect.width;
        public int pixelHeight => (int)pixelRect.height;
        public float aspect { get => customAspect ?? (pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight); set => customAspect = value; }
        float? customAspect;
        public void ResetAspect() => customAspect = null;

        Matrix4x4? customProjection, customWorldToCamera;
        public Matrix4x4 projectionMatrix
        {
            get
            {
                if (customProjection.HasValue) return customProjection.Value;
                float n = nearClipPlane, f = farClipPlane;
                var m = new Matrix4x4();
                if (orthographic)
                {
                    m.m00 = 1f / (orthographicSize * aspect); m.m11 = 1f / orthographicSize;
                    m.m22 = -2f / (f - n); m.m23 = -(f + n) / (f - n); m.m33 = 1;
                }
                else
                {
                    float cot = 1f / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
                    m.m00 = cot / aspect; m.m11 = cot; m.m22 = -(f + n) / (f - n); m.m23 = -2 * f * n / (f - n); m.m32 = -1;
                }
                return m;
            }
            set => customProjection = value;
        }
        public void ResetProjectionMatrix() => customProjection = null;
        /// <summary>World to camera space (camera looks down -z there, as in Unity).</summary>
        public Matrix4x4 worldToCameraMatrix
        {
            get => customWorldToCamera ?? Matrix4x4.Scale(new Vector3(1, 1, -1)) * Matrix4x4.Rotate(Quaternion.Inverse(transform.rotation)) * Matrix4x4.Translate(-transform.position);
            set => customWorldToCamera = value;
        }
        public void ResetWorldToCameraMatrix() => customWorldToCamera = null;

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            var c = worldToCameraMatrix.MultiplyPoint3x4(p);
            var clip = projectionMatrix.MultiplyPoint(c);
            return new Vector3((clip.x + 1) / 2, (clip.y + 1) / 2, -c.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float d = v.z, hx, hy;
            if (orthographic) { hy = orthographicSize; hx = hy * aspect; }
            else { hy = d * Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2); hx = hy * aspect; }
            var local = new Vector3((2 * v.x - 1) * hx, (2 * v.y - 1) * hy, d);
            return transform.position + transform.rotation * local;
        }
        public Vector3 WorldToScreenPoint(Vector3 p) { var v = WorldToViewportPoint(p); var r = pixelRect; return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z); }
        public Vector3 ScreenToViewportPoint(Vector3 s) { var r = pixelRect; return new Vector3((s.x - r.x) / r.width, (s.y - r.y) / r.height, s.z); }
        public Vector3 ViewportToScreenPoint(Vector3 v) { var r = pixelRect; return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z); }
        public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(ScreenToViewportPoint(s));
        public Ray ViewportPointToRay(Vector3 v)
        {
            if (orthographic) return new Ray(ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane)), transform.forward);
            var far = ViewportToWorldPoint(new Vector3(v.x, v.y, 1f));
            // In perspective the ray starts at the camera's position, whereas Unity's
            // ViewportPointToRay and ScreenPointToRay start it on the near plane. The direction is
            // the same.
            return new Ray(transform.position, far - transform.position);
        }
        public Ray ScreenPointToRay(Vector3 s) => ViewportPointToRay(ScreenToViewportPoint(s));
    }
}
