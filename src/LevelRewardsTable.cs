/*
 * Loads a per-level reward table keyed by a 16-bit level, from a tab-separated text file or from
 * binary octets files, and keeps three sorted maps: level to source line, line to level, and level
 * to config. Load only records the reader, name and format, and every getter triggers the real
 * read on first use. When FileCount is above 1 and the table is binary, a main index file maps
 * each level to its line and sub-file number, and GetLevelRewardsCfg reads sub-files lazily, one
 * per requested level. CreateOctetsFile turns a loaded text table into that binary form, as one
 * file or as an index plus numbered sub-files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using OBBENOR;

/// <summary>
/// 玩家每级升级奖励
/// </summary>
public class LevelRewardsTable
{
	/// <summary>
	/// Supplies m_strTableFileNameSuffix, used to build the fallback file name when the plain name
	/// fails to load.
	/// </summary>
	private CTableMgr m_oTableMgr = null;
	private string m_strFileName;
	private string m_strRealFileName;
	/// <summary>
	/// Set once a full load succeeds; _RealLoad then returns true at once, whatever name it is
	/// given.
	/// </summary>
	private bool m_bRealLoad = false;
	private bool m_bIsTabFile;
	private IFileReader m_pFileReader = null;
	private LevelRewardsTableAbstract m_oTableAbstract = null;

	/// <summary>
	/// Lines are text row index plus 3, the same numbers used in the load error logs.
	/// </summary>
	private SortedDictionary<UInt16, UInt32> m_oMapKey2Line = new SortedDictionary<UInt16, UInt32>();
	private SortedDictionary<UInt32, UInt16> m_oMapLine2Key = new SortedDictionary<UInt32, UInt16>();
	private SortedDictionary<UInt16, LevelRewardsCfg> m_oMapCfg = new SortedDictionary<UInt16, LevelRewardsCfg>();

	/// <summary>
	/// Number of binary files the table is split into; 1 means a single file holding all three
	/// maps, and above 1 selects the index-plus-sub-files layout.
	/// </summary>
	public static UInt32 FileCount = 1;
    /// <summary>
    /// Index read from the main binary file in split mode: which sub-files are loaded, how many
    /// records each holds, and each level's line and sub-file number.
    /// </summary>
    public class LevelRewardsTableAbstract
	{
		public SortedDictionary<UInt16, bool> m_oMapFileIndex2Loaded = new SortedDictionary<UInt16, bool>();
		public SortedDictionary<UInt16, UInt32> m_oMapFileIndex2Count = new SortedDictionary<UInt16, UInt32>();
		public SortedDictionary<UInt16, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<UInt16, TableAbstractData>();
	}

	/// <summary>
	/// Tries the plain name, then a suffixed name. With suffix "en", "LevelRewards.txt.bytes"
	/// becomes "LevelRewards_en.txt.bytes" (the dot before "bytes" is skipped back to ".txt"),
	/// "LevelRewards.txt" becomes "LevelRewards_en.txt", and a name with no dot gets "_en"
	/// appended.
	/// </summary>
	private bool _LoadTableAbstract()
	{
		if (m_oTableAbstract != null && m_strRealFileName != null)
			return true;
		if (_RealLoadTableAbstract(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		string strFileName = string.Empty;
		int nIndex = m_strFileName.LastIndexOf('.');
		if (nIndex >= 0)
		{
			if (m_strFileName.Substring(nIndex + 1) == "bytes")
			{
				int nTemp = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
				if (nTemp >= 0)
				{
					nIndex = nTemp;
				}
			}
			strFileName = m_strFileName.Substring(0, nIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nIndex);
		}
		else
		{
			strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}
		if (_RealLoadTableAbstract(strFileName))
		{
			m_strRealFileName = strFileName;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Same plain-then-suffixed name fallback as _LoadTableAbstract, but for the full load.
	/// m_strRealFileName records the name that worked, which CreateOctetsFile and sub-file loading
	/// build on.
	/// </summary>
	public bool RealLoad()
	{
		if (_RealLoad(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		string strFileName = string.Empty;
		int nIndex = m_strFileName.LastIndexOf('.');
		if (nIndex >= 0)
		{
			if (m_strFileName.Substring(nIndex + 1) == "bytes")
			{
				int nTemp = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
				if (nTemp >= 0)
				{
					nIndex = nTemp;
				}
			}
			strFileName = m_strFileName.Substring(0, nIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nIndex);
		}
		else
		{
			strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}
		if (_RealLoad(strFileName))
		{
			m_strRealFileName = strFileName;
			return true;
		}
		return false;
	}

	public bool _RealLoad(string strFileName)
	{
		if (m_bRealLoad)
			return true;

		if (strFileName == string.Empty)
			return false;

		// Configs and sub-file loaded flags are cleared so a retry after a failed attempt starts
		// from an empty config map.
		m_oMapCfg.Clear();
		if (m_oTableAbstract != null)
			m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();
		CLogProcessor.Instance().LOG_INF("LevelRewardsTable::Load, Begin Load file '{0}'", strFileName);
		if (!m_bIsTabFile)
		{
			if (FileCount == 1)
			{
				COctetsStream oStream = new COctetsStream();
				if (!m_pFileReader.ReadOctetsFile(strFileName, oStream))
				{
					CLogProcessor.Instance().LOG_INF("LevelRewardsTable::Load, Load file '{0}' fail", strFileName);
					return false;
				}
				try
				{
					// The read order Key2Line, Line2Key, Cfg must match the write order in
					// CreateOctetsFile's single-file branch.
					oStream.UnMarshal(m_oMapKey2Line);
					oStream.UnMarshal(m_oMapLine2Key);
					oStream.UnMarshal(m_oMapCfg);
				}
				catch (Exception)
				{
					CLogProcessor.Instance().LOG_CRI("LevelRewardsTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			else
			{
                // Split mode: read the index first, then every sub-file it lists, so a full load
                // leaves all configs in memory.
                if (!_RealLoadTableAbstract(strFileName))
				{
					CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
					return false;
				}
				foreach (KeyValuePair<UInt16, UInt32> kvp in m_oTableAbstract.m_oMapFileIndex2Count)
				{
					if (!_ReadLoadByFileIndex(strFileName, kvp.Key))
					{
						CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, kvp.Key);
						return false;
					}
				}
			}
			m_bRealLoad = true;
			return true;
		}
		string strContent = m_pFileReader.ReadFile(strFileName);
		if (strContent == null || strContent.Equals(string.Empty))
		{
			CLogProcessor.Instance().LOG_INF("LevelRewardsTable::Load, Load file '{0}' fail", strFileName);
			return false;
		}
		TxtTabFile rTabFile = new TxtTabFile(false);
		if (!rTabFile.LoadContent(strContent))
		{
			CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
			return false;
		}

		// key holds the level of the previous record. A row whose Level is empty or equal to it
		// continues that record instead of creating a new one.
		UInt16 key = 0;
		for (int i = 0; i < rTabFile.GetRowCount(); ++i)
		{
			string strKey;
			rTabFile.GetUtf16StringWithoutEmpty(i, "Level", string.Empty, out strKey);
			UInt16 wKey = 0;
			rTabFile.GetUInt16(i, "Level", (UInt16)0, out wKey);
			// An empty Level in the first row is treated as an empty table and counts as a
			// successful load.
			if (strKey == string.Empty && i == 0)
			{
                CLogProcessor.Instance().LOG_INF("LevelRewardsTable::Load, Column name 'Level' is empty in Row {0}!", i + 3);
				m_bRealLoad = true;
				return true;
			}
			LevelRewardsCfg cfg = null;
            if ((strKey != string.Empty && key != wKey) || i == 0)
			{
				if (_GetLevelRewardsCfg(wKey) != null)
				{
                    CLogProcessor.Instance().LOG_CRI("LevelRewardsTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, wKey);
					return false;
				}
				cfg = new LevelRewardsCfg();
				cfg.m_wLevel = wKey;
                rTabFile.GetUInt32(i, "DropID", 0u, out cfg.m_dwDropID);
                rTabFile.GetUInt32(i, "Price", 0u, out cfg.m_dwPrice);
				m_oMapCfg[cfg.m_wLevel] = cfg;
				m_oMapKey2Line[cfg.m_wLevel] = (UInt32)(i + 3);
				m_oMapLine2Key[(UInt32)(i + 3)] = cfg.m_wLevel;
			}
			else
			{
				// Continuation rows reuse the previous level, so the lookup below finds the record
				// already built.
				wKey = key;
			}
			// Never null here: wKey is either the level just added or the previous record's level.
			cfg = _GetLevelRewardsCfg(wKey);
			key = cfg.m_wLevel;
		}
		m_bRealLoad = true;
		return true;
	}

	/// <summary>
	/// With bRealLoad false, no file is read; the first getter call does the load. bIsTabFile
	/// defaults to text input.
	/// </summary>
	public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
	{
		m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
		m_pFileReader = pFileReader;
		m_bIsTabFile = bIsTabFile;
		if (bRealLoad)
		{
			return RealLoad();
		}
		return true;
	}

	/// <summary>
	/// Only a text table can be converted. It is loaded first if needed, and output names build on
	/// m_strRealFileName.
	/// </summary>
	public bool CreateOctetsFile()
	{
		if (!m_bIsTabFile)
		{
			return false;
		}
		if (!m_bRealLoad && !RealLoad())
		{
			return false;
		}
		if (FileCount == 1)
		{
			COctetsStream oStream = new COctetsStream();
			oStream.Marshal(m_oMapKey2Line);
			oStream.Marshal(m_oMapLine2Key);
			oStream.Marshal(m_oMapCfg);
			FileStream fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			fs.Write(oStream.Data(), 0, (int)oStream.Size());
			fs.Flush();
			fs.Close();
		}
		else
		{
			LevelRewardsTableAbstract oTableAbstract = new LevelRewardsTableAbstract();
			UInt32 dwCountOfCfgEveryFile = 0;
			// Records per sub-file are rounded up. With 10 configs and FileCount 3, 10 % 3 is 1,
			// so the size is 10 / 3 + 1 = 4, and the files hold 4, 4 and 2 records.
			if (m_oMapCfg.Count % FileCount == 0)
			{
				dwCountOfCfgEveryFile = (UInt32)m_oMapCfg.Count / FileCount;
			}
			else
			{
                dwCountOfCfgEveryFile = (UInt32)m_oMapCfg.Count / FileCount + 1;
			}
			COctetsStream oStream = new COctetsStream();
			UInt16 wIndex = 1;
			UInt32 dw = 0;
			FileStream fs = null;
			// The map is sorted, so each sub-file holds a contiguous range of levels.
			foreach (KeyValuePair<UInt16, LevelRewardsCfg> kvp in m_oMapCfg)
			{
				TableAbstractData oData = new TableAbstractData();
				oData.m_dwLine = m_oMapKey2Line[kvp.Key];
				oData.m_dwIndex = wIndex;
				oStream.Marshal(kvp.Key);
				oStream.Marshal(kvp.Value);
				oTableAbstract.m_oMapKey2TableAbstractData[kvp.Key] = oData;
				++dw;
				// Rewritten for every record, so the final value for each index is that sub-file's
				// record count.
				oTableAbstract.m_oMapFileIndex2Count[wIndex] = dw;
				if (dw == dwCountOfCfgEveryFile)
				{
					// Sub-files are numbered from 1 and named by appending the number, e.g.
					// "LevelRewards.txt" gives "LevelRewards.txt1.bytes", the name
					// _ReadLoadByFileIndex rebuilds from "LevelRewards.txt.bytes".
					fs = new FileStream(m_strRealFileName + wIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
					fs.Write(oStream.Data(), 0, (int)oStream.Size());
					fs.Flush();
					fs.Close();
					oStream.Clear();
					dw = 0;
					++wIndex;
				}
			}
			// Writes the last, partly filled sub-file.
			if (oStream.Size() > 0)
			{
				fs = new FileStream(m_strRealFileName + wIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
				fs.Write(oStream.Data(), 0, (int)oStream.Size());
				fs.Flush();
				fs.Close();
				oStream.Clear();
			}

            // Index layout: a compact count, then level/data pairs, then a compact count, then
            // index/count pairs. _RealLoadTableAbstract reads it back in this order.
            uint count = (uint)oTableAbstract.m_oMapKey2TableAbstractData.Count;
            oStream.PushBackCompactUint32(count);
			foreach (KeyValuePair<UInt16, TableAbstractData> kvp in oTableAbstract.m_oMapKey2TableAbstractData)
			{
				oStream.Marshal(kvp.Key);
				oStream.Marshal(kvp.Value);
			}
            count = (uint)oTableAbstract.m_oMapFileIndex2Count.Count;
            oStream.PushBackCompactUint32(count);
			foreach (KeyValuePair<UInt16, UInt32> kvp in oTableAbstract.m_oMapFileIndex2Count)
			{
				oStream.Marshal(kvp.Key);
				oStream.Marshal(kvp.Value);
			}
            fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			fs.Write(oStream.Data(), 0, (int)oStream.Size());
			fs.Flush();
			fs.Close();
		}
		return true;
	}

    /// <summary>
    /// A cached config is returned first. Single-file or text mode then does a full load. Split
    /// mode loads the index and reads only the sub-file holding this level. An unknown level, or a
    /// failed read, returns null.
    /// </summary>
    public LevelRewardsCfg GetLevelRewardsCfg(UInt16 key)
	{
		LevelRewardsCfg cfg = null;
		if (m_oMapCfg.TryGetValue(key, out cfg) && cfg != null)
		{
			return cfg;
		}
		if (FileCount == 1 || m_bIsTabFile)
		{
			if (!m_bRealLoad && !RealLoad())
			{
				return null;
			}
		}
		else
		{
			if (!_LoadTableAbstract())
			{
				return null;
			}
			TableAbstractData oData = null;
			if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out oData))
			{
				return null;
			}
			_ReadLoadByFileIndex(m_strRealFileName, (UInt16)oData.m_dwIndex);

		}
		cfg = null;
		m_oMapCfg.TryGetValue(key, out cfg);
		return cfg;
	}

	/// <summary>
	/// Plain lookup with no loading, used during parsing to detect duplicate levels.
	/// </summary>
	private LevelRewardsCfg _GetLevelRewardsCfg(UInt16 key)
	{
		LevelRewardsCfg cfg = null;
		if (!m_oMapCfg.TryGetValue(key, out cfg))
		{
			return null;
		}
		return cfg;
	}

    /// <summary>
    /// Returns the internal map itself, not a copy, so caller edits change the table.
    /// </summary>
    public SortedDictionary<UInt16, LevelRewardsCfg> GetAllLevelRewardsCfg()
	{
		if (!m_bRealLoad && !RealLoad())
		{
			return null;
		}
		return m_oMapCfg;
	}

	/// <summary>
	/// In split mode, only the index is needed, because _RealLoadTableAbstract fills the key/line
	/// maps. 0 means either not found or a load failure.
	/// </summary>
	public UInt32 GetLineByKey(UInt16 key)
	{
		if (FileCount == 1 || m_bIsTabFile)
		{
			if (!m_bRealLoad && !RealLoad())
			{
				return 0;
			}
		}
		else if (!_LoadTableAbstract())
		{
			return 0;
		}
		UInt32 dwLine = 0;
		if (!m_oMapKey2Line.TryGetValue(key, out dwLine))
		{
			return 0;
		}
		return dwLine;
	}

	/// <summary>
	/// Counts key-to-line entries, which split mode gets from the index without reading any
	/// sub-file.
	/// </summary>
	public UInt32 GetCount()
	{
		if (FileCount == 1 || m_bIsTabFile)
		{
			if (!m_bRealLoad && !RealLoad())
			{
				return 0;
			}
		}
		else if (!_LoadTableAbstract())
		{
			return 0;
		}
		return (UInt32)m_oMapKey2Line.Count;
	}

	/// <summary>
	/// key is 0 whenever false is returned.
	/// </summary>
	public bool GetKeyByLine(UInt32 dwLine, out UInt16 key)
	{
		key = 0;
		if (FileCount == 1 || m_bIsTabFile)
		{
			if (!m_bRealLoad && !RealLoad())
			{
				return false;
			}
		}
		else if (!_LoadTableAbstract())
		{
			return false;
		}
		if (!m_oMapLine2Key.TryGetValue(dwLine, out key))
		{
			return false;
		}
		return true;
	}

    /// <summary>
    /// Keyed by source line, so configs come back in file order. Levels with no config are skipped.
    /// </summary>
    public SortedDictionary<UInt32, LevelRewardsCfg> GetAllTableCfgSortByLine()
	{
		if (!m_bRealLoad && !RealLoad())
		{
			return null;
        }
        SortedDictionary<UInt32, LevelRewardsCfg> mapCfg = new SortedDictionary<UInt32, LevelRewardsCfg>();
		foreach (KeyValuePair<UInt32, UInt16> kvp in m_oMapLine2Key)
		{
            LevelRewardsCfg cfg = GetLevelRewardsCfg(kvp.Value);
			if (cfg != null)
				mapCfg.Add(kvp.Key, cfg);
		}
		return mapCfg;
	}

	public bool HasRealLoad
	{
		get
		{
			return m_bRealLoad;
		}
	}

	public string GetFileName()
	{
		return m_strFileName;
	}

	/// <summary>
	/// Null until a load succeeds under one of the two candidate names.
	/// </summary>
	public string GetRealFileName()
	{
		return m_strRealFileName;
	}

	/// <summary>
	/// Index 0 is rejected because sub-files are numbered from 1. An index with a count of 0 is
	/// marked loaded without reading. The path is built by inserting the number after ".txt", e.g.
	/// "LevelRewards.txt.bytes" with index 2 gives "LevelRewards.txt2.bytes".
	/// </summary>
	private bool _ReadLoadByFileIndex(string strFilePath, UInt16 wFileIndex)
	{
		if (wFileIndex == 0)
			return false;
		if (m_oTableAbstract == null)
			return false;
		bool bLoaded = false;
		if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoaded) && bLoaded)
			return true;
		UInt32 dwCount = 0;
		m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
		if (dwCount == 0)
		{
			m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
			return true;
		}
		CLogProcessor.Instance().LOG_INF("LevelRewardsTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);
		COctetsStream oStream = new COctetsStream();
		string strFilePath1 = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
		if (!m_pFileReader.ReadOctetsFile(strFilePath1, oStream))
		{
			CLogProcessor.Instance().LOG_INF("LevelRewardsTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
			return false;
		}
		try
		{
			UInt16 wKey = 0;
			LevelRewardsCfg cfg = null;
			for (UInt32 i = 0; i < dwCount; ++i)
			{
				wKey = 0;
				cfg = new LevelRewardsCfg();
				oStream.UnMarshal(ref wKey);
				oStream.UnMarshal(cfg);
				// Add throws on a level already present, which the catch below turns into a false
				// return.
				m_oMapCfg.Add(wKey, cfg);
			}
		}
		catch (Exception)
		{
			CLogProcessor.Instance().LOG_CRI("LevelRewardsTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
			return false;
		}
		// Marked loaded only after every record is read, so a failed sub-file is retried on the
		// next request.
		m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
		return true;
	}

    /// <summary>
    /// Used only in split binary mode. Once an index is held, it returns true for any path.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
	{
		if (m_oTableAbstract != null)
		{
			return true;
		}
		if (FileCount == 1)
		{
			return false;
		}
		if (m_bIsTabFile)
		{
			return false;
		}
		if (strFilePath == string.Empty)
			return false;
		// Built in a local object and stored only after a full parse, so a failure leaves
		// m_oTableAbstract null and a later call can retry.
		LevelRewardsTableAbstract oTableAbstract = new LevelRewardsTableAbstract();
		CLogProcessor.Instance().LOG_INF("LevelRewardsTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);
		COctetsStream oStream = new COctetsStream();
		if (!m_pFileReader.ReadOctetsFile(strFilePath, oStream))
		{
			CLogProcessor.Instance().LOG_CRI("LevelRewardsTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
			return false;
		}
		try
		{
			UInt32 dwCount = 0;
			oStream.PopFrontCompactUint32(ref dwCount);
			UInt16 wKey = 0;
			TableAbstractData oData = null;
			for (UInt32 i = 0; i < dwCount; ++i)
			{
				wKey = 0;
				oData = new TableAbstractData();
				oStream.UnMarshal(ref wKey);
				oStream.UnMarshal(oData);
				oTableAbstract.m_oMapKey2TableAbstractData.Add(wKey, oData);
			}
			oStream.PopFrontCompactUint32(ref dwCount);
			UInt16 wFileIndex = 0;
			UInt32 dwFileCount = 0;
			for (UInt32 i = 0; i < dwCount; ++i)
			{
				wFileIndex = 0;
				dwFileCount = 0;
				oStream.UnMarshal(ref wFileIndex);
				oStream.UnMarshal(ref dwFileCount);
				oTableAbstract.m_oMapFileIndex2Count.Add(wFileIndex, dwFileCount);
				// Every listed sub-file starts unloaded.
				oTableAbstract.m_oMapFileIndex2Loaded.Add(wFileIndex, false);
			}
		}
		catch (Exception)
		{
			CLogProcessor.Instance().LOG_CRI("LevelRewardsTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}
		m_oTableAbstract = oTableAbstract;

		// Fills the key/line maps from the index, so line and count queries work before any
		// sub-file is read.
		foreach (KeyValuePair<UInt16, TableAbstractData> kvp in m_oTableAbstract.m_oMapKey2TableAbstractData)
		{
			m_oMapKey2Line[kvp.Key] = kvp.Value.m_dwLine;
			m_oMapLine2Key[kvp.Value.m_dwLine] = kvp.Key;
		}
		return true;
	}

	/// <summary>
	/// Null until an index file has been read in split mode.
	/// </summary>
	public LevelRewardsTableAbstract TableAbstract
	{
		get
		{
			return m_oTableAbstract;
		}
	}

	/// <summary>
	/// Performs no validation and returns true unconditionally.
	/// </summary>
	public bool Check()
	{
		return true;
	}
}
