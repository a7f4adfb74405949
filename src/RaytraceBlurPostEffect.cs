/*
 * Shows a still, blurred backdrop while enabled. OnEnable renders the scene once into a new
 * texture through a separate camera placed like the game camera, and hands the texture to the blur
 * material. It then blanks the game camera and hides the light and shadow projectors. OnDisable
 * reverses each step.
 */
using UnityEngine;

public class RaytraceBlurPostEffect : MonoBehaviour
{
    public Animator Animator;
    [SerializeField]
    private Material _material;
    [SerializeField]
    private Camera _blurCamera;
    public RenderTexture Rt;

    private int _mask;

    [SerializeField]
    private int _textueSize = 512;

    private void OnEnable()
    {
        var cam = GameCore.Instance.CurrentLevel.GameInput.GameCamera.Camera;

        Rt = new RenderTexture(_textueSize, _textueSize, 16) {useMipMap = true};
        _blurCamera.transform.position = cam.transform.position;
        _blurCamera.transform.rotation = cam.transform.rotation;
        _blurCamera.aspect = cam.aspect;

        // The mask is saved before it is zeroed so that OnDisable can restore it; meanwhile the
        // game camera draws nothing.
        _mask = cam.cullingMask;
        cam.cullingMask = 0;

        _blurCamera.gameObject.SetActive(true);
        _blurCamera.targetTexture = Rt;
        _blurCamera.Render();
        _blurCamera.targetTexture = null;
        _blurCamera.gameObject.SetActive(false);

        _material.SetTexture("_MainTex", Rt);
        GameCameras = false;
    }

    private bool GameCameras
    {
        set
        {
            var cameraStuff = GameCore.Instance.CurrentLevel.GameInput.CameraStuff;
            if (!cameraStuff)
                return;

            cameraStuff.LightProjector.gameObject.SetActive(value);
            cameraStuff.ShadowProjector.gameObject.SetActive(value);
        }
    }

    private void OnDisable()
    {
        // Returns early once the blur camera has been destroyed.
        if (!_blurCamera)
            return;

        GameCameras = true;

        Destroy(Rt);
        var input = GameCore.Instance.CurrentLevel.GameInput;
        if (input)
        {
            input.GameCamera.Camera.cullingMask = _mask;
        }
    }
}
