// Stands in for Unity's rendering side: Camera (with real projection maths for ScreenPointToRay
// and WorldToScreenPoint), Renderer, Material, Shader, Texture, Texture2D (pixels kept; PNG files
// decoded), RenderTexture, AudioClip, AudioSource and Light. Nothing is drawn: there is no screen.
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
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public RenderTexture targetTexture { get; set; }
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public bool useOcclusionCulling { get; set; } = true;
        public bool hdr { get; set; }

        public float aspect
        {
            get { return pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight; }
        }

        public float pixelWidth { get { return Screen.width * rect.width; } }
        public float pixelHeight { get { return Screen.height * rect.height; } }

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

        public static Camera current { get { return main; } }

        public static Camera[] allCameras
        {
            get
            {
                return EngineLoop.SceneObjects().Where(g => g.activeInHierarchy)
                                 .SelectMany(g => g.GetComponents<Camera>()).Where(c => c.enabled)
                                 .OrderBy(c => c.depth).ToArray();
            }
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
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
            return new Vector3(rect.x * Screen.width + v.x * pixelWidth, rect.y * Screen.height + v.y * pixelHeight, v.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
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

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3((position.x - rect.x * Screen.width) / pixelWidth, (position.y - rect.y * Screen.height) / pixelHeight, position.z);
        }

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            return new Vector3(rect.x * Screen.width + position.x * pixelWidth, rect.y * Screen.height + position.y * pixelHeight, position.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(ScreenToViewportPoint(position));
        }

        public Ray ViewportPointToRay(Vector3 position)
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
        public bool castShadows { get; set; } = true;
        public bool receiveShadows { get; set; } = true;
        public bool useLightProbes { get; set; }
        public int sortingOrder { get; set; }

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

        public Material[] materials
        {
            get { return new[] { material }; }
            set { material = value != null && value.Length > 0 ? value[0] : null; }
        }

        public Material[] sharedMaterials
        {
            get { return m_sharedMaterial == null ? new Material[0] : new[] { m_sharedMaterial }; }
            set { sharedMaterial = value != null && value.Length > 0 ? value[0] : null; }
        }

        internal override Component CloneComponent()
        {
            Renderer r = (Renderer)base.CloneComponent();
            r.m_ownMaterial = null;
            return r;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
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

        public bool isSupported { get { return true; } }

        public static int PropertyToID(string name)
        {
            return name.GetHashCode();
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
            renderQueue = source.renderQueue;
        }

        public Shader shader { get; set; }
        public int renderQueue { get; set; } = -1;

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public bool HasProperty(string propertyName)
        {
            return s_commonProperties.Contains(propertyName) || m_values.ContainsKey(propertyName);
        }

        public void SetFloat(string propertyName, float value) { m_values[propertyName] = value; }
        public void SetInt(string propertyName, int value) { m_values[propertyName] = (float)value; }
        public void SetVector(string propertyName, Vector4 vector) { m_values[propertyName] = vector; }
        public void SetColor(string propertyName, Color color) { m_values[propertyName] = (Vector4)color; }
        public void SetTexture(string propertyName, Texture texture) { m_values[propertyName] = texture; }

        public float GetFloat(string propertyName)
        {
            object v;
            return m_values.TryGetValue(propertyName, out v) && v is float ? (float)v : 0f;
        }

        public Vector4 GetVector(string propertyName)
        {
            object v;
            return m_values.TryGetValue(propertyName, out v) && v is Vector4 ? (Vector4)v : (propertyName == "_Color" ? (Vector4)Color.white : Vector4.zero);
        }

        public Color GetColor(string propertyName)
        {
            return GetVector(propertyName);
        }

        public Texture GetTexture(string propertyName)
        {
            object v;
            return m_values.TryGetValue(propertyName, out v) ? v as Texture : null;
        }
    }

    public enum FilterMode
    {
        Point = 0,
        Bilinear = 1,
        Trilinear = 2,
    }

    public enum TextureWrapMode
    {
        Repeat = 0,
        Clamp = 1,
    }

    public enum TextureFormat
    {
        Alpha8 = 1,
        ARGB4444 = 2,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5,
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; }
        public int anisoLevel { get; set; } = 1;
    }

    /// <summary>
    /// Keeps its pixels (row by row from the bottom row, like Unity). PNG bytes are decoded by
    /// LoadImage, and Resources loads .png files that way (8-bit grey, grey+alpha, RGB, RGBA or
    /// palette, not interlaced); other image files load with no pixels.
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

        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height)
        {
            this.format = format;
        }

        public TextureFormat format { get; private set; } = TextureFormat.RGBA32;
        public override int width { get { return m_width; } set { } }
        public override int height { get { return m_height; } set { } }

        public bool Resize(int width, int height)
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

        public Color GetPixel(int x, int y)
        {
            x = Mathf.Clamp(x, 0, m_width - 1);
            y = Mathf.Clamp(y, 0, m_height - 1);
            return m_pixels[y * m_width + x];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < m_width && y < m_height)
                m_pixels[y * m_width + x] = color;
        }

        public void SetPixels(Color[] colors)
        {
            if (colors == null || colors.Length != m_pixels.Length)
                throw new ArgumentException("Texture2D.SetPixels: size of data does not match the texture.");
            Array.Copy(colors, m_pixels, colors.Length);
        }

        public void Apply()
        {
        }

        public void Apply(bool updateMipmaps)
        {
        }

        public byte[] EncodeToPNG()
        {
            return PngCodec.Encode(m_width, m_height, m_pixels);
        }

        public bool LoadImage(byte[] data)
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
            this.depth = depth;
        }

        public int depth { get; set; }
        public static RenderTexture active { get; set; }

        public bool Create() { return true; }
        public void Release() { }

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer = 0)
        {
            return new RenderTexture(width, height, depthBuffer);
        }

        public static void ReleaseTemporary(RenderTexture temp)
        {
        }
    }

    /// <summary>A sound asset; no audio is decoded or played.</summary>
    public class AudioClip : Object
    {
        public float length { get; set; }
        public int samples { get { return 0; } }
        public int channels { get { return 0; } }
        public int frequency { get { return 0; } }
    }

    /// <summary>Holds what it is told; plays nothing (there is no sound device).</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public bool ignoreListenerVolume { get; set; }
        public float time { get; set; }
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = clip != null; }
        public void Play(ulong delay) { Play(); }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    public enum LightType
    {
        Spot = 0,
        Directional = 1,
        Point = 2,
    }

    public class Light : Behaviour
    {
        public LightType type { get; set; } = LightType.Point;
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
        public float range { get; set; } = 10f;
        public int cullingMask { get; set; } = -1;
    }

    /// <summary>PNG reading and writing for Texture2D (zlib through System.IO.Compression).</summary>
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

        public static byte[] Encode(int width, int height, Color[] pixels)
        {
            MemoryStream raw = new MemoryStream();
            for (int row = 0; row < height; row++)
            {
                raw.WriteByte(0);
                int y = height - 1 - row;
                for (int x = 0; x < width; x++)
                {
                    Color32 c = pixels[y * width + x];
                    raw.WriteByte(c.r);
                    raw.WriteByte(c.g);
                    raw.WriteByte(c.b);
                    raw.WriteByte(c.a);
                }
            }
            MemoryStream z = new MemoryStream();
            using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Optimal, true))
                raw.WriteTo(zs);
            MemoryStream png = new MemoryStream();
            png.Write(s_signature, 0, 8);
            byte[] ihdr = new byte[13];
            WriteBE(ihdr, 0, width);
            WriteBE(ihdr, 4, height);
            ihdr[8] = 8;
            ihdr[9] = 6;
            Chunk(png, "IHDR", ihdr);
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static void WriteBE(byte[] b, int o, int v)
        {
            b[o] = (byte)(v >> 24);
            b[o + 1] = (byte)(v >> 16);
            b[o + 2] = (byte)(v >> 8);
            b[o + 3] = (byte)v;
        }

        private static void Chunk(Stream s, string type, byte[] body)
        {
            byte[] len = new byte[4];
            WriteBE(len, 0, body.Length);
            s.Write(len, 0, 4);
            byte[] t = System.Text.Encoding.ASCII.GetBytes(type);
            s.Write(t, 0, 4);
            s.Write(body, 0, body.Length);
            uint crc = Crc(t, body);
            byte[] c = new byte[4];
            WriteBE(c, 0, (int)crc);
            s.Write(c, 0, 4);
        }

        private static uint Crc(byte[] type, byte[] body)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in type.Concat(body))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            return crc ^ 0xFFFFFFFF;
        }
    }
}
