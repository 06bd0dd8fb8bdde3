/*
 * Boots the game client and then serves as its shared hub for platform, UI and settings helpers.
 * Awake publishes the singleton and finds the UI roots, and Start runs InitClient. InitClient adds
 * the manager components, loads saved settings, waits for resource unzipping if needed, then runs
 * an auto patch. Its completion callback either finishes first-time setup by creating the Lua
 * manager, which lets Update start pumping input, Lua and the game core, or continues a Login
 * request, possibly rebuilding the core through StartCore. The remaining public methods are
 * utilities for the wait dialog, alerts, network state, preferences and app exit.
 */
using System.IO;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using LuaInterface;

namespace BRAVANIA 
{
    public class Client : MonoBehaviour
    {
        public readonly static string Version = "1.1.0";
        public static string AppVersion = "1.1.0";
        public static string ResVersion = "000000";
        /// <summary>
        /// Minutes, not seconds: Login multiplies this by 60, so the default 5 skips a new patch
        /// for 300 seconds after the last one.
        /// </summary>
        public static float AutoUpdateInterval = 5.0f;

        /// <summary>
        /// When true, StartReadTable loads only a fixed subset of tables at startup; the rest can
        /// be loaded later through ReadAllTable.
        /// </summary>
        public static bool TableOpt = true;
        public static bool IsYueyu = true;
        public static bool IsTencent = false;
        public static bool IsXiaomi = false;

        public readonly static int AnimationFrame = 30;

        public static float WaitDlgDelay0 = 3.0f;
        public static float WaitDlgDelay1 = 8.0f;
        public static float WaitDlgDelay2 = 3.0f;

        public static string WaitDlgMsg1 = string.Empty;
        public static string WaitDlgMsg2 = string.Empty;

        /// <summary>
        /// Only ShowWaitDlg checks this flag; the delayed path in StartShowWaitDlg shows the dialog
        /// regardless of it.
        /// </summary>
        public static bool AllowShowWaitDlg = true;
        public bool EnableNoticeMassage = true;
		public bool ShowHeadVIP = true;

        /// <summary>
        /// Set in Awake; other classes reach the running client through this.
        /// </summary>
        public static Client Instance;
        public static UI.IUIProxy UIProxy;

        public GameObject UIRoot;
        public GameObject UIAttach;
        public GameObject UIHUD;
        public Camera UICamera;

        public int FirstDate = 0;
        private GameObject m_loadingUI = null;
        private GameObject m_coverPageUI = null;
        private bool m_isServerTimeout = false;

        private GameObject m_waitDlg = null;
        private GameObject m_waitDlgMsg = null;
        private bool m_isWaitDlgPending = false;

        private GameObject m_exitAppDlg = null;

        /// <summary>
        /// Set true while StartCore initializes the core, which freezes m_coreTime in Update and
        /// passes the flag to ProcessMsg.
        /// </summary>
        public bool DisableCore = false;
        /// <summary>
        /// Core clock in seconds; Update sends it to the core as whole milliseconds.
        /// </summary>
        private float m_coreTime = 0f;
        private LuaScriptMgr m_luaMgr = null;
        /// <summary>
        /// Stays false until the first successful patch creates the Lua manager; until then Update
        /// only ticks HttpDownload.
        /// </summary>
        private bool m_isInitialized = false;
        /// <summary>
        /// Lua callback held while a Login-triggered patch is running, consumed by
        /// OnAutoPatchCompleted.
        /// </summary>
        private LuaFunction m_loginCallback = null;
        private bool m_isProcessLogin = false;
        /// <summary>
        /// Realtime of the last patch completion, success or failure; Login compares against it to
        /// decide whether to patch again.
        /// </summary>
        private float m_lastPatchTime = 0f;
        private CTableMgr m_oTableMgr = null;
        /// <summary>
        /// Button index from the native alert; -1 means no answer yet.
        /// </summary>
        private int m_alterIndex = -1;

        private bool m_isAssetsReady = false;

        /// <summary>
        /// Bundles the five arguments of DelayShowWaitDlg so they can be passed as the single
        /// object StartCoroutine accepts with a method name.
        /// </summary>
        private struct WaitDlgParam
        {
            public float Delay0;
            public float Delay1;
            public float Delay2;
            public string Msg1;
            public string Msg2;
        }

        private int m_screenWidth = Screen.width;
        private int m_screenHeight = Screen.height;

        void Awake()
        {
            // Set first, because components added later in InitClient may read Client.Instance.
            Instance = this;

            UIProxy = gameObject.AddComponent("UIProxy") as UI.IUIProxy;

            // Requires objects tagged UIRoot and UICamera, and children named UIAttach and "Panel
            // - HUD"; if any is missing, Find or the .gameObject access throws and the client
            // never starts.
            UIRoot = GameObject.FindGameObjectWithTag("UIRoot");
            UIAttach = UIRoot.transform.Find("UIAttach").gameObject;
            UIAttach.AddComponent("UISpeechRecognition");
            UIHUD = UIRoot.transform.Find("Panel - HUD").gameObject;
            UICamera = GameObject.FindGameObjectWithTag("UICamera").GetComponent<Camera>();

            // Keeps both the client and the UI hierarchy alive across scene loads, so the
            // singleton and the UI references stay valid.
            GameObject.DontDestroyOnLoad(transform.gameObject);
            GameObject.DontDestroyOnLoad(UIRoot);
        }

        void Start()
        {
            SetResolution();

            StartCoroutine(InitClient());
        }

        void Update()
        {
            // Ticked before the initialization guard, so it keeps running throughout the startup
            // sequence.
            HttpDownload.Instance.Update();

            if(!m_isInitialized)
            {
                return;
            }
            
            BRAVANIAInput.Update();

            if (m_luaMgr != null)
            {
                m_luaMgr.Update();
            }
            // While DisableCore is true the clock stops but ProcessMsg is still called each frame
            // with the flag. Example: m_coreTime of 2.5 seconds is sent as 2500.
            if (GameCore.CSingletonCore.Instance().Core != null)
            {
                if(!DisableCore)
                {
                    m_coreTime += Time.deltaTime;
                }
                GameCore.CSingletonCore.Instance().ProcessMsg((uint)(m_coreTime * 1000), DisableCore);
            }
        }

        void OnDestroy()
        {
            // Shutdown order: stop downloads, close the core session, then release the Lua state.
            HttpDownload.Instance.Enable = false;
            DestroyCore();
            if (m_luaMgr != null)
            {
                m_luaMgr.Destroy();
            }
        }

        void OnApplicationPause(bool paused) {
            // Clears held input so touches in progress before the pause are not carried over; on
            // resume the resolution is reapplied.
            BRAVANIAInput.Reset();
            
            if (m_luaMgr != null)
            {
                m_luaMgr.ApplicationPause(paused);
            }

            if (!paused)
            {
                SetResolution();
            }
        }

        private void SetResolution()
        {
        }

        /// <summary>
        /// Spreads startup over several frames with yield return null so the loading screen can
        /// render between the heavier steps.
        /// </summary>
        private IEnumerator InitClient()
        {
            Logger.Log("Initialize start...");

            // Added first because ResMgr.Instance.IsReady is checked further down.
            gameObject.AddComponent<ResMgr>();

            GameObject loadingUI = ShowLoadingUI();
            UIProxy.SetLabelText(loadingUI.transform.Find("Tips").gameObject, MultiLang.GetText("遊戲初始化..."));

            ShowCoverPage();

            yield return null;

            gameObject.AddComponent<RoleLoader>();
            gameObject.AddComponent<FxManager>();
            gameObject.AddComponent<AudioManager>();
            gameObject.AddComponent<CommandManager>();
            gameObject.AddComponent<MessageHandler>();
            gameObject.AddComponent<TimeManager>();
            gameObject.AddComponent<CameraManager>();
            gameObject.AddComponent<StoryPlayer>();
            gameObject.AddComponent<TutorialManager>();
            gameObject.AddComponent<PaymentPlugin>();

            // The first-launch stamp is packed as year*372 + month*31 + day. Month*31 + day ranges
            // from 32 to 403, always below the 404 minimum added by the next year, so later days
            // always give larger values. It is written only once, when the key is absent or 0.
            FirstDate = PlayerPrefs.GetInt("RegistDate", 0);
            if (FirstDate == 0)
            {
                FirstDate = System.DateTime.Now.Year * 12 * 31 + System.DateTime.Now.Month * 31 + System.DateTime.Now.Day;
                PlayerPrefs.SetInt("RegistDate", FirstDate);
            }

            // Each switch is stored as an int with a default of 1, so an unset preference means
            // on; the volumes default to full.
            ShowHeadVIP = PlayerPrefs.GetInt("ShowHeadVIP", 1) > 0;
			EnableNoticeMassage = PlayerPrefs.GetInt("NoticeMassage", 1) > 0;
            FxManager.Instance.Enable = PlayerPrefs.GetInt("FX_ON_OFF", 1) > 0;
            RoleSkill.EnableCameraFx = PlayerPrefs.GetInt("USFX_ON_OFF", 1) > 0;
            AudioManager.Instance.Sound = PlayerPrefs.GetInt("SOUND_ON_OFF", 1) > 0;
            AudioManager.Instance.Music = PlayerPrefs.GetInt("MUSIC_ON_OFF", 1) > 0;
            AudioManager.Instance.MusicVolume = PlayerPrefs.GetFloat("MusicVolume", 1.0f);
            AudioManager.Instance.SoundVolume = PlayerPrefs.GetFloat("SoundVolume", 1.0f);

            yield return null;


            // Read one frame after PaymentPlugin was added, since these flags depend on its
            // OperatingSystem and ChannelID values.
            IsYueyu = PaymentPlugin.OperatingSystem == 1;
            IsTencent = PaymentPlugin.ChannelID == "msdk";
            IsXiaomi = PaymentPlugin.ChannelID == "xiaomi";

            Logger.Log("OperatingSystem: {0}", PaymentPlugin.OperatingSystem);
            Logger.Log("ChannelID: {0}", PaymentPlugin.ChannelID);
            gameObject.AddComponent<AutoPatch>();

            yield return null;
            
            // If local resources are missing, the Android activity's Unzip method extracts them
            // into persistentDataPath. The coroutine then polls m_isAssetsReady each frame until
            // OnAssetsReady sets it; if that never happens, startup waits here indefinitely.
            if (!ResMgr.Instance.IsReady())
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                if( null == jc)
                {
                    Logger.LogError("AndroidJavaClass error.");
                    yield break;
                }
                AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
                if (null == activity)
                {
                    Logger.LogError("AndroidJavaObject error.");
                    yield break;
                }
                Logger.Log("Unzip resources begin.");
                m_isAssetsReady = false;
                activity.Call("Unzip", Application.persistentDataPath);
                while (!m_isAssetsReady)
                {
                    yield return null;
                }
                Logger.Log("Unzip resources end.");
                yield return null;
            }

            // Clearing the login state makes OnAutoPatchCompleted take its first-time branch and
            // create the Lua manager.
            m_isProcessLogin = false;
            m_loginCallback = null;
            AutoPatch.Instance.Patch(new CompleteCallback(OnAutoPatchCompleted));
        }

        /// <summary>
        /// Called after every patch attempt. During a Login it either rebuilds the core with the
        /// new data and defers the callback to StartCore, or calls the callback directly when
        /// patching is allowed. Otherwise the callback is cleared without being called. Outside a
        /// Login, success creates and starts the Lua manager and marks the client initialized.
        /// Failure opens the retry popup, which leaves the login state untouched so a later success
        /// still completes it.
        /// </summary>
        private void OnAutoPatchCompleted(bool result, bool isUpdateData, string msg)
        {
            m_lastPatchTime = Time.realtimeSinceStartup;
            if (result)
            {
                if (m_isProcessLogin && m_loginCallback != null)
                {
                    if (isUpdateData)
                    {
                        m_luaMgr.ReloadGlobalLua();
                        InitCore(m_loginCallback);
                    }
                    else if (AutoPatch.Instance.AllowPatch)
                    {
                        m_loginCallback.Call();
                    }
                    m_isProcessLogin = false;
                    m_loginCallback = null;
                }
                else
                {
                    m_luaMgr = new LuaScriptMgr();
                    m_luaMgr.Start();

                    m_isInitialized = true;
                    Logger.Log("Initialize end...");
                }
            }
            else
            {
                RetryAutoPatch(msg);
            }
        }

        /// <summary>
        /// Rebuilds the game core behind the cover page and loading bar. Tables take the first 50%
        /// of the bar and core Init the next 40%, and the bar reaches 100% once the managers are
        /// initialized. The Lua onFinish runs last, after the loading UI is gone.
        /// </summary>
        private IEnumerator StartCore(LuaFunction onFinish)
        {
            ShowCoverPage();
            GameObject loadingUI = ShowLoadingUI();
            GameObject progressBar = loadingUI.transform.Find("Background/ProgressBar").gameObject;
            GameObject tipLabel = loadingUI.transform.Find("Tips").gameObject;

            yield return null;
            UIProxy.SetLabelText(tipLabel, MultiLang.GetText("努力載入中..."));
            UIProxy.SetProgressValue(progressBar, 0f);
            yield return null;

            m_isServerTimeout = false;
            // Keeps Update from advancing the core clock while the core is being rebuilt; it is
            // reset to Time.time just below.
            DisableCore = true;

            float coreInitProgress = 0f;
            float coreInitCounter = 0f;

            GameCore.CSingletonCore.Instance().IsSimulator = false;
            m_coreTime = Time.time;

            m_oTableMgr = new CTableMgr();
            string platform = IsAndroid() ? "and" : "ios";
            m_oTableMgr.Init(string.Empty, CoreCallBack.Instance, false, platform, false);
            coreInitProgress = 0f;
            // Seven is the number of yields in StartReadTable, so the table phase fills exactly
            // half the bar. Example: after 3 steps the bar shows 0.5*3/7, about 0.21.
            coreInitCounter = 7f;
            IEnumerator itor = StartReadTable(m_oTableMgr);
            while (itor.MoveNext())
            {
                yield return itor.Current;
                coreInitProgress++;
                UIProxy.SetProgressValue(progressBar, 0.5f * Mathf.Min(1, coreInitProgress / coreInitCounter));
            }

            // The core's Init is itself an iterator; each step it yields is forwarded to Unity and
            // advances the bar.
            IEnumerator it = GameCore.CSingletonCore.Instance().Init(m_oTableMgr, string.Empty, CoreCallBack.Instance,
                (uint)(Time.time * 1000), false, false);
            coreInitProgress = 0f;
            // The bar goes from 0.5 toward 0.9 over eight steps; Mathf.Min caps the value at 0.9
            // if Init yields more than eight times.
            coreInitCounter = 8f;
            while (it.MoveNext())
            {
                yield return it.Current;
                coreInitProgress++;
                UIProxy.SetProgressValue(progressBar, 0.5f + 0.4f * Mathf.Min(1, coreInitProgress / coreInitCounter));
            }
            yield return null;

            DisableCore = false;

            yield return null;

            // Run after DisableCore is cleared so these managers start against a running core.
            MessageHandler.Instance.Init(GameCore.CSingletonCore.Instance().Core);
            TutorialManager.Instance.Init();
            ServerManager.Instance.Init();

            UIProxy.SetProgressValue(progressBar, 1f);

            UIProxy.OnCoreInitialzed();
            yield return null;
            DestroyLoadingUI();
            DestroyCoverPage();

            yield return null;

            if (onFinish != null)
            {
                onFinish.Call();
            }
        }

        /// <summary>
        /// Loads the first six tables one per frame, then five more together, for seven yields in
        /// total, which matches the counter in StartCore.
        /// </summary>
        private IEnumerator StartReadTable(CTableMgr tableMgr)
        {
            tableMgr.TaskTable.RealLoad();
            yield return null;
            tableMgr.BaseItemTable.RealLoad();
            yield return null;
            tableMgr.MapCfgTable.RealLoad();
            yield return null;
            tableMgr.ShopGoodsTable.RealLoad();
            yield return null;
            tableMgr.MeridianTable.RealLoad();
            yield return null;
            tableMgr.DropTable.RealLoad();
            yield return null;
            tableMgr.EquipTable.RealLoad();
            tableMgr.BiaoCheTable.RealLoad();
            tableMgr.ShopRefreshTable.RealLoad();
            tableMgr.TowersLayerPrizeTable.RealLoad();
            tableMgr.KungfuTable.RealLoad();
            yield return null;

            if (!TableOpt)
            {
                tableMgr.RealLoadAll();
            }
        }

        /// <summary>
        /// Needs StartCore to have created m_oTableMgr first; before that the field is null.
        /// </summary>
        public void ReadAllTable()
        {
            m_oTableMgr.RealLoadAll();
        }

        /// <summary>
        /// Safe to call when no core exists; InitCore calls it first so a rebuild always starts
        /// from a shut-down core.
        /// </summary>
        private void DestroyCore()
        {
            if (GameCore.CSingletonCore.Instance().Core != null)
            {
                GameCore.CSingletonCore.Instance().Core.CloseSession();
                GameCore.CSingletonCore.Instance().UnInit();
            }
        }

        /// <summary>
        /// Shows a popup with the failure message and only its close button visible. Closing it
        /// destroys the popup and starts a new patch, so the cycle repeats until a patch succeeds.
        /// </summary>
        private void RetryAutoPatch(string msg)
        {
            GameObject ui = UIProxy.AttachtUI("UI/UI_Popups");
            ui.SetActive(true);

            GameObject lbTopic = ui.transform.Find("Panel/Title/Text").gameObject;
            GameObject lbMessage = ui.transform.Find("Panel/Info/Text").gameObject;
            UIProxy.SetLabelText(lbTopic, MultiLang.GetText("系統消息"));
            UIProxy.SetLabelText(lbMessage, MultiLang.GetTextF("[5A3D22]{0}，是否重試？[-]", msg));

            GameObject btnOK = ui.transform.Find("Panel/N_bnOK").gameObject;
            GameObject btnCancel = ui.transform.Find("Panel/N_bnCancel").gameObject;
            GameObject btnClose = ui.transform.Find("Panel/N_bnOK2").gameObject;
            btnOK.SetActive(false);
            btnCancel.SetActive(false);
            btnClose.SetActive(true);

            UIProxy.RegisterClickEvent(btnClose, (go) => 
            {
                GameObject.Destroy(ui);
                AutoPatch.Instance.Patch(new CompleteCallback(OnAutoPatchCompleted));
            });
        }

        /// <summary>
        /// Sets the flag that the unzip wait loop in InitClient polls each frame.
        /// </summary>
        private void OnAssetsReady()
        {
            m_isAssetsReady = true;
        }

        /// <summary>
        /// Resets the answer to -1 before opening the native alert; callers poll GetAlertOption
        /// until the callback stores the chosen index.
        /// </summary>
        public void ShowAlertView(string title, string content)
        {
            m_alterIndex = -1;
            PaymentPlugin.ShowAlert(title, content, (index) =>
                {
                    m_alterIndex = index;
                }
            );
        }

        public LuaScriptMgr LuaMgr
        {
            get
            {
                return m_luaMgr;
            }
        }

        /// <summary>
        /// Plain flag that StartCore clears on every core start.
        /// </summary>
        public bool IsTimeout
        {
            get
            {
                return this.m_isServerTimeout;
            }
            set
            {
                this.m_isServerTimeout = value;
            }
        }

        public bool IsIphone()
        {
            return Application.platform == RuntimePlatform.IPhonePlayer;
        }

        public bool IsAndroid()
        {
            return Application.platform == RuntimePlatform.Android;
        }

        /// <summary>
        /// Creates the loading UI at most once; later calls return the same object until
        /// DestroyLoadingUI clears it.
        /// </summary>
        public GameObject ShowLoadingUI()
        {
            if (m_loadingUI != null)
            {
                return m_loadingUI;
            }
            m_loadingUI = UIProxy.AttachtUI("UI/Standalone/UI_Loading", UIRoot);
            return m_loadingUI;
        }

        public void DestroyLoadingUI()
        {
            if (m_loadingUI != null)
            {
                GameObject.Destroy(m_loadingUI);
                m_loadingUI = null;
            }
        }

        public void ShowCoverPage()
        {
            if (m_coverPageUI == null)
            {
                m_coverPageUI = UIProxy.AttachtUI("UI/Standalone/UI_CoverPage", UIRoot);
            }
        }

        public void DestroyCoverPage() 
        {
            if (m_coverPageUI != null)
            {
                GameObject.Destroy(m_coverPageUI);
                m_coverPageUI = null;
            }
        }

        /// <summary>
        /// Ignores calls while a login patch is already running. If the last patch ended less than
        /// AutoUpdateInterval minutes ago and patching is allowed, it calls onFinish at once.
        /// Otherwise it stores the callback and starts a patch, and OnAutoPatchCompleted finishes
        /// the login.
        /// </summary>
        public void Login(LuaFunction onFinish)
        {
            if (m_isProcessLogin)
            {
                return;
            }
            if ((Time.realtimeSinceStartup - m_lastPatchTime < AutoUpdateInterval * 60f) && AutoPatch.Instance.AllowPatch)
            {
                onFinish.Call();
                return;
            }

            m_loginCallback = onFinish;
            m_isProcessLogin = true;
            AutoPatch.Instance.Patch(new CompleteCallback(OnAutoPatchCompleted));
        }

        /// <summary>
        /// Tears down any running core before starting StartCore, so calling it twice rebuilds
        /// rather than stacking cores.
        /// </summary>
        public void InitCore(LuaFunction onFinish)
        {
            DestroyCore();
            StartCoroutine(StartCore(onFinish));
        }

        /// <summary>
        /// Shows the dialog now and cancels any pending delayed show. Stopping by name works
        /// because DelayShowWaitDlg starts the coroutine by name.
        /// </summary>
        public void ShowWaitDlg(string message)
        {
            if (null == m_waitDlg)
            {
                CreateWaitDlg();
            }

            m_isWaitDlgPending = false;
            StopCoroutine("StartShowWaitDlg");

            UIProxy.SetLabelText(m_waitDlgMsg, message);
            m_waitDlg.SetActive(true && AllowShowWaitDlg);
        }

        public void HideWaitDlg()
        {
            if (null != m_waitDlg)
            {
                m_isWaitDlgPending = false;
                StopCoroutine("StartShowWaitDlg");
                m_waitDlg.SetActive(false);
            }
        }

        /// <summary>
        /// Ignored while a delayed show is already pending. Example with delays 3, 8 and 3: msg1
        /// appears at 3 seconds, switches to msg2 at 11 seconds, and the dialog hides at 14
        /// seconds.
        /// </summary>
        public void DelayShowWaitDlg(float delay0, string msg1, float delay1, string msg2, float delay2)
        {
            if (m_isWaitDlgPending)
            {
                return;
            }

            if (null == m_waitDlg)
            {
                CreateWaitDlg();
            }

            WaitDlgParam param;
            param.Delay0 = delay0;
            param.Delay1 = delay1;
            param.Delay2 = delay2;
            param.Msg1 = msg1;
            param.Msg2 = msg2;
            
            m_isWaitDlgPending = true;
            StartCoroutine("StartShowWaitDlg", param);
        }

        public int GetAlertOption()
        {
            return m_alterIndex;
        }

        /// <summary>
        /// Created hidden; both show paths activate it when needed.
        /// </summary>
        private void CreateWaitDlg()
        {
            m_waitDlg = UIProxy.AttachtUI("UI/Widget/UI_Waiting", UIRoot);
            m_waitDlgMsg = m_waitDlg.transform.Find("Text").gameObject;
            m_waitDlg.SetActive(false);
        }

        /// <summary>
        /// The pending flag is cleared only when the full sequence ends or when ShowWaitDlg or
        /// HideWaitDlg stops it.
        /// </summary>
        private IEnumerator StartShowWaitDlg(WaitDlgParam param)
        {
            yield return new WaitForSeconds(param.Delay0);
            m_waitDlg.SetActive(true);
            UIProxy.SetLabelText(m_waitDlgMsg, param.Msg1);
            yield return new WaitForSeconds(param.Delay1);
            UIProxy.SetLabelText(m_waitDlgMsg, param.Msg2);
            yield return new WaitForSeconds(param.Delay2);
            m_isWaitDlgPending = false;
            m_waitDlg.SetActive(false);
        }

        public void ClearMemory()
        {
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }

        public void ReloadLua(string luaFilename)
        {
            if (m_luaMgr != null)
            {
                m_luaMgr.DoFile(luaFilename);
            }
        }

        /// <summary>
        /// The default argument is computed on every call, which reseeds UnityEngine.Random even
        /// when a name is stored, and the generated name is not saved.
        /// </summary>
        public string GetUserName()
        {
            return PlayerPrefs.GetString("UserName", RandomUserName());
        }

        public void SetUserName(string userName)
        {
            PlayerPrefs.SetString("UserName", userName);
        }

        public string RandomUserName()
        {
            long ticks = System.DateTime.Now.Ticks;        
            // Folds the 64-bit tick count into an int seed by OR-ing its low 32 bits with the
            // remaining high bits.
            Random.seed = (int)((ticks & 0xffffffffL) | (ticks >> 32));
            // The integer Range excludes its upper bound, so names run from 1 to 9999999.
            return Random.Range(1, 10000000).ToString();
        }

        public System.TimeSpan GetTimeSpan(System.DateTime start, System.DateTime end)
        {
            return end - start;
        }

        /// <summary>
        /// Matches the screen ratio within 0.001: 16:9 gives 0 (for example 1920x1080), 16:10 gives
        /// 1, 4:3 gives 2, and any other ratio gives 3, such as 2340x1080 at about 2.17.
        /// </summary>
        public int GetAspect()
        {
            float aspect = (float)Screen.width / Screen.height;
            if (Mathf.Abs(aspect - 16f / 9f) < 0.001f)
            {
                return 0;
            }
            else if (Mathf.Abs(aspect - 16f / 10f) < 0.001f)
            {
                return 1;
            }
            else if (Mathf.Abs(aspect - 4f / 3f) < 0.001f)
            {
                return 2;
            }
            else
            {
                return 3;
            }
        }

        /// <summary>
        /// Wi-Fi via LAN gives 1. Otherwise the plugin's nonzero network status is used as is.
        /// Otherwise a carrier connection gives 2, and no connection gives 0.
        /// </summary>
        public int GetNetworkReachability()
        {
            // 1 WIFI
            if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
            {
                return 1;
            }
            int netType = 0;
            netType = PaymentPlugin.GetNetworkStatus();
            if (0 != netType)
            {
                return netType;
            }

            if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
            {
                return 2;
            }
            return 0;
        }

        /// <summary>
        /// Maps the codes from GetNetworkReachability; any value other than 1 to 4 returns "NO".
        /// </summary>
        public string GetNetworkDesc(int nt)
        {
            if (nt == 1)
            {
                return "WIFI";
            }
            else if (nt == 2)
            {
                return "2G";
            }
            else if (nt == 3)
            {
                return "3G";
            }
            else if (nt == 4)
            {
                return "4G";
            }
            return "NO";
        }

        public void PlayVideo(string path)
        {
            // The path is relative to the Res folder under persistentDataPath; nothing plays if
            // the file is absent.
            string fullPath = string.Format("{0}/Res/{1}", Application.persistentDataPath, path);
            if (File.Exists(fullPath))
            {
                Handheld.PlayFullScreenMovie("file://" + fullPath, Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFit);
            }
        }

        /// <summary>
        /// Opens the exit confirmation once; while it exists, further calls do nothing. Confirming
        /// resets input and pauses Lua before quitting, and cancelling destroys the dialog so the
        /// next call builds it again.
        /// </summary>
        public void ExitApp()
        {
            if(null == m_exitAppDlg)
            {
                m_exitAppDlg = UIProxy.AttachtUI("UI/Widget/UI_ExitGame", UIRoot);
                UIProxy.RegisterClickEvent(m_exitAppDlg.transform.Find("Item/Item_info/Info/bn01").gameObject, (_) =>
                    {
                        BRAVANIAInput.Reset();
                        if (m_luaMgr != null)
                        {
                            m_luaMgr.ApplicationPause(true);
                        }                 
                        Application.Quit();
                    }
                );
                UIProxy.RegisterClickEvent(m_exitAppDlg.transform.Find("Item/Item_info/Info/bn02").gameObject, (_) =>
                    {
                        Destroy(m_exitAppDlg);
                        m_exitAppDlg = null;
                    }
                );
            }
        }

        public void SetKey(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
        }

        public int GetKey(string key)
        {
        	return PlayerPrefs.GetInt(key, 0);
        }

        /// <summary>
        /// True while the key is unset or 0; CancelFirstNotice stores 1, so the notice shows only
        /// until it is dismissed.
        /// </summary>
        public bool IsShowFirstNotice(string key)
        {
            return 0 == GetKey(key);
        }

        public void CancelFirstNotice(string key)
        {
            SetKey(key, 1);
        }
    }
}
