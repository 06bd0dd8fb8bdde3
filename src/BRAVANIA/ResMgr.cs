/*
 * Loads game assets and scenes either through Unity Resources or from asset bundle files,
 * returning shared assets as they are and cloning prefabs. Synchronous loads go through
 * LoadFromCacheOrBundle and then ResourcesLoadWrap. Asynchronous loads run DoLoadAsync as a
 * coroutine, which checks the preinstantiated pool, then the keyed m_ResObjList cache, then a
 * per-asset bundle, then Resources. Cache entries are keyed by type and name and kept for HoldTime
 * seconds after their last use by the once-per-second UpdateCachePerSecond timer. Entries are
 * marked IsLoading while an async load is in flight, so duplicate requests wait instead of loading
 * again; CreateCachePool must run before CacheInstance or ProcessPreload.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using LuaInterface;

namespace BRAVANIA
{
    public class ResMgr : MonoBehaviour
    {
        /// <summary>
        /// Callback for async loads; it receives the instantiated clone, the shared asset, or null
        /// on failure.
        /// </summary>
        public delegate void OnLoadFinished(UnityEngine.Object obj);

        /// <summary>
        /// Gates the per-asset bundle path and the m_ResObjList cache; when false, loads go
        /// straight to Resources, or to the category bundles under UseAbMode.
        /// </summary>
        public static bool ASSETBUNDLE_ENABLE = false;
        /// <summary>
        /// Loaded assets keyed by the lowercased "type-name" string; each entry also carries its
        /// IsLoading flag and remaining hold Duration.
        /// </summary>
        private Dictionary<string, ResObjRef> m_ResObjList = null;
        /// <summary>
        /// Bundles opened by DoPreLoad, keyed by bundle name; they stay open until UnPreLoad or
        /// OnDestroy.
        /// </summary>
        private Dictionary<string, AssetBundle> m_AssetBundleList = null;
        /// <summary>
        /// Names that ProcessPreload instantiates into the pool.
        /// </summary>
        private List<string> m_preLoadList = null;
        /// <summary>
        /// Parent for inactive pooled instances; null until CreateCachePool runs, and null again
        /// after ClearCachePool.
        /// </summary>
        private GameObject m_cachePool = null;
        /// <summary>
        /// Holds at most one inactive instance per key, using the same key format DoLoadAsync
        /// builds for ResType_GameObject, so LoadAsync can hand these out.
        /// </summary>
        private Dictionary<string, GameObject> m_cacheInsts = new Dictionary<string, GameObject>();

        /// <summary>
        /// When true, ResourcesLoadWrap and scene loads read from the shared category bundles below
        /// before falling back to Resources.
        /// </summary>
        public static bool UseAbMode = false;
        /// <summary>
        /// Category bundles are opened lazily by GetAssetBundleByType and kept open until
        /// OnDestroy.
        /// </summary>
        private AssetBundle m_abAudio = null;
        private AssetBundle m_abChar = null;
        private AssetBundle m_abFx = null;
        private AssetBundle m_abTexture = null;
        private AssetBundle m_abTables = null;
        private AssetBundle m_abLua = null;

        /// <summary>
        /// Set in Awake, so it is null before the first ResMgr wakes; a later ResMgr replaces it.
        /// </summary>
        public static ResMgr Instance;
        /// <summary>
        /// Seconds a cached entry survives without access; UpdateCachePerSecond subtracts 1 per
        /// tick.
        /// </summary>
        public static readonly float HoldTime = 5.0f;

        private void Awake()
        {
            Instance = this;
            m_ResObjList = new Dictionary<string, ResObjRef>();
            m_AssetBundleList = new Dictionary<string, AssetBundle>();
            // The method is named by a string, so renaming UpdateCachePerSecond would stop cache
            // aging without a compile error.
            InvokeRepeating("UpdateCachePerSecond", 0.0f, 1.0f);
            // Computed once here; both scene loaders rely on it under UseAbMode.
            m_pathScenes = Path.Combine(GetResPath(), "Scenes.unity3d");

        }

        /// <summary>
        /// Unload(false) keeps objects already loaded from the bundles alive and releases only the
        /// bundle data.
        /// </summary>
        private void OnDestroy()
        {
            if (ASSETBUNDLE_ENABLE)
            {
                foreach (AssetBundle ab in m_AssetBundleList.Values)
                {
                    ab.Unload(false);
                }
                m_AssetBundleList.Clear();

                Resources.UnloadUnusedAssets();
                GC.Collect();
            }

            // The category bundles are released whatever ASSETBUNDLE_ENABLE is, since
            // GetAssetBundleByType opens them under UseAbMode alone.
            if (m_abAudio != null)
            {
                m_abAudio.Unload(false);
                m_abAudio = null;
            }
            if (m_abChar != null)
            {
                m_abChar.Unload(false);
                m_abChar = null;
            }
            if (m_abFx != null)
            {
                m_abFx.Unload(false);
                m_abFx = null;
            }
            if (m_abTexture != null)
            {
                m_abTexture.Unload(false);
                m_abTexture = null;
            }
            if (m_abTables != null)
            {
                m_abTables.Unload(false);
                m_abTables = null;
            }
            if (m_abLua != null)
            {
                m_abLua.Unload(false);
                m_abLua = null;
            }
            if (m_pathScenes != null)
                m_pathScenes = null;
        }

        /// <summary>
        /// Maps a resource path to a shared category bundle by its first segment and opens the
        /// bundle file on first use. Names without a slash, names under UI/, Tables/ or Lua/, and
        /// unknown prefixes return null, which sends callers to Resources. The prefix tests are
        /// case-sensitive, so "char/Hero" matches nothing.
        /// </summary>
        public AssetBundle GetAssetBundleByType(string resName)
        {
            if (resName.IndexOf("/") < 0) return null;
            if (resName.IndexOf("UI/") == 0) return null;
            if (resName.IndexOf("Tables/") == 0) return null;
            if (resName.IndexOf("Lua/") == 0) return null;

            if (resName.IndexOf("Audio/") == 0)
            {
                if (m_abAudio == null)
                {
                    string resPath = Path.Combine(GetResPath(), "Audio.unity3d");
                    // The result is kept in the field; if it comes back null, the next call tries
                    // again.
                    m_abAudio = AssetBundle.CreateFromFile(resPath);
                }
                return m_abAudio;
            }
            if (resName.IndexOf("Char/") == 0)
            {
                if (m_abChar == null)
                {
                    string resPath = Path.Combine(GetResPath(), "Char.unity3d");
                    m_abChar = AssetBundle.CreateFromFile(resPath);
                }
                return m_abChar;
            }
            if (resName.IndexOf("Fx/") == 0)
            {
                if (m_abFx == null)
                {
                    string resPath = Path.Combine(GetResPath(), "Fx.unity3d");
                    m_abFx = AssetBundle.CreateFromFile(resPath);
                }
                return m_abFx;
            }
            if (resName.IndexOf("Texture/") == 0)
            {
                if (m_abTexture == null)
                {
                    string resPath = Path.Combine(GetResPath(), "Texture.unity3d");
                    m_abTexture = AssetBundle.CreateFromFile(resPath);
                }
                return m_abTexture;
            }

            return null;
        }

        /// <summary>
        /// Returns the raw asset without instantiating it. In bundle mode the asset is looked up by
        /// the last path segment only: "Char/Hero/Knight" loads "Knight" from Char.unity3d, so
        /// names must be unique within a bundle.
        /// </summary>
        public UnityEngine.Object ResourcesLoadWrap(string resName, ResType kType)
        {

            System.Type type = GetType(kType);
            if (UseAbMode)
            {
                AssetBundle ab = GetAssetBundleByType(resName);
                if (ab != null)
                {
                    return ab.Load(resName.Substring(resName.LastIndexOf("/") + 1), type);
                }
                else
                {
                    return Resources.Load(resName, type);
                }
            }
            else
            {
                return Resources.Load(resName, type);
            }
        }

        /// <summary>
        /// Async counterpart of ResourcesLoadWrap; it returns either a ResourceRequest or an
        /// AssetBundleRequest, which DoLoadAsync tells apart by type.
        /// </summary>
        public UnityEngine.AsyncOperation ResourcesLoadAsyncWrap(string resName, ResType kType)
        {
            System.Type type = GetType(kType);
            if (UseAbMode)
            {
                AssetBundle ab = GetAssetBundleByType(resName);
                if (ab != null)
                {
                    return ab.LoadAsync(resName.Substring(resName.LastIndexOf("/") + 1), type);
                }
                else
                {
                    return Resources.LoadAsync(resName, type);
                }
            }
            else
            {
                return Resources.LoadAsync(resName, type);
            }
        }

        /// <summary>
        /// Always reports ready; nothing here waits on initialisation.
        /// </summary>
        public bool IsReady()
        {
            return true;
        }

        /// <summary>
        /// 卸载内存缓存。
        /// </summary>
        public void UnloadUnusedAssets()
        {
            // Clears every finished cache entry at once, whatever its Duration. Keys are collected
            // first because removing from a Dictionary while enumerating it throws.
            if (ASSETBUNDLE_ENABLE)
            {
                List<string> listUnloaded = new List<string>();
                foreach (KeyValuePair<string, ResObjRef> kvp in m_ResObjList)
                {
                    // Dropping the strong references lets UnloadUnusedAssets free them. In-flight
                    // entries are kept, so their later CacheResObj still finds the key and releases
                    // the waiters.
                    if (kvp.Value.IsLoading)
                        continue;
                    kvp.Value.ResObj = null;
                    listUnloaded.Add(kvp.Key);
                }
                foreach (string unloaded in listUnloaded)
                {
                    m_ResObjList.Remove(unloaded);
                }
            }

            //NOTE: 资源卸载有时间开销
            StartCoroutine(DoUnloadUnusedAssets());
        }

        /// <summary>
        /// GC.Collect runs only after Unity's asynchronous unload has completed.
        /// </summary>
        IEnumerator DoUnloadUnusedAssets()
        {
            yield return Resources.UnloadUnusedAssets();
            GC.Collect();
        }

        /// <summary>
        /// 同步加载资源。
        /// </summary>
        public UnityEngine.Object Load(string resName)
        {
            // Uses ResType_GameObject, so the result is a fresh clone that the caller owns.
            return Load(ResType.ResType_GameObject, resName);
        }

        public void LoadAsync(string resName, OnLoadFinished loadFinished)
        {
            LoadAsync(ResType.ResType_GameObject, resName, loadFinished);
        }
        /// <summary>
        /// Loads the asset and, for the UI and GameObject types, instantiates it. Unlike
        /// DoLoadAsync, it never consults the instance pool. If an async load for the same key is
        /// still in flight, the cache returns that entry's null ResObj, and this method falls back
        /// to a separate Resources load.
        /// </summary>
        public UnityEngine.Object Load(ResType kType, string resName)
        {
            UnityEngine.Object resObj = null;
            if (ASSETBUNDLE_ENABLE)
            {
                resObj = LoadFromCacheOrBundle(kType, resName);
            }

            if (resObj == null)
            {
                if (resObj == null)
                {
                    resObj = ResourcesLoadWrap(resName, kType);
                }

                if (resObj == null)
                {
                    // Execution continues after the warning; DoInstantiate passes the null through
                    // to the caller.
                    Logger.LogWarning(string.Format("Load resources failed. {0}", resName));
                }
            }

            return DoInstantiate(kType, resObj);
        }

        /// <summary>
        /// Instantiates one inactive copy of resName under the pool. A key that is already pooled
        /// is skipped, so each name holds at most one copy. CreateCachePool must have been called
        /// first, because the copy is parented to m_cachePool.
        /// </summary>
        public void CacheInstance(string resName)
        {
            // This is the same key DoLoadAsync builds for ResType_GameObject: "Char/Hero" becomes
            // "restype_gameobject-char/hero".
            string cacheKey = string.Format("{0}-{1}", ResType.ResType_GameObject.ToString(), resName).ToLower();
            if (m_cacheInsts.ContainsKey(cacheKey))
                return;

            UnityEngine.Object resObj = null;
            if (ASSETBUNDLE_ENABLE)
            {
                resObj = LoadFromCacheOrBundle(ResType.ResType_GameObject, resName);
            }

            if (resObj == null)
            {
                resObj = ResourcesLoadWrap(resName, ResType.ResType_GameObject);
            }

            if (resObj == null)
            {
                Logger.LogWarning(string.Format("Load resources failed. {0}", resName));
            }
            else
            {
                GameObject go = DoInstantiate(ResType.ResType_GameObject, resObj) as GameObject;
                go.transform.parent = m_cachePool.transform;
                // Deactivated so the pooled copy neither renders nor runs until LoadFormCachePool
                // activates it.
                go.SetActive(false);
                m_cacheInsts.Add(cacheKey, go);
            }
        }

		/// <summary>
		/// 通过异步的方式加载资源。
		/// </summary>
        public void LoadAsync(ResType kType, string resName, OnLoadFinished loadFinished)
        {
            // Null and empty names are rejected before the coroutine starts, and no callback is
            // made for them.
            if (resName == null)
            {
                Logger.LogError("NULL resName is invalid.");
                return;
            }

            if (resName == string.Empty)
            {
                Logger.LogError("Empty resName is invalid.");
                return;
            }

            StartCoroutine(DoLoadAsync(kType, resName, loadFinished));
        }

		/// <summary>
		/// 同步加载UI。
		/// </summary>
        public GameObject LoadUI(string resName)
        {
            // UI prefabs are cloned like GameObjects; the cast yields null if the load fails.
            return Load(ResType.ResType_UI, resName) as GameObject;
        }
       
        public void LoadUIAsync(string resName, OnLoadFinished loadFinished)
        {
            if (resName == null)
            {
                Logger.LogError("NULL resName is invalid.");
                return;
            }

            if (resName == string.Empty)
            {
                Logger.LogError("Empty resName is invalid.");
                return;
            }

            StartCoroutine(DoLoadAsync(ResType.ResType_UI, resName, loadFinished));
        }

        public Texture LoadTexture(string resName)
        {
            // The "Texture/" prefix routes the name to Texture.unity3d under UseAbMode.
            return Load(ResType.ResType_Texture, string.Format("Texture/{0}", resName)) as Texture;
        }

        public byte[] LoadLua(string resName)
        {
            TextAsset ta = Load(ResType.ResType_Lua, resName) as TextAsset;
            // Returns null when the script is missing or is not a TextAsset.
            return ta != null ? ta.bytes : null;
        }

        /// <summary>
        /// Opens a named bundle asynchronously into m_AssetBundleList and then calls the Lua
        /// function. When ASSETBUNDLE_ENABLE is false it does nothing, and the callback is skipped
        /// too.
        /// </summary>
        public void PreLoad(string bundleName, object luaFunction = null)
        {
            if (ASSETBUNDLE_ENABLE)
            {
                StartCoroutine(DoPreLoad(bundleName, luaFunction));
            }
        }

        /// <summary>
        /// Unload(false) releases the bundle but keeps the assets already taken from it.
        /// </summary>
        public void UnPreLoad(string bundleName)
        {
            if (ASSETBUNDLE_ENABLE)
            {
                if (m_AssetBundleList.ContainsKey(bundleName))
                {
                    AssetBundle assetBundle = m_AssetBundleList[bundleName];
                    assetBundle.Unload(false);
                    m_AssetBundleList.Remove(bundleName);
                }
            }
        }

        public void PreparePreload(List<string> resList)
        {
            // Stores the caller's list itself rather than a copy, so the Clear in ProcessPreload
            // also empties the caller's list.
            m_preLoadList = resList;
        }

        public int GetPreloadCount()
        {
            if (m_preLoadList == null) return 0;
            return m_preLoadList.Count;
        }

        /// <summary>
        /// Coroutine that instantiates one pooled copy per frame to spread the cost;
        /// CreateCachePool must have run first.
        /// </summary>
        public IEnumerator ProcessPreload()
        {
            if (m_preLoadList == null || m_preLoadList.Count == 0)
                yield break;
            for (int i = 0; i < m_preLoadList.Count; i++)
            {
                CacheInstance(m_preLoadList[i]);
                yield return null;
            }

            // Cleared so that a second run does nothing until PreparePreload is called again.
            m_preLoadList.Clear();
        }

        /// <summary>
        /// Only forgets the pooled instances and the pool root; the GameObjects themselves are not
        /// destroyed here.
        /// </summary>
        public void ClearCachePool()
        {
            m_cacheInsts.Clear();
            m_cachePool = null;
        }

        public void CreateCachePool()
        {
            m_cachePool = new GameObject("Pool");
        }

        /// <summary>
        /// Hands out a pooled instance once: it is detached, activated and removed from the pool,
        /// so the next request for that key loads normally. The key must be in the lowercased
        /// "type-name" form.
        /// </summary>
        public GameObject LoadFormCachePool(string key)
        {
            GameObject go = null;
            if (m_cacheInsts.TryGetValue(key, out go))
            {
                go.transform.parent = null;
                go.SetActive(true);
                m_cacheInsts.Remove(key);
                return go;
            }
            return null;
        }
        
        /// <summary>
        /// Coroutine that loads a single scene. With ASSETBUNDLE_ENABLE, a per-scene bundle at
        /// Data/Scenes/{name}.unity3d is fetched through WWW if it exists. Otherwise, under
        /// UseAbMode, scenes not listed in FilterScenes are made available through the shared
        /// Scenes.unity3d bundle.
        /// </summary>
        public IEnumerator LoadLevelAsync(string resName)
        {
            if (ASSETBUNDLE_ENABLE)
            {
                string bundleName = GetBundlePath(string.Format("Scenes/{0}", resName));
                if (!File.Exists(bundleName))
                {
                    AssetBundle abScenes = null;
                    if (UseAbMode && System.Array.IndexOf(FilterScenes, resName) < 0)
                        abScenes = AssetBundle.CreateFromFile(m_pathScenes);

                    // The bundle has to stay open until the level finishes loading, so it is
                    // unloaded only after this yield.
                    yield return Application.LoadLevelAsync(resName);

                    if (abScenes != null)
                    {
                        abScenes.Unload(false);
                        abScenes = null;
                    }
                }
                else
                {
                    string path = string.Format("file://{0}", bundleName);
                    WWW www = new WWW(path);
                    yield return www;

                    AssetBundle sceneBundle = www.assetBundle;
                    // Disposing the WWW after taking its assetBundle leaves the bundle itself
                    // open.
                    www.Dispose();
                    www = null;

                    yield return Application.LoadLevelAsync(resName);

                    if (sceneBundle != null)
                    {
                        sceneBundle.Unload(false);
                        sceneBundle = null;
                    }
                }
            }
            else
            {
                yield return Application.LoadLevelAsync(resName);
            }
        }

        /// <summary>
        /// Starts the additive load as a coroutine on this component; callers get no signal when it
        /// completes.
        /// </summary>
        public void StartLoadLevelAdditive(string resName)
        {
            StartCoroutine(LoadLevelAdditiveAsync(resName));
        }

        /// <summary>
        /// Same flow as LoadLevelAsync, except the scene is added to those already loaded instead
        /// of replacing them.
        /// </summary>
        public IEnumerator LoadLevelAdditiveAsync(string resName)
        {
            if (ASSETBUNDLE_ENABLE)
            {                
                string bundleName = GetBundlePath(string.Format("Scenes/{0}", resName));
                if (!File.Exists(bundleName))                
                {
                    AssetBundle abScenes = null;
                    if (UseAbMode && System.Array.IndexOf(FilterScenes, resName) < 0)
                        abScenes = AssetBundle.CreateFromFile(m_pathScenes);

                    yield return Application.LoadLevelAdditiveAsync(resName);

                    if (abScenes != null)
                    {
                        abScenes.Unload(false);
                        abScenes = null;
                    }
                }
                else
                {
                    string path = string.Format("file://{0}", bundleName);
                    WWW www = new WWW(path);
                    yield return www;

                    AssetBundle sceneBundle = www.assetBundle;
                    www.Dispose();
                    www = null;

                    yield return Application.LoadLevelAdditiveAsync(resName);

                    if (sceneBundle != null)
                    {
                        sceneBundle.Unload(false);
                        sceneBundle = null;
                    }
                }
            }
            else
            {
                yield return Application.LoadLevelAdditiveAsync(resName);
            }
        }

        /// <summary>
        /// Returns the persisted local.xml path when that file exists, and the bare name "local"
        /// otherwise.
        /// </summary>
        public string GetLocalFilePath()
        {
            string path = string.Format("{0}/Data/local.xml", Application.persistentDataPath);
            if(!File.Exists(path))
            {
                path = "local";
            }
            return path;
        }

        /// <summary>
        /// Ages finished cache entries by one second per call. With HoldTime at 5, an entry left
        /// untouched since it loaded reaches 0 on the fifth call and is dropped, while each
        /// LoadFromCache resets it to 5. Loading entries are not aged, so in-flight loads are not
        /// dropped here.
        /// </summary>
        void UpdateCachePerSecond()
        {
            List<string> listObsolete = new List<string>();
            foreach (KeyValuePair<string, ResObjRef> kvp in m_ResObjList)
            {
                if (!kvp.Value.IsLoading)
                {
                    kvp.Value.Duration -= 1.0f;
                    if (kvp.Value.Duration <= 0.0f)
                    {
                        kvp.Value.ResObj = null;
                        listObsolete.Add(kvp.Key);
                    }
                }    
            }

            if (listObsolete.Count > 0)
            {
                foreach (string obsolete in listObsolete)
                {
                    m_ResObjList.Remove(obsolete);
                }
            }    
        }

        public string GetDataPath()
        {
            return string.Format("{0}/Data", Application.persistentDataPath);
        }

        public string GetResPath()
        {
            return string.Format("{0}/Res", Application.persistentDataPath);
        }

        /// <summary>
        /// Looks in persistentDataPath first and then, except on Android, in streamingAssetsPath.
        /// For example, "Char/Hero" gives "{persistentDataPath}/Data/Char/Hero.unity3d". The
        /// returned path may not exist, so callers check File.Exists.
        /// </summary>
        private string GetBundlePath(string bundleName)
        {
            //NOTE: For Android, the file path should be persistentDataPath or file will not be found.
            string path = string.Format("{0}/Data/{1}.unity3d", Application.persistentDataPath, bundleName);
            if (!File.Exists(path))
            {
                if (Application.platform != RuntimePlatform.Android)
                {
                    path = string.Format("{0}/Data/{1}.unity3d", Application.streamingAssetsPath, bundleName);
                }
            }
            return path;
        }

        /// <summary>
        /// An empty string means there is no bundle file; DoLoadAsync uses that to fall through to
        /// Resources.
        /// </summary>
        private string GetBundlePathForWWW(string bundleName)
        {
            string path = GetBundlePath(bundleName);
            if(!File.Exists(path))
            {
                return string.Empty;
            }

            return string.Format("file://{0}", path); //NOTE: the url for file should start with "file://"
        }

        /// <summary>
        /// Lua scripts and tables load as TextAsset, while UI, GameObject and Atlas load as
        /// GameObject; unlisted values map to null.
        /// </summary>
        private System.Type GetType(ResType kType)
        {
            System.Type type = null;
            switch (kType)
            {
                case ResType.ResType_Lua: type = typeof(TextAsset); break;
                case ResType.ResType_Table: type = typeof(TextAsset); break;
                case ResType.ResType_Audio: type = typeof(AudioClip); break;
                case ResType.ResType_Texture: type = typeof(Texture); break;
                case ResType.ResType_UI: type = typeof(GameObject); break;
                case ResType.ResType_GameObject: type = typeof(GameObject); break;
                case ResType.ResType_Atlas: type = typeof(GameObject); break;
            }
            return type;
        }

        /// <summary>
        /// Shared asset types are returned as the cached object itself, so any change to one shows
        /// up for every user. UI and GameObject types are cloned on each call, so each caller owns
        /// its copy.
        /// </summary>
        private UnityEngine.Object DoInstantiate(ResType kType, UnityEngine.Object obj)
        {
            if (obj == null)
            {
                return null;
            }

            if (kType == ResType.ResType_Lua || kType == ResType.ResType_Table || kType == ResType.ResType_Audio || kType == ResType.ResType_Atlas || kType == ResType.ResType_Texture)
            {
                return obj;
            }

            return GameObject.Instantiate(obj);
        }

        /// <summary>
        /// A bundle that is already open is not loaded again. The Lua callback runs whether the
        /// load succeeded or failed, so it cannot tell the two apart.
        /// </summary>
        private IEnumerator DoPreLoad(string bundleName, object luaFunction)
        {
            if (!m_AssetBundleList.ContainsKey(bundleName))
            {
                string path = GetBundlePathForWWW(bundleName);
                WWW www = new WWW(path);
                yield return www;
                if (www.assetBundle != null)
                {
                    m_AssetBundleList.Add(bundleName, www.assetBundle);
                    // Dispose comes after the bundle is stored, so the bundle stays open in the
                    // list.
                    www.Dispose();
                    www = null;
                }
                else
                {
                    Logger.LogError(string.Format("Load Asset Bundle {0} failed.", bundleName));
                }
            }

            if (luaFunction != null)
            {
                LuaFunction f = (LuaFunction)luaFunction;
                f.Call();
            }
        }

        /// <summary>
        /// Creates a placeholder marked IsLoading before the async work starts, so concurrent
        /// DoLoadAsync calls for the same key wait for it instead of loading again. A key that is
        /// already present is only logged and left unchanged.
        /// </summary>
        private void AddResObj(string key)
        {
            if (m_ResObjList.ContainsKey(key))
            {
                Logger.LogError(string.Format("Key has been exist: {0}", key));
                return;
            }

            ResObjRef resObjRef = new ResObjRef();
            resObjRef.ResObj = null;
            resObjRef.IsLoading = true;
            resObjRef.Duration = HoldTime;
            m_ResObjList.Add(key, resObjRef);
        }

        /// <summary>
        /// Finishes an entry made by AddResObj, clearing IsLoading and restarting its hold time. If
        /// the entry was removed in the meantime, the result is not cached.
        /// </summary>
        private void CacheResObj(string key, UnityEngine.Object resObj)
        {
            ResObjRef resObjRef;
            if (m_ResObjList.TryGetValue(key, out resObjRef))
            {
                resObjRef.ResObj = resObj;
                resObjRef.IsLoading = false;
                resObjRef.Duration = HoldTime;
            }
        }

        /// <summary>
        /// A hit counts as a use and resets the hold time to HoldTime. The returned entry may still
        /// be loading, with a null ResObj.
        /// </summary>
        private ResObjRef LoadFromCache(string key)
        {
            ResObjRef resObjRef;
            if (m_ResObjList.TryGetValue(key, out resObjRef))
            {
                resObjRef.Duration = HoldTime;
                return resObjRef;
            }

            return null;
        }

        /// <summary>
        /// Synchronous cache lookup used by Load and CacheInstance. On a miss it reads the
        /// per-asset bundle and caches the result, but misses and failed reads are not cached, so
        /// they retry on every call.
        /// </summary>
        private UnityEngine.Object LoadFromCacheOrBundle(ResType kType, string resName)
        {
            string key = string.Format("{0}-{1}", kType.ToString(), resName).ToLower();
            ResObjRef resObjRef = LoadFromCache(key);
            if (resObjRef == null)
            {
                UnityEngine.Object resObj = LoadFromBundleImmediate(resName);
                if (resObj != null)
                {
                    AddResObj(key);
                    CacheResObj(key, resObj);
                }
                return resObj;
            }
            return resObjRef.ResObj;
        }

        /// <summary>
        /// Tries the pooled instance first, then the cache, then the per-asset bundle over WWW,
        /// then Resources. Each path calls onLoadFinished once, and failures pass null.
        /// </summary>
        private IEnumerator DoLoadAsync(ResType kType, string resName, OnLoadFinished onLoadFinished)
        {
            UnityEngine.Object resObj = null;
            string key = string.Format("{0}-{1}", kType.ToString(), resName).ToLower();
            // Only a pooled instance with exactly this type and name matches; it is returned as it
            // is, not cloned.
            GameObject cachedGO = LoadFormCachePool(key); 
            if (cachedGO != null)
            {
                if(onLoadFinished != null)
                {
                    onLoadFinished(cachedGO);
                }
                yield break;
            }

            ResObjRef resObjRef = LoadFromCache(key);
            if (ASSETBUNDLE_ENABLE)
            {
                if (resObjRef == null)
                {
                    string path = GetBundlePathForWWW(resName);
                    // If the bundle file is missing, nothing is added here and the Resources step
                    // below runs instead.
                    if (path != string.Empty)
                    {
                        // Registered before the first yield, so a second request made during the
                        // download sees IsLoading and waits.
                        AddResObj(key);

                        WWW www = new WWW(path);
                        yield return www;
                        AssetBundle bundle = www.assetBundle;
                        www.Dispose();
                        www = null;
                        if (bundle == null)
                        {
                            Logger.LogError(string.Format("Load bundle failed. {0}", resName));
                            // Marks the entry finished with a null object so that waiting
                            // coroutines stop polling.
                            CacheResObj(key, null);
                            if (onLoadFinished != null)
                            {
                                onLoadFinished(null);
                            }
                            yield break;
                        }

                        int index = resName.LastIndexOf("/");
                        // Strips the folder only when a name follows the last slash: "Char/Hero"
                        // loads the asset "Hero", while "Char/" is kept whole.
                        if (index >= 0 && index < resName.Length - 1)
                        {
                            resName = resName.Substring(index + 1);
                        }

                        AssetBundleRequest request = bundle.LoadAsync(resName, GetType(kType));
                        yield return request;
                        resObj = request.asset;
                        if (resObj == null)
                        {
                            Logger.LogError(string.Format("Load bundle main asset failed. {0}", resName));
                        }

                        CacheResObj(key, resObj);
                        // Unload(false) frees the bundle but keeps the loaded asset that the cache
                        // now holds.
                        bundle.Unload(false);
                        bundle = null;
                    }
                }
                else
                {
                    // Another coroutine is loading this key, so this one polls once per frame
                    // until it finishes. A cached failure yields null, and there is no retry until
                    // the entry expires.
                    while (resObjRef.IsLoading)
                    {
                        yield return null;
                    }
                    resObj = resObjRef.ResObj;
                }
            }

            // Reached when no entry existed and nothing came from a bundle. If a bundle was opened
            // but lacked the asset, AddResObj finds the existing key and only logs, and
            // CacheResObj then overwrites that entry with the Resources result.
            if (resObjRef == null && resObj == null)
            {
                AddResObj(key);
                AsyncOperation request = ResourcesLoadAsyncWrap(resName, kType);
                yield return request;
                if (request is ResourceRequest)
                {
                    ResourceRequest rr = request as ResourceRequest;
                    resObj = rr.asset;
                }
                else if (request is AssetBundleRequest)
                {
                    AssetBundleRequest ar = request as AssetBundleRequest;
                    resObj = ar.asset;
                }
                if (resObj == null)
                {
                    Logger.LogError(string.Format("Load resources async failed. {0}", resName));
                }
                CacheResObj(key, resObj);
            }
            else if (!ASSETBUNDLE_ENABLE && resObjRef != null)
            {
                while (resObjRef.IsLoading)
                {
                    yield return null;
                }
                resObj = resObjRef.ResObj;
            }

            UnityEngine.Object obj = DoInstantiate(kType, resObj);
            if (onLoadFinished != null)
            {
                onLoadFinished(obj);
            }
        }

        /// <summary>
        /// Reads the whole bundle file into memory, builds the bundle synchronously and returns its
        /// main asset. resName only forms the path and the messages; it does not select the asset.
        /// </summary>
        private UnityEngine.Object LoadFromBundleImmediate(string resName)
        {
            string pathBundle = GetBundlePath(resName);
            if (!File.Exists(pathBundle))
            {
                return null;
            }

            byte[] bytes = File.ReadAllBytes(pathBundle);
            AssetBundle bundle = AssetBundle.CreateFromMemoryImmediate(bytes);
            if (bundle == null)
            {
                Logger.LogError(string.Format("Create bundle failed. {0}", resName));
                return null;
            }

            UnityEngine.Object resObj = bundle.mainAsset;
            if (resObj == null)
            {
                Logger.LogError(string.Format("Load bundle main asset failed. {0}", resName));
            }

            // Unload(false) keeps the returned asset alive after the bundle is released.
            bundle.Unload(false);
            bundle = null;
            return resObj;
        }

        /// <summary>
        /// Scenes that load without opening Scenes.unity3d under UseAbMode.
        /// </summary>
        public string[] FilterScenes = { "Init", "Login", "Empty", "Dummy" };
        /// <summary>
        /// Full path of the shared scene bundle, set in Awake.
        /// </summary>
        string m_pathScenes;
    }
}
