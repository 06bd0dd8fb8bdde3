// Stands in for Unity's asset loading: Resources, TextAsset, AsyncOperation, ResourceRequest,
// AssetBundle, AssetBundleRequest and WWW.
//
// Resources loads from a plain folder laid out like Unity's Resources/ folder; the host sets
// Resources.RootPath (default: "Resources" beside the program). As in Unity, a resource's name is
// its path below the folder without its last extension: "Tables/global.txt" is the file
// Tables/global.txt.bytes (or .txt), "corelua/init.lua" is corelua/init.lua.txt (or .lua.bytes).
// What a file loads as:
//   *.prefab                              -> GameObject (prefab asset; Instantiate makes the copy)
//   *.png *.jpg *.jpeg *.tga *.psd        -> Texture2D (no pixels decoded)
//   *.ogg *.wav *.mp3                     -> AudioClip (placeholder)
//   anything else (.txt .bytes .xml ...)  -> TextAsset (text and bytes)
//
// PREFAB FORMAT (a plain UTF-8 text file NAME.prefab): one line per game object below the root,
// given by its path from the root; parents are made as needed. Blank lines and lines starting
// with '#' are skipped. After the path an optional ':' lists components by class name, comma
// separated, each optionally with "(key=value; key=value)" setting public fields or properties
// of that component (strings, numbers, bools, enums; Vector2/Vector3/Color as "x,y[,z[,w]]").
// A line whose path is '.' is the root itself.
// Each path may end in "[tag=X, layer=N, active=false]" to set the object's tag, layer or
// active flag. An Animation's unknown keys are its clips with their length in seconds, and
// "/loop" after the length makes the clip loop (e.g. idle=1.0/loop).
//   # UI_Loading.prefab
//   . : UIPanel
//   Background/ProgressBar : UISlider(value=0)
//   Tips : UILabel(text=)
//   Char/Role : Animation(idle=1.0; run=0.8) [layer=9]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        private static string s_rootPath;
        private static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        private static readonly string[] s_imageExt = { ".png", ".jpg", ".jpeg", ".tga", ".psd", ".bmp" };
        private static readonly string[] s_audioExt = { ".ogg", ".wav", ".mp3" };

        /// <summary>Host: the folder laid out like Unity's Resources/.</summary>
        public static string RootPath
        {
            get { return s_rootPath ?? Path.Combine(AppContext.BaseDirectory, "Resources"); }
            set
            {
                s_rootPath = value;
                s_cache.Clear();
            }
        }

        /// <summary>
        /// The asset of that name and type, or null. The same asset object comes back for the
        /// same name, like Unity.
        /// </summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null)
                return null;
            Type wanted = systemTypeInstance ?? typeof(Object);
            string key = path + "|" + wanted.FullName;
            Object cached;
            if (s_cache.TryGetValue(key, out cached) && cached)
                return cached;
            foreach (string file in CandidateFiles(path))
            {
                Type kind = KindOf(file);
                if (!wanted.IsAssignableFrom(kind))
                    continue;
                Object asset = LoadFile(file, kind, path);
                if (asset != null)
                {
                    s_cache[key] = asset;
                    return asset;
                }
            }
            return null;
        }

        public static ResourceRequest LoadAsync(string path, Type type)
        {
            return new ResourceRequest(Load(path, type));
        }

        /// <summary>Forgets cached assets that nothing else holds (here: the whole cache).</summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            s_cache.Clear();
            return new AsyncOperation();
        }

        private static IEnumerable<string> CandidateFiles(string path)
        {
            string rel = path.Replace('\\', '/').Trim('/');
            int slash = rel.LastIndexOf('/');
            string dirPart = slash < 0 ? string.Empty : rel.Substring(0, slash);
            string namePart = slash < 0 ? rel : rel.Substring(slash + 1);
            string dir = Path.Combine(RootPath, dirPart.Replace('/', Path.DirectorySeparatorChar));
            if (!Directory.Exists(dir))
                return new string[0];
            return Directory.GetFiles(dir)
                            .Where(f => Path.GetFileNameWithoutExtension(f) == namePart)
                            .OrderBy(f => f, StringComparer.Ordinal);
        }

        private static Type KindOf(string file)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant();
            if (ext == ".prefab")
                return typeof(GameObject);
            if (s_imageExt.Contains(ext))
                return typeof(Texture2D);
            if (s_audioExt.Contains(ext))
                return typeof(AudioClip);
            return typeof(TextAsset);
        }

        private static Object LoadFile(string file, Type kind, string name)
        {
            string shortName = name.Substring(name.LastIndexOf('/') + 1);
            if (kind == typeof(GameObject))
                return PrefabReader.Read(file, shortName);
            if (kind == typeof(Texture2D))
                return Texture2D.FromFile(file, shortName);
            if (kind == typeof(AudioClip))
                return new AudioClip { name = shortName };
            return new TextAsset(File.ReadAllBytes(file)) { name = shortName };
        }
    }

    /// <summary>Builds a prefab asset from the plain description format (see the top of this file).</summary>
    internal static class PrefabReader
    {
        public static GameObject Read(string file, string name)
        {
            GameObject root = new GameObject(name, true);
            int lineNo = 0;
            foreach (string raw in File.ReadAllLines(file, Encoding.UTF8))
            {
                lineNo++;
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                string pathPart = line;
                string compPart = null;
                int colon = IndexOutsideParens(line, ':');
                if (colon >= 0)
                {
                    pathPart = line.Substring(0, colon).Trim();
                    compPart = line.Substring(colon + 1).Trim();
                }
                string flags = null;
                string target = compPart ?? pathPart;
                int bracket = target.LastIndexOf('[');
                if (bracket >= 0 && target.EndsWith("]"))
                {
                    flags = target.Substring(bracket + 1, target.Length - bracket - 2);
                    if (compPart != null)
                        compPart = compPart.Substring(0, bracket).Trim();
                    else
                        pathPart = pathPart.Substring(0, bracket).Trim();
                }
                GameObject go = pathPart == "." ? root : MakePath(root, pathPart);
                if (!string.IsNullOrEmpty(compPart))
                    foreach (string comp in SplitOutsideParens(compPart, ','))
                        AddComponent(go, comp.Trim(), file, lineNo);
                if (flags != null)
                    ApplyFlags(go, flags);
            }
            return root;
        }

        private static GameObject MakePath(GameObject root, string path)
        {
            Transform t = root.transform;
            foreach (string part in path.Split('/'))
            {
                if (part.Length == 0)
                    continue;
                Transform next = t.Find(part);
                if (next == null)
                {
                    GameObject child = new GameObject(part, true);
                    child.transform.AttachTo(t);
                    next = child.transform;
                }
                t = next;
            }
            return t.gameObject;
        }

        private static void ApplyFlags(GameObject go, string flags)
        {
            foreach (string kv in flags.Split(','))
            {
                string[] p = kv.Split(new[] { '=' }, 2);
                if (p.Length != 2)
                    continue;
                string k = p[0].Trim(), v = p[1].Trim();
                if (k == "tag") go.tag = v;
                else if (k == "layer") go.layer = int.TryParse(v, out int l) ? l : LayerMask.NameToLayer(v);
                else if (k == "active") go.SetActive(bool.Parse(v));
            }
        }

        private static void AddComponent(GameObject go, string spec, string file, int lineNo)
        {
            string typeName = spec;
            string args = null;
            int paren = spec.IndexOf('(');
            if (paren >= 0 && spec.EndsWith(")"))
            {
                typeName = spec.Substring(0, paren).Trim();
                args = spec.Substring(paren + 1, spec.Length - paren - 2);
            }
            Type t = ComponentTypes.Find(typeName);
            if (t == null)
            {
                Debug.LogWarning(string.Format("{0}:{1}: unknown component '{2}'", file, lineNo, typeName));
                return;
            }
            Component c = go.GetComponent(t) ?? go.AddComponent(t);
            if (args == null)
                return;
            foreach (string kv in args.Split(';'))
            {
                string[] p = kv.Split(new[] { '=' }, 2);
                if (p.Length != 2)
                    continue;
                string key = p[0].Trim(), value = p[1].Trim();
                bool set;
                try
                {
                    set = SetMember(c, key, value);
                }
                catch (Exception e)
                {
                    Debug.LogWarning(string.Format("{0}:{1}: {2}.{3} = '{4}': {5}", file, lineNo, typeName, key, value, e.Message));
                    continue;
                }
                if (!set)
                {
                    Animation anim = c as Animation;
                    bool loop = value.EndsWith("/loop");
                    float length;
                    if (anim != null && float.TryParse(loop ? value.Substring(0, value.Length - 5) : value, NumberStyles.Float, CultureInfo.InvariantCulture, out length))
                        anim.AddClip(new AnimationClip { name = key, length = length, wrapMode = loop ? WrapMode.Loop : WrapMode.Default }, key);
                    else
                        Debug.LogWarning(string.Format("{0}:{1}: {2} has no member '{3}'", file, lineNo, typeName, key));
                }
            }
        }

        private static bool SetMember(Component c, string key, string value)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public;
            FieldInfo f = c.GetType().GetField(key, flags);
            if (f != null)
            {
                f.SetValue(c, Convert(value, f.FieldType));
                return true;
            }
            PropertyInfo p = c.GetType().GetProperty(key, flags);
            if (p != null && p.CanWrite)
            {
                p.SetValue(c, Convert(value, p.PropertyType));
                return true;
            }
            return false;
        }

        private static object Convert(string value, Type type)
        {
            if (type == typeof(string))
                return value;
            if (type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Color))
            {
                float[] f = value.Split(',').Select(x => float.Parse(x.Trim(), CultureInfo.InvariantCulture)).ToArray();
                if (type == typeof(Vector2))
                    return new Vector2(f[0], f[1]);
                if (type == typeof(Vector3))
                    return new Vector3(f[0], f[1], f[2]);
                return f.Length > 3 ? new Color(f[0], f[1], f[2], f[3]) : new Color(f[0], f[1], f[2]);
            }
            if (type.IsEnum)
                return Enum.Parse(type, value);
            if (type == typeof(bool))
                return bool.Parse(value);
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        private static int IndexOutsideParens(string s, char c)
        {
            int depth = 0;
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '(' || s[i] == '[') depth++;
                else if (s[i] == ')' || s[i] == ']') depth--;
                else if (s[i] == c && depth == 0) return i;
            }
            return -1;
        }

        private static List<string> SplitOutsideParens(string s, char sep)
        {
            List<string> parts = new List<string>();
            int depth = 0, start = 0;
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '(') depth++;
                else if (s[i] == ')') depth--;
                else if (s[i] == sep && depth == 0)
                {
                    parts.Add(s.Substring(start, i - start));
                    start = i + 1;
                }
            }
            parts.Add(s.Substring(start));
            return parts.Where(p => p.Trim().Length > 0).ToList();
        }
    }

    public class TextAsset : Object
    {
        private readonly byte[] m_bytes;

        public TextAsset()
        {
            m_bytes = new byte[0];
        }

        internal TextAsset(byte[] bytes)
        {
            m_bytes = bytes;
        }

        /// <summary>The file as UTF-8 text (a byte-order mark is dropped).</summary>
        public string text
        {
            get
            {
                int skip = m_bytes.Length >= 3 && m_bytes[0] == 0xEF && m_bytes[1] == 0xBB && m_bytes[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(m_bytes, skip, m_bytes.Length - skip);
            }
        }

        public byte[] bytes
        {
            get { return (byte[])m_bytes.Clone(); }
        }

        public override string ToString()
        {
            return text;
        }
    }

    /// <summary>Loads here finish at once, so every operation is done when handed out.</summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get { return true; } }
    }

    public class ResourceRequest : AsyncOperation
    {
        private readonly Object m_asset;

        internal ResourceRequest(Object asset)
        {
            m_asset = asset;
        }

        public Object asset { get { return m_asset; } }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        private readonly Object m_asset;

        internal AssetBundleRequest(Object asset)
        {
            m_asset = asset;
        }

        public Object asset { get { return m_asset; } }
    }

    /// <summary>
    /// Unity's packed asset bundles cannot be read here: a bundle opens (null when its file is
    /// missing, as in Unity) but holds no assets.
    /// </summary>
    public class AssetBundle : Object
    {
        public Object mainAsset { get { return null; } }

        public static AssetBundle CreateFromFile(string path)
        {
            if (path == null || !File.Exists(path))
                return null;
            return new AssetBundle { name = Path.GetFileName(path) };
        }

        public static AssetBundle CreateFromMemoryImmediate(byte[] binary)
        {
            if (binary == null || binary.Length == 0)
                return null;
            return new AssetBundle();
        }

        public Object Load(string name, Type type) { return null; }
        public AssetBundleRequest LoadAsync(string name, Type type) { return new AssetBundleRequest(null); }

        public void Unload(bool unloadAllLoadedObjects)
        {
            m_destroyed = true;
        }
    }

    /// <summary>
    /// Reads file:// URLs from disk at once. Other URLs are not fetched: no network traffic
    /// leaves this stand-in, and they come back with no data.
    /// </summary>
    public class WWW : IDisposable
    {
        private readonly byte[] m_bytes;

        public WWW(string url)
        {
            if (url != null && url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                string path = url.Substring("file://".Length);
                if (File.Exists(path))
                    m_bytes = File.ReadAllBytes(path);
            }
        }

        public bool isDone { get { return true; } }
        public AssetBundle assetBundle { get { return m_bytes == null ? null : AssetBundle.CreateFromMemoryImmediate(m_bytes); } }

        public void Dispose()
        {
        }
    }
}
