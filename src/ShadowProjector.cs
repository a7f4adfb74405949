/*
 * Every frame, in the editor too, publishes two global shader values from this camera. One is the
 * inverse of its camera-to-world matrix times its projection matrix; the other is its orthographic
 * size.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ShadowProjector : MonoBehaviour
{
    private float _size;
    private Matrix4x4 _mtx;
    private Camera _camera;

    void Awake()
    {
        _camera = GetComponent<Camera>();
    }

    void Update()
    {
        _mtx = (_camera.cameraToWorldMatrix * _camera.projectionMatrix).inverse;
        _size = _camera.orthographicSize;
        Shader.SetGlobalMatrix("_ProjectorMtx", _mtx);
        Shader.SetGlobalFloat("_ShadowProjSize", _size);
    }
}
