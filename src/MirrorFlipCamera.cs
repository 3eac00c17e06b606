/*
 * Mirrors a camera's output left to right by negating the x axis of its projection matrix. Because
 * mirroring reverses triangle winding, it also inverts backface culling just for this camera's
 * render.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
public class MirrorFlipCamera : MonoBehaviour
{
    new Camera camera;

    public bool flipHorizontal;



    void Awake()
    {
        camera = GetComponent<Camera>();
    }

    void OnPreCull()
    {
        // The matrices are reset before the scale is applied, so the flip does not compound from
        // frame to frame.
        camera.ResetWorldToCameraMatrix();
        camera.ResetProjectionMatrix();

        Vector3 scale = new Vector3(flipHorizontal ? -1 : 1, 1, 1);
        camera.projectionMatrix = camera.projectionMatrix * Matrix4x4.Scale(scale);//水平翻转
    }

    void OnPreRender()
    {
        // With the flip on, inverted culling keeps front faces visible despite the reversed
        // winding.
        GL.SetRevertBackfacing(flipHorizontal);
    }

    void OnPostRender()
    {
        GL.SetRevertBackfacing(false); // 关闭，注意渲染顺序
    }
}
