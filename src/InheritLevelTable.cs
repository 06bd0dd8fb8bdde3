/*
 * Loads a table of InheritLevelConf entries keyed by a ushort level, either by parsing a
 * tab-separated text file or by reading binary octets files, and can write the binary form from a
 * parsed text table. Load records the source and reader and may defer parsing; the getters then
 * call RealLoad on first use, which tries the given name and then a name with the table manager's
 * suffix inserted. When FileCount is 1 or the source is a text table, a single full load fills
 * m_oMapCfg and the key/line maps. Otherwise an index file lists each key's line and chunk number,
 * and GetInheritLevelConf reads only the chunk holding the requested key. m_bRealLoad and the
 * per-chunk loaded flags keep data from being read twice.
 */
using System;
using System.Collections.Generic;
using System.IO;

public class InheritLevelTable
{
	/// <summary>
	/// Index of the split binary form, read from the main ".bytes" file when FileCount is above 1;
	/// it lets lookups find a key's chunk without reading every chunk.
	/// </summary>
	public class InheritLevelTableAbstract
	{
		/// <summary>
		/// Chunk number to whether that chunk's entries are already in m_oMapCfg; chunk numbers
		/// start at 1.
		/// </summary>
		public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();
		/// <summary>
		/// Chunk number to how many entries that chunk file holds, which is also how many entries
		/// _ReadLoadByFileIndex reads from it.
		/// </summary>
		public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();
		/// <summary>
		/// Level key to its source line and chunk number.
		/// </summary>
		public SortedDictionary<ushort, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<ushort, TableAbstractData>();
	}

	/// <summary>
	/// Shared by every instance: 1 selects the single-file binary layout, and any larger value
	/// selects the split layout with that many chunks.
	/// </summary>
	public static uint FileCount = 1;


	/// <summary>
	/// Loads only the split-mode index, trying the plain name first and then the suffixed name, and
	/// records whichever one worked in m_strRealFileName for later chunk reads.
	/// </summary>
	private bool _LoadTableAbstract()
	{
		// Both must be set, so an index loaded without a recorded name still goes through the name
		// selection below.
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
		// Builds the fallback name by inserting "_" plus the manager's suffix before the
		// extension, e.g. "a.txt" becomes "a_en.txt" for suffix "en".
		int dotIndex = m_strFileName.LastIndexOf('.');
		if (dotIndex >= 0)
		{
			// For a double extension the suffix goes before the first of the two, so "a.txt.bytes"
			// becomes "a_en.txt.bytes" rather than "a.txt_en.bytes".
			if (m_strFileName.Substring(dotIndex + 1) == "bytes")
			{
				int index = m_strFileName.Substring(0, dotIndex).LastIndexOf('.');
				if (index >= 0)
				{
					dotIndex = index;
				}
			}
			strFileName = m_strFileName.Substring(0, dotIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(dotIndex);
		}
		else
		{
			// With no dot at all, the suffix is simply appended: "a" becomes "a_en".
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
	/// Full load with the same two-name fallback as _LoadTableAbstract; on success
	/// m_strRealFileName names the file that loaded, which CreateOctetsFile uses as its output
	/// base.
	/// </summary>
	public bool RealLoad()
	{
		if (_RealLoad(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		string strFileName = string.Empty;
		int dotIndex = m_strFileName.LastIndexOf('.');
		if (dotIndex >= 0)
		{
			if (m_strFileName.Substring(dotIndex + 1) == "bytes")
			{
				int index = m_strFileName.Substring(0, dotIndex).LastIndexOf('.');
				if (index >= 0)
				{
					dotIndex = index;
				}
			}
			strFileName = m_strFileName.Substring(0, dotIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(dotIndex);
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
	/// Fills m_oMapCfg and the key/line maps from one file. m_bRealLoad is set only on success, so
	/// RealLoad can retry with its second name after a failure here.
	/// </summary>
	public bool _RealLoad(string strFileName)
	{
		if (m_bRealLoad) return true;

		if (strFileName == string.Empty) return false;

		// Chunk data is dropped here, so every chunk's loaded flag is reset too; otherwise
		// _ReadLoadByFileIndex would skip chunks whose entries were just cleared.
		m_oMapCfg.Clear();
		if (m_oTableAbstract != null)
		{
			foreach (ushort wIndex in new List<ushort>(m_oTableAbstract.m_oMapFileIndex2Loaded.Keys))
			{
				m_oTableAbstract.m_oMapFileIndex2Loaded[wIndex] = false;
			}
		}
		OBBENOR.CLogProcessor.Instance().LOG_INF("InheritLevelTable::Load, Begin Load file '{0}'", strFileName);
		if (!m_bIsTabFile)
		{
			// Single binary file: the two line maps and the config map are read in the same order
			// CreateOctetsFile writes them.
			if (FileCount == 1)
			{
				COctetsStream cStream = new COctetsStream();
				if (!m_pFileReader.ReadOctetsFile(strFileName, cStream))
				{
					OBBENOR.CLogProcessor.Instance().LOG_INF("InheritLevelTable::Load, Load file '{0}' fail", strFileName);
					return false;
				}
				try
				{
					cStream.UnMarshal(m_oMapKey2Line);
					cStream.UnMarshal(m_oMapLine2Key);
					cStream.UnMarshal(m_oMapCfg);
				}
				catch (Exception)
				{
					OBBENOR.CLogProcessor.Instance().LOG_CRI("InheritLevelTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			else
			{
				// Split binary file: the index supplies the chunk list, and every chunk is read,
				// so a full load ends with all entries present.
				if (!_RealLoadTableAbstract(strFileName))
				{
					OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
					return false;
				}
				foreach (KeyValuePair<ushort, uint> pair in m_oTableAbstract.m_oMapFileIndex2Count)
				{
					if (!_ReadLoadByFileIndex(strFileName, pair.Key))
					{
						OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, (pair.Key));
						return false;
					}
				}
			}
			m_bRealLoad = true;
			return true;
		}
		string strText = m_pFileReader.ReadFile(strFileName);
		if (strText == null || strText.Equals(string.Empty))
		{
			OBBENOR.CLogProcessor.Instance().LOG_INF("InheritLevelTable::Load, Load file '{0}' fail", strFileName);
			return false;
		}
		
		OBBENOR.TxtTabFile txtTabFile = new OBBENOR.TxtTabFile(false);
		if (!txtTabFile.LoadContent(strText))
		{
			OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
			return false;
		}
		
		// Tracks the level of the last entry created, so consecutive rows with the same or an
		// empty Level are treated as one entry.
		ushort wLastLevel = 0;
		for (int dwRow = 0; dwRow < txtTabFile.GetRowCount(); dwRow++)
		{
			string strlevel;
			txtTabFile.GetUtf16StringWithoutEmpty(dwRow, "Level", string.Empty, out strlevel);
			
			ushort wLevel = 0;
			txtTabFile.GetUInt16(dwRow, "Level", 0, out wLevel);
			// An empty Level in the first row means the table has no entries; this counts as a
			// successful, empty load.
			if (strlevel == string.Empty && dwRow == 0)
			{
				OBBENOR.CLogProcessor.Instance().LOG_INF("InheritLevelTable::Load, Column name 'Level' is empty in Row {0}!", dwRow + 3);
				
				m_bRealLoad = true;
				return true;
			}
			
			InheritLevelConf pTableCfg = null;
			// A new entry starts on the first row, or when Level is non-empty and differs from the
			// previous entry; the row-0 case is needed because a first level of 0 would equal the
			// initial wLastLevel. For example, Levels 1, "", 1, 2 create entries 1 and 2 only, and
			// the Cost columns are read from the rows where each entry starts.
			if ((strlevel != string.Empty && wLastLevel != wLevel) || dwRow == 0)
			{
				// A level that reappears after a different one, e.g. 1, 2, 1, fails the whole load
				// as a duplicate.
				if (_GetInheritLevelConf(wLevel) != null)
				{
					OBBENOR.CLogProcessor.Instance().LOG_CRI("InheritLevelTable::Load, Error in line {0}, Key '{1}' already exists!", dwRow + 3, wLevel);
					return false;
				}
				pTableCfg = new InheritLevelConf();
				pTableCfg.m_wLevel = wLevel;
				
				txtTabFile.GetUInt32(dwRow, "HeroCost", 0, out pTableCfg.m_dwHeroCost);
				txtTabFile.GetUInt32(dwRow, "SkillCost", 0, out pTableCfg.m_dwSkillCost);
				txtTabFile.GetUInt32(dwRow, "EquipCost", 0, out pTableCfg.m_dwEquipCost);
				
				m_oMapCfg[pTableCfg.m_wLevel] = pTableCfg;
				m_oMapKey2Line[pTableCfg.m_wLevel] = (uint)(dwRow + 3);
				m_oMapLine2Key[(uint)(dwRow + 3)] = pTableCfg.m_wLevel;
			}
			else
			{
				// Continuation rows add nothing and keep the previous level, which already has an
				// entry, so the lookup below never returns null.
				wLevel = wLastLevel;
			}
			
			pTableCfg = _GetInheritLevelConf(wLevel);

			wLastLevel = pTableCfg.m_wLevel;
		}

		m_bRealLoad = true;
		return true;
	}

	/// <summary>
	/// Stores the manager, reader, name and format; with bRealLoad false nothing is read until a
	/// getter needs data.
	/// </summary>
	public bool Load(CTableMgr oTableMgr, OBBENOR.IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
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
	/// Writes the binary form of a table parsed from text; binary sources are refused.
	/// </summary>
	public bool CreateOctetsFile()
	{
		if(!m_bIsTabFile)
		{
			return false;
		}
		if(!m_bRealLoad && !RealLoad())
		{
			return false;
		}

		// Single-file layout: the three maps go to the real name plus ".bytes", in the order
		// _RealLoad reads them back.
		if (FileCount == 1)
		{
			COctetsStream cStream = new COctetsStream();
			cStream.Marshal(m_oMapKey2Line);
			cStream.Marshal(m_oMapLine2Key);
			cStream.Marshal(m_oMapCfg);
			
			FileStream fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			fs.Write(cStream.Data(), 0, (Int32)cStream.Size());
			fs.Flush();
			fs.Close();
		}
		else
		{
			InheritLevelTableAbstract pAbstract = new InheritLevelTableAbstract();
			
			uint dwInterval = 0;
			// Chunk size is the entry count divided by FileCount, rounded up: 10 entries with
			// FileCount 3 give 4, so chunks hold 4, 4 and 2.
			if (m_oMapCfg.Count % (int)FileCount == 0)
			{
				dwInterval = (uint)m_oMapCfg.Count / FileCount;
			}
			else
			{
				dwInterval = (uint)m_oMapCfg.Count / FileCount + 1;
			}

			COctetsStream cStream = new COctetsStream();

			ushort wFileIndex = 1;
			uint dwWarningCount = 0;
			FileStream fs = null;
			// Entries are written in ascending key order as key/config pairs, the format
			// _ReadLoadByFileIndex expects, while the index records each key's line and chunk.
			foreach (KeyValuePair<ushort, InheritLevelConf> pair in m_oMapCfg)
			{
				TableAbstractData pData = new TableAbstractData();
				pData.m_dwLine = m_oMapKey2Line[pair.Key];
				pData.m_dwIndex = wFileIndex;

				cStream.Marshal(pair.Key);
				cStream.Marshal(pair.Value);

				pAbstract.m_oMapKey2TableAbstractData[pair.Key] = pData;
				
				dwWarningCount++;
				// Rewritten on every entry so the count for the current chunk ends up equal to its
				// final size.
				pAbstract.m_oMapFileIndex2Count[wFileIndex] = dwWarningCount;
				if (dwWarningCount == dwInterval)
				{
					// Chunk files are named with the chunk number before ".bytes", e.g. "x.txt"
					// gives "x.txt1.bytes", matching the ".txt." replacement in
					// _ReadLoadByFileIndex.
					fs = new FileStream(m_strRealFileName + (wFileIndex).ToString() + ".bytes", FileMode.Create, FileAccess.Write);
					fs.Write(cStream.Data(), 0, (Int32)cStream.Size());
					fs.Flush();
					fs.Close();
					cStream.Clear();
					dwWarningCount = 0;
					wFileIndex++;
				}
			}

			// Writes the last, shorter chunk; cStream is empty again afterwards, so the index
			// below starts in a fresh stream.
			if (cStream.Size() > 0)
			{
				fs = new FileStream(m_strRealFileName + (wFileIndex).ToString() + ".bytes", FileMode.Create, FileAccess.Write);
				fs.Write(cStream.Data(), 0, (Int32)cStream.Size());
				fs.Flush();
				fs.Close();
				cStream.Clear();
			}

			// Index layout: a compact count with key/TableAbstractData pairs, then a compact count
			// with chunk/entry-count pairs, as _RealLoadTableAbstract reads it.
			cStream.PushBackCompactUint32((uint)pAbstract.m_oMapKey2TableAbstractData.Count);
			foreach (KeyValuePair<ushort, TableAbstractData> pair in pAbstract.m_oMapKey2TableAbstractData)
			{
				cStream.Marshal(pair.Key);
				cStream.Marshal(pair.Value);
			}

			cStream.PushBackCompactUint32((uint)pAbstract.m_oMapFileIndex2Count.Count);
			foreach (KeyValuePair<ushort, uint> pair in pAbstract.m_oMapFileIndex2Count)
			{
				cStream.Marshal(pair.Key);
				cStream.Marshal(pair.Value);
			}

			fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			fs.Write(cStream.Data(), 0, (Int32)cStream.Size());
			fs.Flush();
			fs.Close();
		}

		return true;
	}

	/// <summary>
	/// Returns a cached entry if present; otherwise a full load in single-file or text mode, or in
	/// split mode loading just the chunk that the index names for this key. Returns null if the key
	/// is unknown or loading fails.
	/// </summary>
	public InheritLevelConf GetInheritLevelConf(ushort key)
	{
		InheritLevelConf pInheritLevelConf = null;
		if (m_oMapCfg.TryGetValue(key, out pInheritLevelConf) && pInheritLevelConf != null)
		{
			return pInheritLevelConf;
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
			TableAbstractData pData = null;
			if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out pData))
			{
				return null;
			}
			// The result is ignored; a failed chunk read simply leaves the key absent, so the
			// lookup below returns null.
			_ReadLoadByFileIndex(m_strRealFileName, (ushort)pData.m_dwIndex);
		}
		pInheritLevelConf = null;
		m_oMapCfg.TryGetValue(key, out pInheritLevelConf);
		return pInheritLevelConf;
	}

	/// <summary>
	/// Plain lookup in m_oMapCfg with no loading, used while parsing to detect duplicate levels.
	/// </summary>
	private InheritLevelConf _GetInheritLevelConf(ushort key)
	{
		InheritLevelConf pInheritLevelConf = null;
		if (!m_oMapCfg.TryGetValue(key, out pInheritLevelConf))
		{
			return null;
		}
		return pInheritLevelConf;
	}

	/// <summary>
	/// Forces a full load and returns the live map, not a copy.
	/// </summary>
	public SortedDictionary<ushort, InheritLevelConf> GetAllInheritLevelConf()
	{
		if (!m_bRealLoad && !RealLoad())
		{
			return null;
		}
		return m_oMapCfg;
	}

	/// <summary>
	/// In split mode only the index is loaded, since it already fills the key/line maps. Returns 0
	/// for an unknown key or failed load.
	/// </summary>
	public uint GetLineByKey(ushort key)
	{
		if (FileCount == 1 || m_bIsTabFile)
		{
			if (!m_bRealLoad && !RealLoad())
			{
				return 0;
			}
		}
		else
		{
			if (!_LoadTableAbstract())
			{
				return 0;
			}
		}
		uint dwLine = 0;
		if (!m_oMapKey2Line.TryGetValue(key, out dwLine))
		{
			return 0;
		}
		return dwLine;
	}

	/// <summary>
	/// Counts keys known to the line map, which in split mode comes from the index and so includes
	/// keys whose chunks are not yet read.
	/// </summary>
	public uint GetCount()
	{
		if (FileCount == 1 || m_bIsTabFile)
		{
			if (!m_bRealLoad && !RealLoad())
			{
				return 0;
			}
		}
		else
		{
			if (!_LoadTableAbstract())
			{
				return 0;
			}
		}
		return (uint)m_oMapKey2Line.Count;
	}

	public bool GetKeyByLine(uint dwLine, out ushort key)
	{
		key = 0;
		if (FileCount == 1 || m_bIsTabFile)
		{
			if (!m_bRealLoad && !RealLoad())
			{
				return false;
			}
		}
		else
		{
			if (!_LoadTableAbstract())
			{
				return false;
			}
		}
		if (!m_oMapLine2Key.TryGetValue(dwLine, out key))
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Forces a full load, then rebuilds the entries keyed by source line, so iteration follows
	/// file order instead of level order; lines whose key has no entry are skipped.
	/// </summary>
	public SortedDictionary<uint, InheritLevelConf> GetAllTableCfgSortByLine()
	{
		if (!m_bRealLoad && !RealLoad())
		{
			return null;
		}
		SortedDictionary<uint, InheritLevelConf> cfgs = new SortedDictionary<uint, InheritLevelConf>();
		foreach (KeyValuePair<uint, ushort> pair in m_oMapLine2Key)
		{
			InheritLevelConf pCfg = GetInheritLevelConf(pair.Value);
			if (pCfg != null)
			{
				cfgs.Add(pair.Key, pCfg);
			}
		}
		return cfgs;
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
	/// Reads one chunk's entries into m_oMapCfg unless already loaded. Chunk 0 is rejected because
	/// chunks are numbered from 1, and a chunk with no recorded count is marked loaded without
	/// reading a file.
	/// </summary>
	private bool _ReadLoadByFileIndex(string strFilePath, ushort wFileIndex)
	{
		if (wFileIndex == 0) return false;

		if (m_oTableAbstract == null) return false;

		bool bLoaded = false;
		if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoaded) && bLoaded) return true;

		uint dwCount = 0;
		m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
		if (dwCount == 0)
		{
			m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
			return true;
		}
		OBBENOR.CLogProcessor.Instance().LOG_INF("InheritLevelTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);

		COctetsStream cStream = new COctetsStream();
		// The chunk number goes after ".txt", so "x.txt.bytes" with chunk 2 becomes
		// "x.txt2.bytes"; a path without ".txt." is left unchanged.
		string strFileName = strFilePath.Replace(".txt.", ".txt" + (wFileIndex).ToString() + ".");
		if (!m_pFileReader.ReadOctetsFile(strFileName, cStream))
		{
			OBBENOR.CLogProcessor.Instance().LOG_INF("InheritLevelTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
			return false;
		}
		try
		{
			for (uint i = 0; i < dwCount; i++)
			{
				ushort key = 0;
				InheritLevelConf data = new InheritLevelConf();
				cStream.UnMarshal(ref key);
				cStream.UnMarshal(data);

				// Add throws on a key already present, which the catch below reports as a failed
				// read; the chunk then stays marked unloaded.
				m_oMapCfg.Add(key, data);
			}
		}
		catch (Exception)
		{
			OBBENOR.CLogProcessor.Instance().LOG_CRI("InheritLevelTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
			return false;
		}

		m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;

		return true;
	}

	/// <summary>
	/// Reads the split-mode index once; it refuses single-file and text modes, and returns true for
	/// any path once an index is held.
	/// </summary>
	private bool _RealLoadTableAbstract(string strFilePath)
	{
		if (m_oTableAbstract != null) return true;

		if (FileCount == 1) return false;
		if (m_bIsTabFile) return false;
		if (strFilePath == string.Empty) return false;

		InheritLevelTableAbstract pAbstract = new InheritLevelTableAbstract();
		OBBENOR.CLogProcessor.Instance().LOG_INF("InheritLevelTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);
		COctetsStream cStream = new COctetsStream();
		if (!m_pFileReader.ReadOctetsFile(strFilePath, cStream))
		{
			OBBENOR.CLogProcessor.Instance().LOG_CRI("InheritLevelTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
			return false;
		}
		try
		{
			uint dwSize = 0;
			cStream.PopFrontCompactUint32(ref dwSize);
			for (uint i = 0; i < dwSize; i++)
			{
				ushort key = 0;
				TableAbstractData data = new TableAbstractData();
				cStream.UnMarshal(ref key);
				cStream.UnMarshal(data);
				pAbstract.m_oMapKey2TableAbstractData.Add(key, data);
			}
			cStream.PopFrontCompactUint32(ref dwSize);
			for (uint i = 0; i < dwSize; i++)
			{
				ushort key = 0;
				uint data = 0;
				cStream.UnMarshal(ref key);
				cStream.UnMarshal(ref data);
				pAbstract.m_oMapFileIndex2Count.Add(key, data);
				pAbstract.m_oMapFileIndex2Loaded.Add(key, false);
			}
		}
		catch (Exception)
		{
			OBBENOR.CLogProcessor.Instance().LOG_CRI("InheritLevelTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}
		// Assigned only after the whole index parsed, so a partial read never leaves a half-filled
		// index in place.
		m_oTableAbstract = pAbstract;

		// Copies each key's line into the key/line maps, so line queries work before any chunk is
		// read.
		foreach (KeyValuePair<ushort, TableAbstractData> pair in m_oTableAbstract.m_oMapKey2TableAbstractData)
		{
			m_oMapKey2Line[pair.Key] = pair.Value.m_dwLine;
			m_oMapLine2Key[pair.Value.m_dwLine] = pair.Key;
		}

		return true;
	}

	public InheritLevelTableAbstract TableAbstract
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
	
	private CTableMgr m_oTableMgr;
	private string m_strFileName;
	private string m_strRealFileName;
	private bool m_bRealLoad = false;
	private bool m_bIsTabFile = false;
	
	private OBBENOR.IFileReader m_pFileReader;
	private InheritLevelTableAbstract m_oTableAbstract;

	private SortedDictionary<ushort, uint> m_oMapKey2Line = new SortedDictionary<ushort, uint>(); // 主键key与行号line的对应关系
	private SortedDictionary<uint, ushort> m_oMapLine2Key = new SortedDictionary<uint, ushort>(); // 行号line与主键key的对应关系

	private SortedDictionary<ushort, InheritLevelConf> m_oMapCfg = new SortedDictionary<ushort, InheritLevelConf>();
}
