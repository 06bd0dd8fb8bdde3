// Stands in for Unity's rendering and sound side: Camera (with real projection maths for
// ScreenPointToRay and WorldToScreenPoint), Renderer, Material, Shader, Texture, Texture2D (pixels
// kept; PNG files decoded), RenderTexture, AudioClip and AudioSource. Nothing is drawn or played:
// there is no screen and no sound device.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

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
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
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
            if (orthographic)
            {
                float h = orthographicSize;
                float w = h * aspect;
                return new Vector3(0.5f + local.x / (2f * w), 0.5f + local.y / (2f * h), local.z);
            }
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
            Vector3 local;
            if (orthographic)
            {
                float h = orthographicSize;
                float w = h * aspect;
                local = new Vector3((position.x - 0.5f) * 2f * w, (position.y - 0.5f) * 2f * h, position.z);
            }
            else
            {
                float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
                local = new Vector3((position.x - 0.5f) * 2f * tan * aspect * position.z, (position.y - 0.5f) * 2f * tan * position.z, position.z);
            }
            return transform.position + transform.rotation * local;
        }

        internal Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z);
        }

        internal Ray ViewportPointToRay(Vector3 position)
        {
            if (orthographic)
            {
                Vector3 origin = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
                return new Ray(origin, transform.forward);
            }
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

        public Material sharedMaterial
        {
            get { return m_sharedMaterial; }
            set { m_sharedMaterial = value; m_ownMaterial = null; }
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

    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    /// <summary>
    /// Keeps its pixels (row by row from the bottom row, like Unity). Resources decodes .png files
    /// into it (8-bit grey, grey+alpha, RGB, RGBA or palette, not interlaced); other image files
    /// load with no pixels.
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

        internal bool LoadImage(byte[] data)
        {
            int w, h;
            Color[] px = PngCodec.Decode(data, out w, out h);
            if (px == null)
                return false;
            m_width = w;
            m_height = h;
            m_pixels = px;
            return true;
        }

        internal static Texture2D FromFile(string file, string name)
        {
            Texture2D t = new Texture2D(0, 0) { name = name };
            if (file.EndsWith(".png", StringComparison.OrdinalIgnoreCase))
                t.LoadImage(File.ReadAllBytes(file));
            return t;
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

    /// <summary>PNG reading for Texture2D (zlib through System.IO.Compression).</summary>
    internal static class PngCodec
    {
        private static readonly byte[] s_signature = { 137, 80, 78, 71, 13, 10, 26, 10 };

        public static Color[] Decode(byte[] data, out int width, out int height)
        {
            width = height = 0;
            if (data == null || data.Length < 8 || !data.Take(8).SequenceEqual(s_signature))
                return null;
            int pos = 8;
            int bitDepth = 0, colorType = 0, interlace = 0;
            byte[] palette = null, trns = null;
            MemoryStream idat = new MemoryStream();
            while (pos + 8 <= data.Length)
            {
                int len = (data[pos] << 24) | (data[pos + 1] << 16) | (data[pos + 2] << 8) | data[pos + 3];
                string type = System.Text.Encoding.ASCII.GetString(data, pos + 4, 4);
                int body = pos + 8;
                if (type == "IHDR")
                {
                    width = (data[body] << 24) | (data[body + 1] << 16) | (data[body + 2] << 8) | data[body + 3];
                    height = (data[body + 4] << 24) | (data[body + 5] << 16) | (data[body + 6] << 8) | data[body + 7];
                    bitDepth = data[body + 8];
                    colorType = data[body + 9];
                    interlace = data[body + 12];
                }
                else if (type == "PLTE")
                    palette = data.Skip(body).Take(len).ToArray();
                else if (type == "tRNS")
                    trns = data.Skip(body).Take(len).ToArray();
                else if (type == "IDAT")
                    idat.Write(data, body, len);
                else if (type == "IEND")
                    break;
                pos = body + len + 4;
            }
            if (bitDepth != 8 || interlace != 0)
                return null;
            int channels = colorType == 0 ? 1 : colorType == 2 ? 3 : colorType == 3 ? 1 : colorType == 4 ? 2 : colorType == 6 ? 4 : 0;
            if (channels == 0)
                return null;
            byte[] raw;
            idat.Position = 0;
            using (ZLibStream z = new ZLibStream(idat, CompressionMode.Decompress))
            using (MemoryStream outp = new MemoryStream())
            {
                z.CopyTo(outp);
                raw = outp.ToArray();
            }
            int stride = width * channels;
            byte[] prev = new byte[stride];
            byte[] cur = new byte[stride];
            Color[] pixels = new Color[width * height];
            int rp = 0;
            for (int row = 0; row < height; row++)
            {
                int filter = raw[rp++];
                Array.Copy(raw, rp, cur, 0, stride);
                rp += stride;
                for (int i = 0; i < stride; i++)
                {
                    int a = i >= channels ? cur[i - channels] : 0;
                    int b = prev[i];
                    int c = i >= channels ? prev[i - channels] : 0;
                    int add;
                    switch (filter)
                    {
                        case 1: add = a; break;
                        case 2: add = b; break;
                        case 3: add = (a + b) / 2; break;
                        case 4:
                            int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
                            add = pa <= pb && pa <= pc ? a : pb <= pc ? b : c;
                            break;
                        default: add = 0; break;
                    }
                    cur[i] = (byte)(cur[i] + add);
                }
                // PNG rows run top-down; Unity's pixel rows run bottom-up.
                int y = height - 1 - row;
                for (int x = 0; x < width; x++)
                {
                    int o = x * channels;
                    Color col;
                    switch (colorType)
                    {
                        case 0: col = new Color(cur[o] / 255f, cur[o] / 255f, cur[o] / 255f, 1f); break;
                        case 2: col = new Color(cur[o] / 255f, cur[o + 1] / 255f, cur[o + 2] / 255f, 1f); break;
                        case 3:
                            int idx = cur[o];
                            col = palette != null && idx * 3 + 2 < palette.Length
                                ? new Color(palette[idx * 3] / 255f, palette[idx * 3 + 1] / 255f, palette[idx * 3 + 2] / 255f, trns != null && idx < trns.Length ? trns[idx] / 255f : 1f)
                                : Color.black;
                            break;
                        case 4: col = new Color(cur[o] / 255f, cur[o] / 255f, cur[o] / 255f, cur[o + 1] / 255f); break;
                        default: col = new Color(cur[o] / 255f, cur[o + 1] / 255f, cur[o + 2] / 255f, cur[o + 3] / 255f); break;
                    }
                    pixels[y * width + x] = col;
                }
                byte[] t = prev;
                prev = cur;
                cur = t;
            }
            return pixels;
        }

    }
}
