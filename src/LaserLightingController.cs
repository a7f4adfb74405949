/*
 * Publishes the serialized lighting values and render texture as global shader properties, which
 * any shader declaring those names reads. It runs in edit mode too, so Start applies them in the
 * editor as well. Calling SetLightParams applies them again after values change.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LaserLightingController : MonoBehaviour
{
    [SerializeField]
    private float _floorSmooth;
    [SerializeField]
    private RenderTexture _renderTex;
    [SerializeField]
    private float _sideIntensity = 1;
    [SerializeField]
    private float _floorIntensity = 1;
    [SerializeField]
    private float _floorClip = 1;

    private void Start()
    {
        SetLightParams();
    }

    public void SetLightParams()
    {
        Shader.SetGlobalFloat("_FloorIntensity", _floorIntensity);
        Shader.SetGlobalFloat("_SideIntensity", _sideIntensity);
        Shader.SetGlobalFloat("_FloorClip", _floorClip);
        Shader.SetGlobalFloat("_FloorSmooth", _floorSmooth);

        Shader.SetGlobalTexture("_RenderTex", _renderTex);
    }
}
