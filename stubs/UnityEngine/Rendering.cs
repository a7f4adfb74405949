// Stand-in for the Unity engine's rendering (not rebuilt: nothing is drawn): materials, shaders, textures, renderers, particles, cameras.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum FontStyle { Normal, Bold }

    public class Font : Object { }

    public class Sprite : Object { internal Sprite() { } }

    public class Texture : Object
    {
        protected internal Texture() { }
    }

    public class RenderTexture : Texture
    {
        /// <summary>
        /// The size and depth are ignored in this stub, while Unity's RenderTexture keeps them as
        /// its width, height and depth.
        /// </summary>
        public RenderTexture(int width, int height, int depth) { }

        public bool useMipMap { get; set; }
    }

    public class Shader : Object
    {
        internal Shader() { }

        internal static readonly Dictionary<string, float> _floats = new Dictionary<string, float>();
        internal static readonly Dictionary<string, Texture> _textures = new Dictionary<string, Texture>();
        internal static readonly Dictionary<string, Matrix4x4> _matrices = new Dictionary<string, Matrix4x4>();

        /// <summary>
        /// Any name gives a new Shader in this stub, a fresh one on each call, while Unity gives
        /// null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }

        public static void SetGlobalFloat(string name, float value) { _floats[name] = value; }
        public static void SetGlobalTexture(string name, Texture value) { _textures[name] = value; }
        public static void SetGlobalMatrix(string name, Matrix4x4 value) { _matrices[name] = value; }

        // The readers: only the host and tests call them.
        public static float GetGlobalFloat(string name) { float v; return _floats.TryGetValue(name, out v) ? v : 0f; }
        public static Texture GetGlobalTexture(string name) { Texture v; return _textures.TryGetValue(name, out v) ? v : null; }
        public static Matrix4x4 GetGlobalMatrix(string name) { Matrix4x4 v; return _matrices.TryGetValue(name, out v) ? v : default(Matrix4x4); }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> _colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Texture> _textures = new Dictionary<string, Texture>();

        internal Material() { }
        /// <summary>
        /// The shader argument is dropped in this stub, while Unity's Material keeps it as its
        /// shader.
        /// </summary>
        public Material(Shader shader) { }

        public void SetColor(string name, Color value) { _colors[name] = value; }
        public Color GetColor(string name) { Color v; return _colors.TryGetValue(name, out v) ? v : default(Color); }
        public void SetTexture(string name, Texture value) { _textures[name] = value; }
        public Texture GetTexture(string name) { Texture v; return _textures.TryGetValue(name, out v) ? v : null; }
    }

    public class Renderer : Component
    {
        [field: SerializeField] public Material sharedMaterial { get; set; }
    }

    public class ParticleSystem : Component
    {
        [SerializeField] MinMaxGradient _startColor = new Color(1, 1, 1);

        public MainModule main { get { return new MainModule(this); } }

        public struct MainModule
        {
            readonly ParticleSystem _system;

            internal MainModule(ParticleSystem system) { _system = system; }

            public MinMaxGradient startColor
            {
                get { return _system._startColor; }
                set { _system._startColor = value; }
            }
        }

        [System.Serializable]
        public struct MinMaxGradient
        {
            public Color color;

            public MinMaxGradient(Color color) { this.color = color; }

            public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient(color); }
        }
    }

    public class Camera : Behaviour
    {
        [field: SerializeField] public int cullingMask { get; set; } = -1;
        [field: SerializeField] public bool orthographic { get; set; }
        [field: SerializeField] public float orthographicSize { get; set; } = 5f;
        /// <summary>
        /// Here the aspect is a fixed 16:9 until it is set, while Unity works it out from the
        /// screen or target texture until it is set.
        /// </summary>
        [field: SerializeField] public float aspect { get; set; } = 16f / 9f;
        public RenderTexture targetTexture { get; set; }

        public int RenderCount { get; private set; } // stand-in-only
        public RenderTexture LastRenderTarget { get; private set; } // stand-in-only

        public void Render() { RenderCount++; LastRenderTarget = targetTexture; }

        // OpenGL convention, as in Unity: the camera looks down its -Z.
        public Matrix4x4 cameraToWorldMatrix
        {
            get
            {
                var m = Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one);
                m.m02 = -m.m02; m.m12 = -m.m12; m.m22 = -m.m22;
                return m;
            }
        }

        // Unity's defaults: field of view 60, clip planes 0.3 and 1000.
        public Matrix4x4 projectionMatrix
        {
            get
            {
                // The field of view and clip planes are fixed in this stub, while Unity reads them
                // from the camera's fieldOfView, nearClipPlane and farClipPlane.
                const float n = 0.3f, f = 1000f;
                var m = new Matrix4x4 { m22 = -(f + n) / (f - n) };
                if (orthographic)
                {
                    m.m00 = 1f / (orthographicSize * aspect); m.m11 = 1f / orthographicSize;
                    m.m22 = -2f / (f - n); m.m23 = -(f + n) / (f - n); m.m33 = 1;
                }
                else
                {
                    var c = 1f / (float)System.Math.Tan(30f * Mathf.Deg2Rad);
                    m.m00 = c / aspect; m.m11 = c; m.m23 = -2f * f * n / (f - n); m.m32 = -1;
                }
                return m;
            }
        }
    }

    public class CanvasGroup : Behaviour
    {
        [field: SerializeField] public float alpha { get; set; } = 1f;
    }
}
