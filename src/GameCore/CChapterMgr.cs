/*
 * Builds a per-difficulty table of campaign chapters from the chapter config, checks that each
 * difficulty holds a gapless run of chapter IDs, and then answers lookups by chapter ID and
 * difficulty. Init must run first, because every other member reads the nested list it fills.
 * Missions are attached afterwards, one map ID at a time through AddMission, which also records
 * which chapter owns each map so that GetChapterByMapID can answer the reverse lookup. Chapter IDs
 * and difficulties are 1-based throughout, while the lists underneath are 0-based.
 */
using System.Collections.Generic;
using System.Linq;

namespace GameCore
{
    public class CChapterMgr
	{
		/// <summary>
		/// The core is kept only to reach the config tables when Init runs.
		/// </summary>
		public CChapterMgr(CCore pCore)
		{
			this.m_pCore = pCore;
		}
		/// <summary>
		/// Returns false on the first bad row or failed check, after logging it, and leaves
		/// whatever was already placed in the table.
		/// </summary>
		public bool Init()
		{
            // Rows come back keyed and ordered by their line in the file, so the logged Row is
            // that key.
            SortedDictionary<uint, CampaignChapter> allChapter = this.m_pCore.TableMgr.ChapterCfgTable.GetAllTableCfgSortByLine();
            foreach (var item in allChapter)
            {
                CampaignChapter Chapter = item.Value;
                if (Chapter.ID == 0)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("CChapterMgr::_LoadChapters, Load {0} Fail! Row:{1}, ID is error!", this.m_pCore.TableMgr.ChapterCfgTable.GetFileName(), item.Key);
                    return false;
                }

                // Grows the outer list until it has a slot for this difficulty. For example, on an
                // empty table a row with Difficulty 2 and ID 3 adds two empty lists.
                for (int i = _chapters.Count(); i < Chapter.Difficulty; ++i)
                {
                    _chapters.Add(new List<CampaignChapter>());
                }
                // Pads this difficulty's list with nulls up to the chapter's ID, so a chapter
                // always sits at index ID-1. In the example above, list 1 gets three nulls and the
                // chapter goes into slot 2.
                for (int i = _chapters[(int)Chapter.Difficulty - 1].Count(); i < Chapter.ID; ++i)
                {
                    _chapters[(int)Chapter.Difficulty - 1].Add(null);
                }
                // A slot that is already filled means two rows share the same ID and difficulty.
                if (_chapters[Chapter.Difficulty - 1][Chapter.ID - 1] != null)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("CChapterMgr::_LoadChapters, Load {0} Fail! Row:{1}, ID and difficult is duplicate!", this.m_pCore.TableMgr.ChapterCfgTable.GetFileName(), item.Key);
                    return false;
                }
                _chapters[Chapter.Difficulty - 1][Chapter.ID - 1] = Chapter;
            }

            if (_chapters.Count > 0)
            {
                // Collects difficulty 1's chapters without the null padding so that gaps in the
                // IDs show up when they are compared.
                List<CampaignChapter> pre = new List<CampaignChapter>();
                for (int i = 0; i < _chapters[0].Count; ++i)
                {
                    if (_chapters[0][i] != null)
                    {
                        pre.Add(_chapters[0][i]);
                    }
                }
                pre.Sort();
                for (int i = 0; i + 1 < pre.Count; ++i)
                {
                    // Once sorted with CampaignChapter's own ordering, the IDs must run 1, 2, 3
                    // and so on. With a single chapter the loop body never runs, so that chapter's
                    // ID is not checked.
                    if (pre[0].ID != 1 || pre[i].ID + 1 != pre[i + 1].ID)
                    {
                        OBBENOR.CLogProcessor.Instance().LOG_CRI("CChapterMgr::_LoadChapters, Load {0} Fail!  has The same id({1}) in Difficult:{2}!", this.m_pCore.TableMgr.ChapterCfgTable.GetFileName(), (pre[i + 1].ID), (1));
                        return false;
                    }
                }

                List<CampaignChapter> cur = new List<CampaignChapter>();
                // Walks the later difficulties in order, comparing each against the list kept in
                // pre.
                for (int k = 0; k + 1 < _chapters.Count; ++k)
                {
                    cur.Clear();
                    for (int i = 0; i < _chapters[k + 1].Count; ++i)
                    {
                        if (_chapters[k + 1][i] != null)
                        {
                            cur.Add(_chapters[k + 1][i]);
                        }
                    }
                    cur.Sort();

                    // A count mismatch fails the load and names difficulties k+1 and k+2.
                    if (pre.Count != cur.Count)
                    {
                        OBBENOR.CLogProcessor.Instance().LOG_CRI("CChapterMgr::_LoadChapters, Load {0} Fail!  has not same count chapter in the difficult1:{1} and difficult2:{2}!", this.m_pCore.TableMgr.ChapterCfgTable.GetFileName(), k + 1, k + 2);
                        return false;
                    }

                    for (int i = 0; i + 1 < cur.Count; ++i)
                    {
                        if (cur[0].ID != 1 || cur[i].ID + 1 != cur[i + 1].ID)
                        {
                            OBBENOR.CLogProcessor.Instance().LOG_CRI("CChapterMgr::_LoadChapters, Load {0} Fail!  has The same id({1}) in Difficult:{2}!", this.m_pCore.TableMgr.ChapterCfgTable.GetFileName(), (pre[i + 1].ID), (k + 1));
                            return false;
                        }
                    }
                    // The checked list becomes the reference for the next difficulty.
                    pre = cur;
                }
            }
			return true;
		}
		public int DifficultyCount
		{
			get { return _chapters.Count(); }
		}	
		/// <summary>
		/// Counts the slots of difficulty 1, including any null padding, and returns 0 before Init
		/// has placed anything.
		/// </summary>
		public int ChapterCount
		{
			get { return _chapters.Count == 0 ? 0 : _chapters[0].Count; }
		}
		/// <summary>
		/// Returns -1 when the chapter does not exist or the map already belongs to some chapter;
		/// otherwise it returns the mission's 0-based position, for example 0 for a chapter's first
		/// map.
		/// </summary>
		public int AddMission(int chapterID, int difficulty, ushort mapID)
		{
			CampaignChapter pChapter = GetChapter(chapterID, difficulty);
			if (pChapter == null)
			{
				return -1;
			}
			if (GetChapterByMapID(mapID) != null)
			{
				return -1;
			}
			pChapter.Missions.Add(mapID);
			// Keeps the reverse lookup in step with Missions so that the same map cannot be added
			// twice.
			this.m_oMapMapID2CampaignChapter[mapID] = pChapter;
			return pChapter.Missions.Count - 1;
		}
		public CampaignChapter GetChapterByMapID(ushort wMapID)
		{
			CampaignChapter oChapter = null;
			if (!this.m_oMapMapID2CampaignChapter.TryGetValue(wMapID, out oChapter))
			{
				return null;
			}
			return oChapter;
		}
		public CampaignChapter GetChapter(int chapterID, int difficulty)
		{
			// Both arguments are 1-based. Zero, negative or too-large values return null instead
			// of throwing.
			if (difficulty <= 0 || difficulty > _chapters.Count)
			{
				return null;
			}
			if (chapterID <= 0 || chapterID > _chapters[difficulty - 1].Count)
			{
				return null;
			}
			return _chapters[difficulty - 1][chapterID - 1];
		}
		/// <summary>
		/// Returns 0 both for an unknown chapter and for an index past the end of its missions.
		/// </summary>
		public ushort GetMapID(int chapterID, int difficulty, int nIndex)
		{
			CampaignChapter pChapter = GetChapter(chapterID, difficulty);
			if (pChapter == null)
			{
				return 0;
			}
			if (pChapter.Missions.Count <= nIndex)
			{
				return 0;
			}
			return pChapter.Missions[nIndex];
		}

		public void Print()
		{
            System.Console.Write("######################Chapter Info####################\n");
            for (int i = 0; i < _chapters.Count; ++i)
            {
                System.Console.Write("******************difficult:{0}*****************\n", i + 1);
                for (int j = 0; j < _chapters[i].Count; ++j)
                {
                    CampaignChapter pChapter = _chapters[i][j];
                    System.Console.Write("ChapterID={0}, MapList=", pChapter.m_wChapterID);
                    for (int k = 0; k < pChapter.Missions.Count; ++k)
                    {
                        System.Console.Write(" {0}", pChapter.Missions[k]);
                    }
                    System.Console.Write("\n");
                }
            }
		}

		/// <summary>
		/// Appends the chapter's missions for difficulty 1, then difficulty 2, and so on, skipping
		/// any difficulty that lacks this chapter ID. The out list is always a new list, and it is
		/// empty when nothing matches.
		/// </summary>
		public void GetAllMission(int wChapterID,out List<ushort> roMissions)
		{
			roMissions = new List<ushort>();
			for(int i = 0; i < this._chapters.Count; ++i)
			{
				CampaignChapter pChapter = this.GetChapter(wChapterID, (i + 1));
				if (pChapter == null)
				{
					continue;
				}
				for(int j = 0; j < pChapter.Missions.Count; ++j)
				{
					roMissions.Add(pChapter.Missions[j]);
				}
			}
		}

		private CCore m_pCore;
		private List<List<CampaignChapter>> _chapters = new List<List<CampaignChapter>>();
		/// <summary>
		/// Filled only by AddMission.
		/// </summary>
		private SortedDictionary<ushort, CampaignChapter> m_oMapMapID2CampaignChapter = new SortedDictionary<ushort, CampaignChapter>();// 地图ID与战役章节的映射
	}
}
