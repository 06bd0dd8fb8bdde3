// Stands in for Unity's rendering and sound side: Camera (with real projection maths for
// ScreenPointToRay and WorldToScreenPoint), Renderer, Material, Shader, Texture, Texture2D (pixels
// kept, none decoded from image files), RenderTexture, AudioClip and AudioSource. Nothing is drawn or played:
// there is no screen and no sound device.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CameraClearFlags
    {
        Skybox = 1,
        Color = 2,
        SolidColor = 2,
        Depth = 3,
        Nothing = 4,
    }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; } = 60f;
        public float nearClipPlane { get; } = 0.3f;
        public int cullingMask { get; set; } = -1;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);

        public float aspect
        {
            get { return pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight; }
        }

        public float pixelWidth { get { return Screen.width; } }
        public float pixelHeight { get { return Screen.height; } }

        /// <summary>The first enabled camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in EngineLoop.SceneObjects())
                {
                    if (go.tag != "MainCamera" || !go.activeInHierarchy)
                        continue;
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled)
                        return c;
                }
                return null;
            }
        }

        internal Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float z = local.z == 0f ? 1E-6f : local.z;
            float vx = local.x / (z * tan * aspect);
            float vy = local.y / (z * tan);
            return new Vector3(0.5f + vx * 0.5f, 0.5f + vy * 0.5f, local.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }

        internal Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            Vector3 local = new Vector3((position.x - 0.5f) * 2f * tan * aspect * position.z, (position.y - 0.5f) * 2f * tan * position.z, position.z);
            return transform.position + transform.rotation * local;
        }

        internal Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z);
        }

        internal Ray ViewportPointToRay(Vector3 position)
        {
            Vector3 near = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            return new Ray(near, near - transform.position);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return ViewportPointToRay(ScreenToViewportPoint(position));
        }
    }

    public class Renderer : Component
    {
        private Material m_sharedMaterial;
        private Material m_ownMaterial;

        public bool enabled { get; set; } = true;
        public bool useLightProbes { get; set; }

        /// <summary>No camera draws here, so a renderer counts as visible while its object is active.</summary>
        public bool isVisible
        {
            get { return enabled && gameObject != null && gameObject.activeInHierarchy; }
        }

        /// <summary>Like Unity, the first read makes this renderer its own copy of the material.</summary>
        public Material material
        {
            get
            {
                if (m_ownMaterial == null)
                {
                    m_ownMaterial = m_sharedMaterial != null ? new Material(m_sharedMaterial) : new Material(Shader.Find("Diffuse"));
                    m_sharedMaterial = m_ownMaterial;
                }
                return m_ownMaterial;
            }
            set
            {
                m_ownMaterial = value;
                m_sharedMaterial = value;
            }
        }

        internal override Component CloneComponent()
        {
            Renderer r = (Renderer)base.CloneComponent();
            r.m_ownMaterial = null;
            return r;
        }
    }

    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();

        /// <summary>Any shader name is found; one object per name.</summary>
        public static Shader Find(string name)
        {
            Shader s;
            lock (s_shaders)
            {
                if (!s_shaders.TryGetValue(name, out s))
                {
                    s = new Shader { name = name };
                    s_shaders[name] = s;
                }
            }
            return s;
        }

    }

    /// <summary>
    /// Holds the values set on it. Every shader is taken to have the common properties (_Color,
    /// _MainTex, ...) and any property once set.
    /// </summary>
    public class Material : Object
    {
        private static readonly HashSet<string> s_commonProperties = new HashSet<string> { "_Color", "_MainTex", "_TintColor", "_Cutoff" };
        private readonly Dictionary<string, object> m_values = new Dictionary<string, object>();

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader == null ? string.Empty : shader.name;
        }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            m_values = new Dictionary<string, object>(source.m_values);
        }

        public Shader shader { get; set; }

        public bool HasProperty(string propertyName)
        {
            return s_commonProperties.Contains(propertyName) || m_values.ContainsKey(propertyName);
        }

        public void SetFloat(string propertyName, float value) { m_values[propertyName] = value; }
        public void SetVector(string propertyName, Vector4 vector) { m_values[propertyName] = vector; }
        public void SetColor(string propertyName, Color color) { m_values[propertyName] = (Vector4)color; }

        /// <summary>A colour never set reads as white, the default of a material's colours.</summary>
        public Color GetColor(string propertyName)
        {
            object value;
            Vector4 v = m_values.TryGetValue(propertyName, out value) ? (Vector4)value : new Vector4(1f, 1f, 1f, 1f);
            return new Color(v.x, v.y, v.z, v.w);
        }

    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    /// <summary>
    /// Keeps its pixels (row by row from the bottom row, like Unity). Image files from Resources
    /// load with no pixels (nothing is decoded).
    /// </summary>
    public class Texture2D : Texture
    {
        private Color[] m_pixels;
        private int m_width;
        private int m_height;

        public Texture2D(int width, int height)
        {
            Resize(width, height);
        }

        public override int width { get { return m_width; } set { } }
        public override int height { get { return m_height; } set { } }

        internal bool Resize(int width, int height)
        {
            m_width = Math.Max(0, width);
            m_height = Math.Max(0, height);
            m_pixels = new Color[m_width * m_height];
            return true;
        }

        public Color[] GetPixels()
        {
            return (Color[])m_pixels.Clone();
        }

        internal static Texture2D FromFile(string file, string name)
        {
            return new Texture2D(0, 0) { name = name };
        }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }

    }

    /// <summary>A sound asset; no audio is decoded or played.</summary>
    public class AudioClip : Object
    {
    }

    /// <summary>Holds what it is told; plays nothing (there is no sound device).</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }

    }
}
