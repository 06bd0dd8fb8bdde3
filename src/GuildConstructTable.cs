/*
 * Loads a guild construct configuration table keyed by EGuildConstructType, either by parsing a
 * tab-separated text file or by unmarshaling binary files, and can write those binary files back
 * out from a parsed text table. When FileCount is 1, a single binary file holds the key-to-line
 * map, the line-to-key map and every config. Otherwise an abstract file records each key's line
 * and chunk index and each chunk's entry count, and chunks are read lazily when a key is asked
 * for. Load only stores the reader, file name and mode unless told to load at once; every getter
 * triggers RealLoad or _LoadTableAbstract on first use, and m_bRealLoad stops repeated full loads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using OBBENOR;

public class GuildConstructTable
{
	private CTableMgr m_oTableMgr;

	private string m_strFileName;

	/// <summary>
	/// Name that actually loaded, either m_strFileName or its suffixed variant; output files and
	/// chunk file names are built from it.
	/// </summary>
	private string m_strRealFileName;

	private bool m_bRealLoad;

	private bool m_bIsTabFile;

	private IFileReader m_pFileReader;

	private GuildConstructTableAbstract m_oTableAbstract;

	/// <summary>
	/// Maps each key to its source line, which is the text row index plus 3; in split binary mode
	/// it is filled from the abstract.
	/// </summary>
	private SortedDictionary<EGuildConstructType, uint> m_oMapKey2Line = new SortedDictionary<EGuildConstructType, uint>();

	private SortedDictionary<uint, EGuildConstructType> m_oMapLine2Key = new SortedDictionary<uint, EGuildConstructType>();

	private SortedDictionary<EGuildConstructType, GuildConstructConfig> m_oMapCfg = new SortedDictionary<EGuildConstructType, GuildConstructConfig>();

	/// <summary>
	/// Static, so the single-file or chunked choice is shared by every instance of this table.
	/// </summary>
	public static uint FileCount = 1u;

	/// <summary>
	/// Loads only the abstract in split binary mode, first under the plain name and then under the
	/// suffixed name. Example with suffix "en": "a.txt.bytes" has "bytes" after its last dot, so
	/// the dot before "txt" is used and the result is "a_en.txt.bytes"; "a.txt" gives "a_en.txt"
	/// and "a" gives "a_en".
	/// </summary>
	private bool _LoadTableAbstract()
	{
		// Both must be set to skip work, since RealLoad can set the real name without any abstract
		// existing.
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
		int nDotPos = m_strFileName.LastIndexOf('.');
		if (nDotPos >= 0)
		{
			if (m_strFileName.Substring(nDotPos + 1) == "bytes")
			{
				int nPrevDotPos = m_strFileName.Substring(0, nDotPos).LastIndexOf('.');
				if (nPrevDotPos >= 0)
				{
					nDotPos = nPrevDotPos;
				}
			}
			strFileName = m_strFileName.Substring(0, nDotPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nDotPos);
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
	/// Tries the configured name, then the suffixed name built the same way as in
	/// _LoadTableAbstract; on success m_strRealFileName records which one worked.
	/// </summary>
	public bool RealLoad()
	{
		if (_RealLoad(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		string strFileName = string.Empty;
		int nDotPos = m_strFileName.LastIndexOf('.');
		if (nDotPos >= 0)
		{
			if (m_strFileName.Substring(nDotPos + 1) == "bytes")
			{
				int nPrevDotPos = m_strFileName.Substring(0, nDotPos).LastIndexOf('.');
				if (nPrevDotPos >= 0)
				{
					nDotPos = nPrevDotPos;
				}
			}
			strFileName = m_strFileName.Substring(0, nDotPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nDotPos);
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
	/// Does the full load from one of three sources: a text file, one binary file, or an abstract
	/// plus every chunk. It returns true at once if a full load already succeeded.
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
		// Only configs and chunk load marks are cleared. In split mode the line maps come from the
		// abstract and must stay.
		m_oMapCfg.Clear();
		if (m_oTableAbstract != null)
		{
			m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();
		}
		CLogProcessor.Instance().LOG_INF("GuildConstructTable::Load, Begin Load file '{0}'", strFileName);
		// Binary sources; the text path starts after this block.
		if (!m_bIsTabFile)
		{
			if (FileCount == 1)
			{
				COctetsStream cOctetsStream = new COctetsStream();
				if (!m_pFileReader.ReadOctetsFile(strFileName, cOctetsStream))
				{
					CLogProcessor.Instance().LOG_INF("GuildConstructTable::Load, Load file '{0}' fail", strFileName);
					return false;
				}
				try
				{
					// The read order must match the order CreateOctetsFile marshals the three
					// maps.
					cOctetsStream.UnMarshal(m_oMapKey2Line);
					cOctetsStream.UnMarshal(m_oMapLine2Key);
					cOctetsStream.UnMarshal(m_oMapCfg);
				}
				catch (Exception)
				{
					CLogProcessor.Instance().LOG_CRI("GuildConstructTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			else
			{
				// Returns true without reading if the abstract is already held; the chunk load
				// marks were cleared above, so every chunk is read again.
				if (!_RealLoadTableAbstract(strFileName))
				{
					CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
					return false;
				}
				// Each chunk index listed in the abstract is loaded, so a failure in any chunk
				// fails the whole load.
				foreach (KeyValuePair<ushort, uint> item in m_oTableAbstract.m_oMapFileIndex2Count)
				{
					if (!_ReadLoadByFileIndex(strFileName, item.Key))
					{
						CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, item.Key);
						return false;
					}
				}
			}
			m_bRealLoad = true;
			return true;
		}
		string text = m_pFileReader.ReadFile(strFileName);
		if (text == null || text.Equals(string.Empty))
		{
			CLogProcessor.Instance().LOG_INF("GuildConstructTable::Load, Load file '{0}' fail", strFileName);
			return false;
		}
		TxtTabFile txtTabFile = new TxtTabFile(false);
		if (!txtTabFile.LoadContent(text))
		{
			CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
			return false;
		}
		// Holds the previous row's key; a row that continues a record reuses it.
		EGuildConstructType eGuildConstructType = EGuildConstructType.ECCT_NORMAL;
		for (int i = 0; i < txtTabFile.GetRowCount(); i++)
		{
			string ret = default(string);
			txtTabFile.GetUtf16StringWithoutEmpty(i, "Type", string.Empty, out ret);
			EGuildConstructType eGuildConstructType2 = EGuildConstructType.ECCT_NORMAL;
			if (ret != string.Empty)
			{
				try
				{
					eGuildConstructType2 = (EGuildConstructType)Enum.Parse(typeof(EGuildConstructType), ret);
				}
				catch (Exception)
				{
					CLogProcessor.Instance().LOG_CRI("GuildConstructTable::Load, Column name 'Type' is error in Row {0}!", i + 3);
					return false;
				}
			}
			// An empty Type on the first row is treated as an empty table and counts as a
			// successful load.
			if (ret == string.Empty && i == 0)
			{
				CLogProcessor.Instance().LOG_INF("GuildConstructTable::Load, Column name 'Type' is empty in Row {0}!", i + 3);
				m_bRealLoad = true;
				return true;
			}
			GuildConstructConfig guildConstructConfig = null;
			// A new record starts on the first row or on a non-empty Type that differs from the
			// previous row's. A blank Type, or one repeating the previous row's, continues the
			// previous record and no fields are read from that row. A Type seen earlier but not on
			// the row just before fails as a duplicate.
			if ((ret != string.Empty && eGuildConstructType != eGuildConstructType2) || i == 0)
			{
				if (_GetGuildConstructConfig(eGuildConstructType2) != null)
				{
					CLogProcessor.Instance().LOG_CRI("GuildConstructTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, eGuildConstructType2);
					return false;
				}
				guildConstructConfig = new GuildConstructConfig();
				guildConstructConfig.m_eType = eGuildConstructType2;
				txtTabFile.GetUInt32(i, "Progress", 0u, out guildConstructConfig.m_dwProgress);
				txtTabFile.GetUInt32(i, "GuildContribution", 0u, out guildConstructConfig.m_dwGuildContribution);
				txtTabFile.GetUInt32(i, "CostMoney", 0u, out guildConstructConfig.m_dwCostMoney);
				txtTabFile.GetUInt32(i, "CostYuanBao", 0u, out guildConstructConfig.m_dwCostYuanBao);
				txtTabFile.GetUInt32(i, "GuildExp", 0u, out guildConstructConfig.m_dwGuildExp);
				m_oMapCfg[guildConstructConfig.m_eType] = guildConstructConfig;
				m_oMapKey2Line[guildConstructConfig.m_eType] = (uint)(i + 3);
				m_oMapLine2Key[(uint)(i + 3)] = guildConstructConfig.m_eType;
			}
			else
			{
				eGuildConstructType2 = eGuildConstructType;
			}
			// Both branches end here, so the previous key always moves on to the current record's
			// key.
			guildConstructConfig = _GetGuildConstructConfig(eGuildConstructType2);
			eGuildConstructType = guildConstructConfig.m_eType;
		}
		m_bRealLoad = true;
		return true;
	}

	/// <summary>
	/// With bRealLoad false nothing is read here, and the first getter call does the load.
	/// </summary>
	public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
	{
		m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
		m_pFileReader = pFileReader;
		m_bIsTabFile = bIsTabFile;
		if (bRealLoad)
		{
			if (!RealLoad())
			{
				return false;
			}
			return true;
		}
		return true;
	}

	/// <summary>
	/// Works only from a text source. It loads the table if needed, then writes binary files next
	/// to m_strRealFileName.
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
			COctetsStream cOctetsStream = new COctetsStream();
			cOctetsStream.Marshal(m_oMapKey2Line);
			cOctetsStream.Marshal(m_oMapLine2Key);
			cOctetsStream.Marshal(m_oMapCfg);
			FileStream fileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			fileStream.Write(cOctetsStream.Data(), 0, (int)cOctetsStream.Size());
			fileStream.Flush();
			fileStream.Close();
		}
		else
		{
			GuildConstructTableAbstract guildConstructTableAbstract = new GuildConstructTableAbstract();
			uint dwAverageSize = 0u;
			// Ceiling division. With 10 configs and FileCount 3 the size is 4, so the chunks hold
			// 4, 4 and 2 entries.
			if (m_oMapCfg.Count % FileCount == 0)
			{
				dwAverageSize = (uint)m_oMapCfg.Count / FileCount;
			}
			else
			{
				dwAverageSize = (uint)m_oMapCfg.Count / FileCount + 1u;
			}
			COctetsStream cOctetsStream2 = new COctetsStream();
			ushort wFileIndex = 1;
			uint dwFileIndexCount = 0u;
			FileStream fileStream2 = null;
			foreach (KeyValuePair<EGuildConstructType, GuildConstructConfig> item in m_oMapCfg)
			{
				TableAbstractData tableAbstractData = new TableAbstractData();
				tableAbstractData.m_dwLine = m_oMapKey2Line[item.Key];
				tableAbstractData.m_dwIndex = wFileIndex;
				cOctetsStream2.Marshal(item.Key);
				cOctetsStream2.Marshal(item.Value);
				guildConstructTableAbstract.m_oMapKey2TableAbstractData[item.Key] = tableAbstractData;
				dwFileIndexCount++;
				// Updated on every entry, so each chunk index ends up mapped to its final entry
				// count.
				guildConstructTableAbstract.m_oMapFileIndex2Count[wFileIndex] = dwFileIndexCount;
				if (dwFileIndexCount == dwAverageSize)
				{
					// A full chunk goes to, for example, "a.txt1.bytes" for real name "a.txt".
					// This matches the ".txt." replacement in _ReadLoadByFileIndex, which turns
					// "a.txt.bytes" into "a.txt1.bytes".
					fileStream2 = new FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
					fileStream2.Write(cOctetsStream2.Data(), 0, (int)cOctetsStream2.Size());
					fileStream2.Flush();
					fileStream2.Close();
					cOctetsStream2.Clear();
					dwFileIndexCount = 0u;
					wFileIndex = (ushort)(wFileIndex + 1);
				}
			}
			// Writes the last partial chunk; when the entries divide evenly the stream is already
			// empty.
			if (cOctetsStream2.Size() > 0)
			{
				fileStream2 = new FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
				fileStream2.Write(cOctetsStream2.Data(), 0, (int)cOctetsStream2.Size());
				fileStream2.Flush();
				fileStream2.Close();
				cOctetsStream2.Clear();
			}
			// Abstract layout: a compact count, then key and data pairs, then a compact count,
			// then chunk index and count pairs. _RealLoadTableAbstract reads them back in this
			// order.
			cOctetsStream2.PushBackCompactUint32((uint)guildConstructTableAbstract.m_oMapKey2TableAbstractData.Count);
			foreach (KeyValuePair<EGuildConstructType, TableAbstractData> item2 in guildConstructTableAbstract.m_oMapKey2TableAbstractData)
			{
				cOctetsStream2.Marshal(item2.Key);
				cOctetsStream2.Marshal(item2.Value);
			}
			cOctetsStream2.PushBackCompactUint32((uint)guildConstructTableAbstract.m_oMapFileIndex2Count.Count);
			foreach (KeyValuePair<ushort, uint> item3 in guildConstructTableAbstract.m_oMapFileIndex2Count)
			{
				cOctetsStream2.Marshal(item3.Key);
				cOctetsStream2.Marshal(item3.Value);
			}
			fileStream2 = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			fileStream2.Write(cOctetsStream2.Data(), 0, (int)cOctetsStream2.Size());
			fileStream2.Flush();
			fileStream2.Close();
		}
		return true;
	}

	/// <summary>
	/// Returns a cached config if present. In text or single-file mode it triggers a full load. In
	/// split binary mode it loads the abstract and then only the chunk that holds the key.
	/// </summary>
	public GuildConstructConfig GetGuildConstructConfig(EGuildConstructType key)
	{
		GuildConstructConfig value = null;
		if (m_oMapCfg.TryGetValue(key, out value) && value != null)
		{
			return value;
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
			TableAbstractData tableAbstractData = null;
			if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out tableAbstractData))
			{
				return null;
			}
			// The result is ignored; if the chunk fails to load, the lookup below finds nothing
			// and null is returned.
			_ReadLoadByFileIndex(m_strRealFileName, (ushort)tableAbstractData.m_dwIndex);
		}
		value = null;
		m_oMapCfg.TryGetValue(key, out value);
		return value;
	}

	/// <summary>
	/// Plain lookup that never triggers loading, used during text parsing to detect duplicates and
	/// fetch the current record.
	/// </summary>
	private GuildConstructConfig _GetGuildConstructConfig(EGuildConstructType key)
	{
		GuildConstructConfig value = null;
		if (!m_oMapCfg.TryGetValue(key, out value))
		{
			return null;
		}
		return value;
	}

	/// <summary>
	/// Returns the internal map itself, so changes made by a caller change the table. In split mode
	/// RealLoad reads every chunk first.
	/// </summary>
	public SortedDictionary<EGuildConstructType, GuildConstructConfig> GetAllGuildConstructConfig()
	{
		if (!m_bRealLoad && !RealLoad())
		{
			return null;
		}
		return m_oMapCfg;
	}

	/// <summary>
	/// In split binary mode only the abstract is needed, because it fills the line maps. A result
	/// of 0 means not found or load failure; text lines start at 3.
	/// </summary>
	public uint GetLineByKey(EGuildConstructType key)
	{
		if (FileCount == 1 || m_bIsTabFile)
		{
			if (!m_bRealLoad && !RealLoad())
			{
				return 0u;
			}
		}
		else if (!_LoadTableAbstract())
		{
			return 0u;
		}
		uint value = 0u;
		if (!m_oMapKey2Line.TryGetValue(key, out value))
		{
			return 0u;
		}
		return value;
	}

	/// <summary>
	/// Counts line-map entries, so in split mode it reflects the abstract without reading any
	/// chunk.
	/// </summary>
	public uint GetCount()
	{
		if (FileCount == 1 || m_bIsTabFile)
		{
			if (!m_bRealLoad && !RealLoad())
			{
				return 0u;
			}
		}
		else if (!_LoadTableAbstract())
		{
			return 0u;
		}
		return (uint)m_oMapKey2Line.Count;
	}

	/// <summary>
	/// On failure key stays ECCT_NORMAL and false is returned.
	/// </summary>
	public bool GetKeyByLine(uint dwLine, out EGuildConstructType key)
	{
		key = EGuildConstructType.ECCT_NORMAL;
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
	/// Ordered by source line through m_oMapLine2Key. The full load beforehand means each
	/// GetGuildConstructConfig call is answered from the cache.
	/// </summary>
	public SortedDictionary<uint, GuildConstructConfig> GetAllTableCfgSortByLine()
	{
		if (!m_bRealLoad && !RealLoad())
		{
			return null;
		}
		SortedDictionary<uint, GuildConstructConfig> sortedDictionary = new SortedDictionary<uint, GuildConstructConfig>();
		foreach (KeyValuePair<uint, EGuildConstructType> item in m_oMapLine2Key)
		{
			GuildConstructConfig guildConstructConfig = GetGuildConstructConfig(item.Value);
			if (guildConstructConfig != null)
			{
				sortedDictionary.Add(item.Key, guildConstructConfig);
			}
		}
		return sortedDictionary;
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

	public string GetRealFileName()
	{
		return m_strRealFileName;
	}

	/// <summary>
	/// Reads one chunk's entries into m_oMapCfg and marks the chunk loaded only after every entry
	/// has been read.
	/// </summary>
	private bool _ReadLoadByFileIndex(string strFilePath, ushort wFileIndex)
	{
		// Chunk indices start at 1, so 0 is rejected.
		if (wFileIndex == 0)
		{
			return false;
		}
		if (m_oTableAbstract == null)
		{
			return false;
		}
		bool isLoaded = false;
		if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out isLoaded) && isLoaded)
		{
			return true;
		}
		uint dwCount = 0u;
		m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
		// A chunk with no recorded count is marked loaded without reading any file.
		if (dwCount == 0)
		{
			m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
			return true;
		}
		CLogProcessor.Instance().LOG_INF("GuildConstructTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);
		COctetsStream cOctetsStream = new COctetsStream();
		string strFileName = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
		if (!m_pFileReader.ReadOctetsFile(strFileName, cOctetsStream))
		{
			CLogProcessor.Instance().LOG_INF("GuildConstructTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
			return false;
		}
		try
		{
			for (uint i = 0u; i < dwCount; i++)
			{
				EGuildConstructType key = EGuildConstructType.ECCT_NORMAL;
				GuildConstructConfig guildConstructConfig = new GuildConstructConfig();
				cOctetsStream.UnMarshal(ref key);
				cOctetsStream.UnMarshal(guildConstructConfig);
				// Add throws on a key already present; the catch below turns that into a false
				// return.
				m_oMapCfg.Add(key, guildConstructConfig);
			}
		}
		catch (Exception)
		{
			CLogProcessor.Instance().LOG_CRI("GuildConstructTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
			return false;
		}
		m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
		return true;
	}

	/// <summary>
	/// Works only in split binary mode. It reads the abstract once and copies each key's line into
	/// the line maps.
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
		{
			return false;
		}
		GuildConstructTableAbstract guildConstructTableAbstract = new GuildConstructTableAbstract();
		CLogProcessor.Instance().LOG_INF("GuildConstructTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);
		COctetsStream cOctetsStream = new COctetsStream();
		if (!m_pFileReader.ReadOctetsFile(strFilePath, cOctetsStream))
		{
			CLogProcessor.Instance().LOG_CRI("GuildConstructTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
			return false;
		}
		try
		{
			uint dwValue = default(uint);
			cOctetsStream.PopFrontCompactUint32(ref dwValue);
			for (uint i = 0u; i < dwValue; i++)
			{
				EGuildConstructType key = EGuildConstructType.ECCT_NORMAL;
				TableAbstractData tableAbstractData = new TableAbstractData();
				cOctetsStream.UnMarshal(ref key);
				cOctetsStream.UnMarshal(tableAbstractData);
				guildConstructTableAbstract.m_oMapKey2TableAbstractData.Add(key, tableAbstractData);
			}
			cOctetsStream.PopFrontCompactUint32(ref dwValue);
			for (uint i = 0u; i < dwValue; i++)
			{
				ushort key2 = 0;
				uint value = 0u;
				cOctetsStream.UnMarshal(ref key2);
				cOctetsStream.UnMarshal(ref value);
				guildConstructTableAbstract.m_oMapFileIndex2Count.Add(key2, value);
				guildConstructTableAbstract.m_oMapFileIndex2Loaded.Add(key2, false);
			}
		}
		catch (Exception)
		{
			CLogProcessor.Instance().LOG_CRI("GuildConstructTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}
		// Assigned only after a complete parse, so a failed parse leaves no abstract and a later
		// call retries.
		m_oTableAbstract = guildConstructTableAbstract;
		// Fills the line maps so line and count queries work before any chunk is loaded.
		foreach (KeyValuePair<EGuildConstructType, TableAbstractData> item in m_oTableAbstract.m_oMapKey2TableAbstractData)
		{
			m_oMapKey2Line[item.Key] = item.Value.m_dwLine;
			m_oMapLine2Key[item.Value.m_dwLine] = item.Key;
		}
		return true;
	}

	public GuildConstructTableAbstract TableAbstract
	{
		get
		{
			return m_oTableAbstract;
		}
	}

	public bool Check()
	{
		return true;
	}

	public void InitUserData()
	{
	}

	/// <summary>
	/// Index data for the split binary layout, built by CreateOctetsFile and read by
	/// _RealLoadTableAbstract.
	/// </summary>
	public class GuildConstructTableAbstract
	{
		/// <summary>
		/// Per-chunk flag set by _ReadLoadByFileIndex; _RealLoad clears it before a full reload.
		/// </summary>
		public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();

		/// <summary>
		/// Number of entries stored in each chunk file, keyed by chunk index from 1.
		/// </summary>
		public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();

		/// <summary>
		/// Each key's source line and the chunk index that holds its config.
		/// </summary>
		public SortedDictionary<EGuildConstructType, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<EGuildConstructType, TableAbstractData>();
	}
}
