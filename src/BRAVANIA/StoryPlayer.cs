/*
 * Stories are parsed on the first HasStory or Play into a map from story name to its lines in file
 * order. Play stops any running story, opens the UI, sends its clicks to Next and shows the first
 * line. Next advances the index and calls Stop past the last line. Stop releases the core only
 * when this play paused it, so m_pauseCore pairs each DisableCore set with its clear.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BRAVANIA
{
    /// <summary>
    /// Plays the dialogue stories named by the core's chat messages and the console's "story"
    /// command. The story file Tables/story.txt holds one line of dialogue a row:
    /// "story&lt;TAB&gt;speaker&lt;TAB&gt;text", the rows of a story in the order they are spoken.
    /// A playing story shows its lines one by one in UI/Widget/UI_Story (children Name and Text);
    /// a click on it shows the next line, and after the last one it closes. With pauseCore set,
    /// the battle is held while the story plays.
    /// </summary>
    public class StoryPlayer : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake and cleared in OnDestroy.
        /// </summary>
        public static StoryPlayer Instance = null;
        /// <summary>
        /// A Resources path, given without the file extension.
        /// </summary>
        public static string StoryFile = "Tables/story";
        public static string StoryUI = "UI/Widget/UI_Story";

        private struct StoryLine
        {
            public string Speaker;
            public string Text;
        }

        /// <summary>
        /// Null until first loaded; a reload always replaces it, with an empty map when the file is
        /// missing, so later lookups just fail instead of reloading.
        /// </summary>
        private Dictionary<string, List<StoryLine>> m_stories = null;
        private List<StoryLine> m_playing = null;
        private string m_playingName = string.Empty;
        private int m_lineIndex = 0;
        private bool m_pauseCore = false;
        private GameObject m_ui = null;

        void Awake()
        {
            Instance = this;
        }

        void OnDestroy()
        {
            Instance = null;
        }

        public bool IsPlaying
        {
            get { return null != m_playing; }
        }

        public bool HasStory(string name)
        {
            if (null == m_stories)
            {
                ReloadStoryFile();
            }
            return !string.IsNullOrEmpty(name) && m_stories.ContainsKey(name);
        }

        public bool ReloadStoryFile()
        {
            m_stories = new Dictionary<string, List<StoryLine>>();
            TextAsset asset = Resources.Load(StoryFile, typeof(TextAsset)) as TextAsset;
            if (null == asset)
            {
                Logger.LogWarning("Story file not found: {0}", StoryFile);
                return false;
            }
            foreach (string line in asset.text.Split('\n'))
            {
                // TrimEnd drops the carriage return of CRLF files; "intro<TAB>Hero<TAB>Hello"
                // becomes story intro, speaker Hero, text Hello, and columns past the third are
                // ignored.
                string[] cols = line.TrimEnd('\r').Split('\t');
                if (cols.Length < 3 || cols[0].Length == 0 || cols[0].StartsWith("#"))
                {
                    continue;
                }
                List<StoryLine> story;
                if (!m_stories.TryGetValue(cols[0], out story))
                {
                    story = new List<StoryLine>();
                    m_stories.Add(cols[0], story);
                }
                // Rows of the same story append to one list, so they need not be adjacent; their
                // file order is the order they are spoken.
                story.Add(new StoryLine { Speaker = cols[1], Text = cols[2] });
            }
            return true;
        }

        public bool Play(string name, bool pauseCore)
        {
            if (null == m_stories)
            {
                ReloadStoryFile();
            }
            List<StoryLine> story;
            if (string.IsNullOrEmpty(name) || !m_stories.TryGetValue(name, out story) || story.Count == 0)
            {
                Logger.LogWarning("Story not found: {0}", name);
                return false;
            }
            // The old story is stopped before the fields are overwritten, so its UI is destroyed
            // and its own pause released using its m_pauseCore.
            Stop();

            m_playing = story;
            m_playingName = name;
            m_lineIndex = 0;
            m_pauseCore = pauseCore;
            if (m_pauseCore && null != Client.Instance)
            {
                Client.Instance.DisableCore = true;
            }
            m_ui = Client.UIProxy.AttachtUI(StoryUI, Client.Instance.UIRoot);
            if (null != m_ui)
            {
                // A click anywhere on the story UI advances one line.
                Client.UIProxy.RegisterClickEvent(m_ui, (go) => Next());
            }
            ShowLine();
            // The story name is reported to the account only when both the core and its account
            // exist.
            if (null != GameCore.CSingletonCore.Instance().Core && null != GameCore.CSingletonCore.Instance().Core.Account)
            {
                GameCore.CSingletonCore.Instance().Core.Account.SendStoryLogInfo(name);
            }
            return true;
        }

        public void Next()
        {
            if (null == m_playing)
            {
                return;
            }
            m_lineIndex++;
            if (m_lineIndex >= m_playing.Count)
            {
                Stop();
                return;
            }
            ShowLine();
        }

        public void Stop()
        {
            if (null == m_playing)
            {
                return;
            }
            m_playing = null;
            m_playingName = string.Empty;
            if (null != m_ui)
            {
                Destroy(m_ui);
                m_ui = null;
            }
            if (m_pauseCore && null != Client.Instance)
            {
                Client.Instance.DisableCore = false;
            }
            m_pauseCore = false;
        }

        private void ShowLine()
        {
            // Without a UI the story still advances through Next but shows nothing.
            if (null == m_ui)
            {
                return;
            }
            StoryLine line = m_playing[m_lineIndex];
            Transform speaker = m_ui.transform.Find("Name");
            Transform text = m_ui.transform.Find("Text");
            if (null != speaker)
            {
                // Speaker and text are looked up through MultiLang.GetText before they are shown.
                Client.UIProxy.SetLabelText(speaker.gameObject, MultiLang.GetText(line.Speaker));
            }
            if (null != text)
            {
                Client.UIProxy.SetLabelText(text.gameObject, MultiLang.GetText(line.Text));
            }
        }
    }
}
