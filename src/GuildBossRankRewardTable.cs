/*
 * Loads a table that maps a byte damage rank to a reward record holding a drop id, either by
 * parsing a tab-separated text file or by unmarshalling binary files written earlier by
 * CreateOctetsFile. Every public getter loads on first use. Each load first tries the configured
 * file name, then a variant carrying the table manager's suffix. When the static FileCount is
 * above 1 and the source is binary, the records are split across numbered part files plus an index
 * file. The index is read first, and each part file is read only when a key stored in it is
 * requested.
 */
using System;
using System.Collections.Generic;
using OBBENOR;


public class GuildBossRankRewardTable
{
	private CTableMgr m_oTableMgr = null;
	private string m_strFileName;
	private string m_strRealFileName;
	private bool m_bRealLoad = false;
	private bool m_bIsTabFile;
	private IFileReader m_pFileReader = null;
	private GuildBossRankRewardTableAbstract m_oTableAbstract = null;
	/// <summary>
	/// Line numbers by key; m_oMapLine2Key is its inverse. In split binary mode both are filled
	/// from the index file, so line and count queries work without reading any part file.
	/// </summary>
	private SortedDictionary<byte, uint> m_oMapKey2Line = new SortedDictionary<byte, uint>();
	private SortedDictionary<uint, byte> m_oMapLine2Key = new SortedDictionary<uint, byte>();
	private SortedDictionary<byte, GuildBossRankReward> m_oMapCfg = new SortedDictionary<byte, GuildBossRankReward>();

	/// <summary>
	/// Shared by every instance of this class. 1 means one binary file holds all three maps; a
	/// larger value is the number of part files CreateOctetsFile splits records into.
	/// </summary>
	public static uint FileCount = 1;

	/// <summary>
	/// Reads the split-mode index, once. It tries the plain name, then the suffixed name, and
	/// records whichever succeeded as the real file name.
	/// </summary>
	private bool _LoadTableAbstract()
	{
		if (m_oTableAbstract != null && m_strRealFileName != null)
		{
			return true;
		}

		if (_RealLoadTableAbstract(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		string strFileName = string.Empty;
		int nDotIndex = m_strFileName.LastIndexOf('.');
		if (nDotIndex >= 0)
		{
			// For a double extension the suffix goes before the first extension. For example,
			// "reward.txt.bytes" becomes "reward_" + suffix + ".txt.bytes", while "reward.txt"
			// becomes "reward_" + suffix + ".txt".
			if (m_strFileName.Substring(nDotIndex + 1) == "bytes")
			{
				int nDotIndex2 = m_strFileName.Substring(0, nDotIndex).LastIndexOf('.');
				if (nDotIndex2 >= 0)
				{
					nDotIndex = nDotIndex2;
				}
			}
			strFileName = m_strFileName.Substring(0, nDotIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nDotIndex);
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
	/// Loads every record, trying the plain name first and then the suffixed name built the same
	/// way as in _LoadTableAbstract. On success the name that worked becomes the real file name
	/// used by later writes and part-file reads.
	/// </summary>
	public bool RealLoad()
	{
		if (_RealLoad(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		string strFileName = string.Empty;
		int nDotIndex = m_strFileName.LastIndexOf('.');
		if (nDotIndex >= 0)
		{
			if (m_strFileName.Substring(nDotIndex + 1) == "bytes")
			{
				int nDotIndex2 = m_strFileName.Substring(0, nDotIndex).LastIndexOf('.');
				if (nDotIndex2 >= 0)
				{
					nDotIndex = nDotIndex2;
				}
			}
			strFileName = m_strFileName.Substring(0, nDotIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nDotIndex);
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

	/// <summary>
	/// Does nothing once a load has succeeded. Only the record map is cleared here; the key and
	/// line maps are overwritten entry by entry.
	/// </summary>
	public bool _RealLoad(string strFileName)
	{
		if (m_bRealLoad)
		{
			return true;
		}
		if (strFileName == string.Empty)
		{
			return false;
		}

		m_oMapCfg.Clear();
		CLogProcessor.Instance().LOG_INF("GuildBossRankRewardTable::Load, Begin Load file '{0}'", strFileName);
		if (m_bIsTabFile == false)
		{
			// The three maps must be read in the same order CreateOctetsFile marshals them:
			// key-to-line, line-to-key, then records.
			if (FileCount == 1)
			{
				COctetsStream oOctetsStream = new COctetsStream();
				if (m_pFileReader.ReadOctetsFile(strFileName, oOctetsStream) == false)
				{
					CLogProcessor.Instance().LOG_INF("GuildBossRankRewardTable::Load, Load file '{0}' fail", strFileName);
					return false;
				}
				try
				{
					oOctetsStream.UnMarshal(m_oMapKey2Line);
					oOctetsStream.UnMarshal(m_oMapLine2Key);
					oOctetsStream.UnMarshal(m_oMapCfg);
				}
				catch (System.Exception)
				{
					CLogProcessor.Instance().LOG_CRI("GuildBossRankRewardTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			else
			{
				if (_RealLoadTableAbstract(strFileName) == false)
				{
					CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
					return false;
				}
            
				foreach (KeyValuePair<ushort, uint> kvp in m_oTableAbstract.m_oMapFileIndex2Count)
				{
					// Each loaded flag is reset so that every part file is read again into the
					// just-cleared record map.
					m_oTableAbstract.m_oMapFileIndex2Loaded[kvp.Key] = false;
					if (_ReadLoadByFileIndex(strFileName, kvp.Key) == false)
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
			CLogProcessor.Instance().LOG_INF("GuildBossRankRewardTable::Load, Load file '{0}' fail", strFileName);
			return false;
		}

		TxtTabFile oTabFile = new TxtTabFile(false);
		if (oTabFile.LoadContent(strContent) == false)
		{
			CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
			return false;
		}
        
		// Holds the key of the last record created, so rows without a new key can be attributed to
		// it.
		byte key_tmp = 0;
		for (int i = 0; i < oTabFile.GetRowCount(); ++i)
		{
			string strNotEmpty;
			oTabFile.GetUtf16StringWithoutEmpty(i, "DamageRank", string.Empty, out strNotEmpty);
			byte forTestKey = 0;
			oTabFile.Getbyte(i, "DamageRank", (byte)0, out forTestKey);
			// An empty DamageRank in the first row is treated as an empty table: the load counts
			// as successful with no records.
			if (strNotEmpty == string.Empty && i == 0)
			{
				CLogProcessor.Instance().LOG_INF("GuildBossRankRewardTable::Load, Column name 'DamageRank' is empty in Row {0}!", i + 3);

				m_bRealLoad = true;
				return true;
			}

			GuildBossRankReward forTestCfg = null;
			// A row starts a new record only if it is the first row or carries a non-empty key
			// different from the previous record's key. Any other row, such as one with a blank
			// key or a repeat of the key directly above, is folded into the previous record and
			// adds nothing.
			if ((strNotEmpty != string.Empty && key_tmp != forTestKey) || i == 0)
			{
				// A key reappearing after a different key in between is a duplicate and fails the
				// whole load.
				if (_GetGuildBossRankReward(forTestKey) != null)
				{
					CLogProcessor.Instance().LOG_CRI("GuildBossRankRewardTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, forTestKey);
					return false;
				}

				forTestCfg = new GuildBossRankReward();
				forTestCfg.m_btDamageRank = forTestKey;
				oTabFile.GetUInt32(i, "DropID", 0, out forTestCfg.m_dwDropID);

				m_oMapCfg[forTestCfg.m_btDamageRank] = forTestCfg;
				m_oMapKey2Line[forTestCfg.m_btDamageRank] = (uint)(i + 3);
				m_oMapLine2Key[(uint)(i + 3)] = forTestCfg.m_btDamageRank;
			}
			else
			{
				forTestKey = key_tmp;
			}
			forTestCfg = _GetGuildBossRankReward(forTestKey);
			key_tmp = forTestCfg.m_btDamageRank;

		}
		
		m_bRealLoad = true;
		return true;
	}

	/// <summary>
	/// Stores the sources and either loads immediately or leaves loading to the first getter,
	/// depending on bRealLoad.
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
	/// Writes binary files only from a tab-file source, loading it first if needed. Returns false
	/// when the table was set up as binary.
	/// </summary>
	public bool CreateOctetsFile()
	{
		if (m_bIsTabFile == false)
		{
			return false;
		}

		if (m_bRealLoad == false)
			if (RealLoad() == false)
				return false;

		if (FileCount == 1)
		{
			COctetsStream oOctetsStream = new COctetsStream();
			oOctetsStream.Marshal(m_oMapKey2Line);
			oOctetsStream.Marshal(m_oMapLine2Key);
			oOctetsStream.Marshal(m_oMapCfg);

			System.IO.FileStream oFileStream = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
			oFileStream.Write(oOctetsStream.Data(), 0, (int)oOctetsStream.Size());
			oFileStream.Flush();
			oFileStream.Close();
		}
		else
		{
			GuildBossRankRewardTableAbstract oTableAbstract = new GuildBossRankRewardTableAbstract();
			uint dwOutFileCount = 0;
			// Records per part file is the ceiling of count divided by FileCount. For example, 10
			// records with FileCount 3 gives 10/3+1 = 4, producing part files of 4, 4 and 2
			// records.
			if (m_oMapCfg.Count % FileCount == 0)
			{
				dwOutFileCount = (uint)m_oMapCfg.Count / FileCount;
			}
			else
			{
				dwOutFileCount = (uint)m_oMapCfg.Count / FileCount + 1;
			}
        
			COctetsStream oOctetsStream = new COctetsStream();
			ushort wFileIndex = 1;
			uint dwCount = 0;
			System.IO.FileStream oFileStream = null;
			foreach (KeyValuePair<byte, GuildBossRankReward> kvp in m_oMapCfg)
			{
				TableAbstractData oTableAbstractData = new TableAbstractData();
				oTableAbstractData.m_dwLine = m_oMapKey2Line[kvp.Key];
				oTableAbstractData.m_dwIndex = wFileIndex;
            
				oOctetsStream.Marshal(kvp.Key);
				oOctetsStream.Marshal(kvp.Value);

				oTableAbstract.m_oMapKey2TableAbstractData[kvp.Key] = oTableAbstractData;

				++dwCount;
				// Overwritten on every record, so each index ends up holding the number of records
				// actually written to that part.
				oTableAbstract.m_oMapFileIndex2Count[wFileIndex] = dwCount;
				if (dwCount == dwOutFileCount)
				{
					// Part files are named real file name + index + ".bytes", for example
					// "reward.txt1.bytes". Indices start at 1, and _ReadLoadByFileIndex rejects 0.
					oFileStream = new System.IO.FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
					oFileStream.Write(oOctetsStream.Data(), 0, (int)oOctetsStream.Size());
					oFileStream.Flush();
					oFileStream.Close();

					oOctetsStream.Clear();

					dwCount = 0;
					++wFileIndex;
				}
			}
        
			// Flushes the last, partly filled part. When the count divides evenly this is skipped
			// because the stream was already cleared.
			if (oOctetsStream.Size() > 0)
			{
				oFileStream = new System.IO.FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
				oFileStream.Write(oOctetsStream.Data(), 0, (int)oOctetsStream.Size());
				oFileStream.Flush();
				oFileStream.Close();

				oOctetsStream.Clear();
			}
        
			// The index file layout is a compact count of key entries, each with its line and part
			// index, followed by a compact count of (part index, record count) pairs.
			// _RealLoadTableAbstract reads it back in exactly this order.
			oOctetsStream.PushBackCompactUint32((uint)oTableAbstract.m_oMapKey2TableAbstractData.Count);
			foreach (KeyValuePair<byte, TableAbstractData> kvp in oTableAbstract.m_oMapKey2TableAbstractData)
			{
				oOctetsStream.Marshal(kvp.Key);
				oOctetsStream.Marshal(kvp.Value);
			}

			oOctetsStream.PushBackCompactUint32((uint)oTableAbstract.m_oMapFileIndex2Count.Count);
			foreach (KeyValuePair<ushort, uint> kvp in oTableAbstract.m_oMapFileIndex2Count)
			{
				oOctetsStream.Marshal(kvp.Key);
				oOctetsStream.Marshal(kvp.Value);
			}
        
			oFileStream = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
			oFileStream.Write(oOctetsStream.Data(), 0, (int)oOctetsStream.Size());
			oFileStream.Flush();
			oFileStream.Close();
		}
        
		return true;
	}

	/// <summary>
	/// Returns a cached record when present. Otherwise single-file or tab mode loads everything,
	/// while split mode loads only the part file the index assigns to the key. A missing key or a
	/// failed load yields null.
	/// </summary>
	public GuildBossRankReward GetGuildBossRankReward(byte key)
	{
		GuildBossRankReward ret = null;
		if (m_oMapCfg.TryGetValue(key, out ret) && ret != null)
		{
			return ret;
		}

		if (FileCount == 1 || m_bIsTabFile == true)
		{
			if (m_bRealLoad == false)
			{
				if (RealLoad() == false)
					return null;
			}
		}
		else
		{
			if (_LoadTableAbstract() == false)
				return null;

			TableAbstractData oTableAbstractData;
			if (m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out oTableAbstractData) == false)
			{
				return null;
			}

			// The result is not checked; the lookup below returns null if the part did not supply
			// the key.
			_ReadLoadByFileIndex(m_strRealFileName, (ushort)oTableAbstractData.m_dwIndex);
		}
        
		ret = null;
		m_oMapCfg.TryGetValue(key, out ret);
		return ret;
	}

	private GuildBossRankReward _GetGuildBossRankReward(byte key)
	{
		GuildBossRankReward ret = null;
		if (m_oMapCfg.TryGetValue(key, out ret) == false)
		{
			return null;
		}
		return ret;
	}

	/// <summary>
	/// Forces a full load and returns the internal record map itself, not a copy, so changes to it
	/// affect this table.
	/// </summary>
	public SortedDictionary<byte, GuildBossRankReward> GetAllGuildBossRankReward()
	{
		if (m_bRealLoad == false)
		{
			if (RealLoad() == false)
				return null;
		}
		return m_oMapCfg;
	}

	/// <summary>
	/// Returns 0 both when the key is absent and when loading fails.
	/// </summary>
	public uint GetLineByKey(byte key)
	{
		if (FileCount == 1 || m_bIsTabFile == true)
		{
			if (m_bRealLoad == false)
			{
				if (RealLoad() == false)
					return 0;
			}
		}
		else
		{
			if (_LoadTableAbstract() == false)
				return 0;
		}

		uint ret = 0;
		if (m_oMapKey2Line.TryGetValue(key, out ret) == false)
		{
			return 0;
		}
		return ret;
	}

	/// <summary>
	/// Counted from the key-to-line map, which in split mode comes from the index, so no part file
	/// has to be read.
	/// </summary>
	public uint GetCount()
	{
		if (FileCount == 1 || m_bIsTabFile == true)
		{
			if (m_bRealLoad == false)
			{
				if (RealLoad() == false)
					return 0;
			}
		}
		else
		{
			if (_LoadTableAbstract() == false)
				return 0;
		}
        
		return (uint)m_oMapKey2Line.Count;
	}

	public bool GetKeyByLine(uint dwLine, out byte key)
	{
		key = 0;
		if (FileCount == 1 || m_bIsTabFile == true)
		{
			if (m_bRealLoad == false)
			{
				if (RealLoad() == false)
					return false;
			}
		}
		else
		{
			if (_LoadTableAbstract() == false)
				return false;
		}

		if (m_oMapLine2Key.TryGetValue(dwLine, out key) == false)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Returns a new map ordered by line number. Keys whose record cannot be fetched are left out.
	/// </summary>
	public SortedDictionary<uint, GuildBossRankReward> GetAllTableCfgSortByLine()
	{
		if (m_bRealLoad == false)
		{
			if (RealLoad() == false)
				return null;
		}

		SortedDictionary<uint, GuildBossRankReward> _result = new SortedDictionary<uint, GuildBossRankReward>();
        foreach (var line in m_oMapLine2Key)
        {
			GuildBossRankReward forTestCfg = GetGuildBossRankReward(line.Value);

            if (forTestCfg != null)
            {
				_result.Add(line.Key, forTestCfg);
            }
        }

        return _result;

	}

	public bool HasRealLoad
	{
		get { return m_bRealLoad; }
	}

	public string GetFileName()
	{
		return m_strFileName;
	}

	public string GetRealFileName()
	{
		return m_strRealFileName;
	}

	/// <summary>
	/// Reads one part file into the record map, at most once per index. An index with a record
	/// count of 0 is marked loaded without any file access.
	/// </summary>
	private bool _ReadLoadByFileIndex(string strFilePath, ushort wFileIndex)
	{
		if (wFileIndex == 0)
		{
			return false;
		}

		if (m_oTableAbstract == null)
		{
			return false;
		}
    
		bool bLoaded = false;
		if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoaded) && bLoaded)
		{
			return true;
		}

		uint dwCount = 0;
		m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
		if (dwCount == 0)
		{
			m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
			return true;
		}

		CLogProcessor.Instance().LOG_INF("GuildBossRankRewardTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);
		COctetsStream oOctetsStream = new COctetsStream();
		// Derives the part name from the index file path. For example, "reward.txt.bytes" with
		// index 2 becomes "reward.txt2.bytes", matching the names CreateOctetsFile writes.
		string strFileName = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
		if (m_pFileReader.ReadOctetsFile(strFileName, oOctetsStream) == false)
		{
			CLogProcessor.Instance().LOG_INF("GuildBossRankRewardTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
			return false;
		}
		try
		{
			for (uint i = 0; i < dwCount; ++i)
			{
				byte key = 0;
				GuildBossRankReward forTestCfg = new GuildBossRankReward();
				oOctetsStream.UnMarshal(ref key);
				oOctetsStream.UnMarshal(forTestCfg);
				// Add throws if the key is already in the record map; the catch below reports that
				// as a failed load.
				m_oMapCfg.Add(key, forTestCfg);
			}
		}
		catch (System.Exception)
		{
			CLogProcessor.Instance().LOG_CRI("GuildBossRankRewardTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
			return false;
		}
		// Marked loaded only after every record was read, so a failed part is retried on the next
		// request.
		m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
		return true;
	}

	/// <summary>
	/// Only used for binary input with FileCount above 1; in any other mode it returns false
	/// without reading. The parsed index is kept only after the whole file unmarshals, and the
	/// key-to-line maps are then filled from it.
	/// </summary>
	private bool _RealLoadTableAbstract(string strFilePath)
	{
		if (m_oTableAbstract != null)
		{
			return true;
		}

		if (FileCount == 1)
			return false;

		if (m_bIsTabFile)
			return false;

		if (strFilePath == string.Empty)
		{
			return false;
		}

		GuildBossRankRewardTableAbstract oTableAbstract = new GuildBossRankRewardTableAbstract();

		CLogProcessor.Instance().LOG_INF("GuildBossRankRewardTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);
		COctetsStream oOctetsStream = new COctetsStream();
		if (m_pFileReader.ReadOctetsFile(strFilePath, oOctetsStream) == false)
		{
			CLogProcessor.Instance().LOG_CRI("GuildBossRankRewardTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
			return false;
		}

		try
		{
			uint dwCount = 0;
			oOctetsStream.PopFrontCompactUint32(ref dwCount);
			for (uint i = 0; i < dwCount; ++i)
			{
				byte key = 0;
				TableAbstractData oTableAbstractData = new TableAbstractData();
				oOctetsStream.UnMarshal(ref key);
				oOctetsStream.UnMarshal(oTableAbstractData);
				oTableAbstract.m_oMapKey2TableAbstractData.Add(key, oTableAbstractData);
			}

			oOctetsStream.PopFrontCompactUint32(ref dwCount);
			for (uint i = 0; i < dwCount; ++i)
			{
				ushort wFileIndex = 0;
				uint dwFileCount = 0;
				oOctetsStream.UnMarshal(ref wFileIndex);
				oOctetsStream.UnMarshal(ref dwFileCount);
				oTableAbstract.m_oMapFileIndex2Count.Add(wFileIndex, dwFileCount);
				oTableAbstract.m_oMapFileIndex2Loaded.Add(wFileIndex, false);
			}
		}
		catch (System.Exception)
		{
			CLogProcessor.Instance().LOG_CRI("GuildBossRankRewardTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}

		m_oTableAbstract = oTableAbstract;

		foreach (KeyValuePair<byte, TableAbstractData> kvp in m_oTableAbstract.m_oMapKey2TableAbstractData)
		{
			m_oMapKey2Line[kvp.Key] = kvp.Value.m_dwLine;
			m_oMapLine2Key[kvp.Value.m_dwLine] = kvp.Key;
		}
        
		return true;
	}

	public GuildBossRankRewardTableAbstract TableAbstract
	{
		get { return m_oTableAbstract; }
	}
	
	/// <summary>
	/// Split-mode index: part index to loaded flag, part index to record count, and key to its line
	/// and part index.
	/// </summary>
	public class GuildBossRankRewardTableAbstract
	{
		public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();
		public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();
		public SortedDictionary<byte, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<byte, TableAbstractData>();
	}	
    /// <summary>
    /// Always reports success; no checks are performed.
    /// </summary>
    public bool Check()
	{

		return true;
	}
}
