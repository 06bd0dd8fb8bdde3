using System.Collections.Generic;
using UnityEngine;
using GameCore;

namespace BRAVANIA
{
    /// <summary>
    /// Keeps the tutorials and guides the player has gone through. Their progress lives in the
    /// account's tutorial info (key: tutorial or guide name, value: the step reached, "1" for a
    /// finished guide), which the core saves on the server. The tutorial list is the text file
    /// Tables/tutorial.txt, one tutorial name a line. A disabled manager starts no tutorial.
    /// clickDelayFrame is the number of frames a tutorial click waits before it passes on.
    /// </summary>
    public class TutorialManager : MonoBehaviour
    {
        public static TutorialManager Instance = null;
        public static string TutorialFile = "Tables/tutorial";

        public int clickDelayFrame = 1;

        private bool m_enabled = true;
        private List<string> m_tutorials = new List<string>();

        void Awake()
        {
            Instance = this;
        }

        void OnDestroy()
        {
            Instance = null;
        }

        public bool IsEnabled
        {
            get { return m_enabled; }
        }

        public List<string> Tutorials
        {
            get { return m_tutorials; }
        }

        public void Init()
        {
            m_enabled = PlayerPrefs.GetInt("TutorialEnable", 1) > 0;
            Reload(string.Empty, string.Empty);
        }

        /// <summary>
        /// Reads the tutorial list again. With a tutorial name and a step, that tutorial is also
        /// set back to the step, so it plays again from there.
        /// </summary>
        public void Reload(string name, string step)
        {
            m_tutorials.Clear();
            TextAsset asset = Resources.Load(TutorialFile, typeof(TextAsset)) as TextAsset;
            if (null != asset)
            {
                foreach (string line in asset.text.Split('\n'))
                {
                    string tutorial = line.Trim();
                    if (tutorial.Length > 0 && !tutorial.StartsWith("#"))
                    {
                        m_tutorials.Add(tutorial);
                    }
                }
            }
            if (!string.IsNullOrEmpty(name))
            {
                CAccount account = GetAccount();
                if (null != account)
                {
                    account.SetTutorialProgressInfo(name, step);
                }
            }
        }

        public void Enable(bool enable, bool save)
        {
            m_enabled = enable;
            if (save)
            {
                PlayerPrefs.SetInt("TutorialEnable", enable ? 1 : 0);
            }
        }

        /// <summary>
        /// isFinished true marks the guide as gone through, so it does not show again; false lets
        /// it show again.
        /// </summary>
        public void SetGuideStatus(string name, bool isFinished)
        {
            CAccount account = GetAccount();
            if (null == account)
            {
                return;
            }
            account.SetTutorialProgressInfo(name, isFinished ? "1" : "0");
        }

        public bool IsGuideFinished(string name)
        {
            CAccount account = GetAccount();
            if (null == account)
            {
                return false;
            }
            string value;
            return account.GetTutorialProgressInfo().m_oprogress.TryGetValue(name, out value) && value == "1";
        }

        private CAccount GetAccount()
        {
            CCore core = CSingletonCore.Instance().Core;
            return null != core ? core.Account : null;
        }
    }
}
