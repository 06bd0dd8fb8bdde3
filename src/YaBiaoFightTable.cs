/*
 * Holds a table of YaBiaoFight records keyed by a byte ID, read either from a tab-separated text
 * file or from binary octet files that CreateOctetsFile writes from that text. Load records the
 * manager, reader and file name, and can defer reading: every query calls RealLoad or
 * _LoadTableAbstract first when needed. When FileCount is 1 the binary form is one file holding
 * the key/line maps and all records. When it is larger, records are split across numbered part
 * files, and an abstract file maps each key to its source line and part, so GetYaBiaoFight can
 * read just one part.
 */
using System;
using System.IO;
using System.Collections.Generic;
using OBBENOR;

public class YaBiaoFightTable
{
	/// <summary>
	/// Index for the split binary form: per part index whether it is loaded and how many records it
	/// holds, and per key its text line and part index.
	/// </summary>
	public class YaBiaoFightTableAbstract
	{
		public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();
		public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();
		public SortedDictionary<byte, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<byte, TableAbstractData>();
	}
	/// <summary>
	/// Static, so every instance shares it; 1 selects the single-file binary form and any larger
	/// value the split form.
	/// </summary>
	public static uint FileCount = 1;

	private CTableMgr m_oTableMgr;
	private string m_strFileName;
	private string m_strRealFileName;
	private bool m_bRealLoad;
	private bool m_bIsTabFile;
	private IFileReader m_pFileReader;
	private YaBiaoFightTableAbstract m_oTableAbstract;

	private SortedDictionary<byte, uint> m_oMapKey2Line = new SortedDictionary<byte, uint>();
	private SortedDictionary<uint, byte> m_oMapLine2Key = new SortedDictionary<uint, byte>();
	private SortedDictionary<byte, YaBiaoFight> m_oMapCfg = new SortedDictionary<byte, YaBiaoFight>();

	public YaBiaoFightTable()
	{
	}

	/// <summary>
	/// Returns early once the abstract and the real name are both known. Otherwise it tries the
	/// name as given, then a name with the manager's suffix inserted before the extension. With
	/// suffix "en", "a.txt.bytes" skips back past ".bytes" to the earlier dot and becomes
	/// "a_en.txt.bytes"; "a.txt" becomes "a_en.txt"; a name without a dot becomes "a_en".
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
		string strRealFilePath = string.Empty;
		int nPos = m_strFileName.LastIndexOf('.');
		if (nPos >= 0)
		{
			if (m_strFileName.Substring(nPos+1) == "bytes")
			{
				int nPos2 = m_strFileName.Substring(0, nPos).LastIndexOf('.');
				if (nPos2 >= 0)
				{
					nPos = nPos2;
				}
			}
			strRealFilePath = m_strFileName.Substring(0, nPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPos);
		}
		else
		{
			strRealFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}
		if (_RealLoadTableAbstract(strRealFilePath))
		{
			m_strRealFileName = strRealFilePath;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Uses the same two-name fallback as _LoadTableAbstract and records whichever name loaded as
	/// m_strRealFileName.
	/// </summary>
	public bool RealLoad()
	{
		if (_RealLoad(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		string strRealFilePath = string.Empty;
		int nPos = m_strFileName.LastIndexOf('.');
		if (nPos >= 0)
		{
			if (m_strFileName.Substring(nPos+1) == "bytes")
			{
				int nPos2 = m_strFileName.Substring(0, nPos).LastIndexOf('.');
				if (nPos2 >= 0)
				{
					nPos = nPos2;
				}
			}
			strRealFilePath = m_strFileName.Substring(0, nPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPos);
		}
		else
		{
			strRealFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}
		if (_RealLoad(strRealFilePath))
		{
			m_strRealFileName = strRealFilePath;
			return true;
		}
		return false;
	}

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

		// Emptying the records and the loaded flags together makes the split path below re-read
		// every part into an empty map.
		m_oMapCfg.Clear();
		if (m_oTableAbstract != null)
		{
			m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();
		}

		CLogProcessor.Instance().LOG_INF("YaBiaoFightTable::Load, Begin Load file '{0}'", strFileName);

		if (!m_bIsTabFile)
		{
			if (FileCount == 1)
			{
				COctetsStream loCS = new COctetsStream();
				if (!m_pFileReader.ReadOctetsFile(strFileName, loCS))
				{
					CLogProcessor.Instance().LOG_INF("YaBiaoFightTable::Load, Load file '{0}' fail", strFileName);
					return false;
				}
				try
				{
					// Read order must match the Marshal order in CreateOctetsFile.
					loCS.UnMarshal(m_oMapKey2Line);
					loCS.UnMarshal(m_oMapLine2Key);
					loCS.UnMarshal(m_oMapCfg);
				}
				catch (System.Exception)
				{
					CLogProcessor.Instance().LOG_CRI("YaBiaoFightTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			else
			{
				if (!_RealLoadTableAbstract(strFileName))
				{
					CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
					return false;
				}
				// One entry exists per part written by CreateOctetsFile, so this loads the whole
				// table.
				foreach (var objFileIndex in m_oTableAbstract.m_oMapFileIndex2Count)
				{
					if (!_ReadLoadByFileIndex(strFileName, objFileIndex.Key))
					{
						CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, objFileIndex.Key);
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
			CLogProcessor.Instance().LOG_INF("YaBiaoFightTable::Load, Load file '{0}' fail", strFileName);
			return false;
		}

		TxtTabFile oTableContent = new TxtTabFile(false);
		if (!oTableContent.LoadContent(strContent))
		{
			CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
			return false;
		}
    
		// Holds the ID of the record the previous row belonged to.
		byte key = 0;
		for (int i = 0; i < oTableContent.GetRowCount(); ++i)
		{
			string strIgnoreThisLine;
			// The text form detects a blank ID cell; Getbyte reads the same cell as a number.
			oTableContent.GetUtf16StringWithoutEmpty(i, "ID", string.Empty, out strIgnoreThisLine);
            byte SectionID0 = 0;
            oTableContent.Getbyte(i, "ID", 0, out SectionID0);
			// A blank ID on the first row counts as an empty table, and loading succeeds with no
			// records.
			if (strIgnoreThisLine == string.Empty && i == 0)
			{
				CLogProcessor.Instance().LOG_INF("YaBiaoFightTable::Load, Column name 'ID' is empty in Row {0}!", i + 3);
				m_bRealLoad = true;
				return true;
			}
			YaBiaoFight oTable = null;
            // A record starts on the first row even when its ID is 0 and equals the initial key,
            // or on a row with a non-blank ID that differs from the previous row's. Blank-ID rows
            // and rows repeating the previous ID are skipped without reading fields. For example,
            // IDs 5, blank, 7 give records 5 and 7. A repeat further down, such as 5, 7, 5, fails
            // as a duplicate.
            if ((strIgnoreThisLine != string.Empty && key != SectionID0) || i == 0)
			{
				if (_GetYaBiaoFight(SectionID0) != null)
				{
					CLogProcessor.Instance().LOG_CRI("YaBiaoFightTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, SectionID0);
					return false;
				}
				oTable = new YaBiaoFight();
                oTable.m_btID = SectionID0;

				oTableContent.GetUInt32(i, "Role1", 0, out oTable.m_dwRole1);

				oTableContent.GetUInt32(i, "Role2", 0, out oTable.m_dwRole2);

				oTableContent.GetUInt32(i, "Role3", 0, out oTable.m_dwRole3);

				oTableContent.GetUInt32(i, "Role4", 0, out oTable.m_dwRole4);

				oTableContent.GetInt32(i, "TotalFightingGrade", 0, out oTable.m_nTotalFightingGrade);

				oTableContent.GetUInt16(i, "DropBagID", 0, out oTable.m_wDropBagID);

				m_oMapCfg[oTable.m_btID] = oTable;
				m_oMapKey2Line[oTable.m_btID] = (uint)(i + 3);
				m_oMapLine2Key[(uint)(i + 3)] = oTable.m_btID;
			}
			else
			{
                SectionID0 = key;
			}
            // Both branches leave SectionID0 naming a stored record, so key follows it for the
            // next row.
            oTable = _GetYaBiaoFight(SectionID0);
			key = oTable.m_btID;
		}

		m_bRealLoad = true;
		return true;
	}

	/// <summary>
	/// bIsTabFile selects text parsing by default; with bRealLoad false nothing is read until the
	/// first query.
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
	/// Only a table parsed from text can be written out; it is loaded first if needed.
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

		// The single file name is m_strRealFileName plus ".bytes", e.g. "x.txt" gives
		// "x.txt.bytes".
		if (FileCount == 1)
		{
			COctetsStream loCS = new COctetsStream();
			loCS.Marshal(m_oMapKey2Line);
			loCS.Marshal(m_oMapLine2Key);
			loCS.Marshal(m_oMapCfg);

			FileStream fs1 = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			fs1.Write(loCS.Data(), 0, (int)loCS.Size());
			fs1.Flush();
			fs1.Close();
		}
		else
		{
			YaBiaoFightTableAbstract oTableAbstract = new YaBiaoFightTableAbstract();
			uint dwEachFileRowCount = 0;
			// Records per part is the ceiling of count over FileCount. For 10 records and
			// FileCount 3, that is 10/3+1 = 4: parts 1 and 2 hold 4 and part 3 holds 2.
			if (((uint)m_oMapCfg.Count) % FileCount == 0)
			{
				dwEachFileRowCount = ((uint)m_oMapCfg.Count) / FileCount;
			}
			else
			{
				dwEachFileRowCount = ((uint)m_oMapCfg.Count) / FileCount + 1;
			}
			COctetsStream loCS = new COctetsStream();
			ushort nFileIndex = 1;
			uint dwLocalIndex = 0;
			foreach (var objTableCfg in m_oMapCfg)
			{
				TableAbstractData oAbstractData = new TableAbstractData();
				oAbstractData.m_dwLine = m_oMapKey2Line[objTableCfg.Key];
				oAbstractData.m_dwIndex = nFileIndex;
				loCS.Marshal(objTableCfg.Key);
				loCS.Marshal(objTableCfg.Value);
				oTableAbstract.m_oMapKey2TableAbstractData[objTableCfg.Key] = oAbstractData;
				dwLocalIndex++;
				// Rewritten on each record so it ends as that part's record count.
				oTableAbstract.m_oMapFileIndex2Count[nFileIndex] = dwLocalIndex;
				if (dwLocalIndex == dwEachFileRowCount)
				{
					// Part names append the index, e.g. "x.txt2.bytes", which _ReadLoadByFileIndex
					// rebuilds from "x.txt.bytes".
					FileStream fs1 = new FileStream(m_strRealFileName + nFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
					fs1.Write(loCS.Data(), 0, (int)loCS.Size());
					fs1.Flush();
					fs1.Close();
					loCS.Clear();
					dwLocalIndex = 0;
					nFileIndex++;
				}
			}
			// Writes the short last part. When the count divides evenly the stream is already
			// empty and no extra file appears.
			if (loCS.Size() > 0)
			{
				FileStream fs1 = new FileStream(m_strRealFileName + nFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
				fs1.Write(loCS.Data(), 0, (int)loCS.Size());
				fs1.Flush();
				fs1.Close();
				loCS.Clear();
			}
			// The layout is a key count with key/data pairs, then a part count with index/count
			// pairs, matching the reads in _RealLoadTableAbstract.
			loCS.PushBackCompactUint32((uint)oTableAbstract.m_oMapKey2TableAbstractData.Count);
			foreach (var pair in oTableAbstract.m_oMapKey2TableAbstractData)
			{
				loCS.Marshal(pair.Key);
				loCS.Marshal(pair.Value);
			}
			loCS.PushBackCompactUint32((uint)oTableAbstract.m_oMapFileIndex2Count.Count);
			foreach (var pair in oTableAbstract.m_oMapFileIndex2Count)
			{
				loCS.Marshal(pair.Key);
				loCS.Marshal(pair.Value);
			}
			FileStream fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			fs.Write(loCS.Data(), 0, (int)loCS.Size());
			fs.Flush();
			fs.Close();
		}

		return true;
	}

	/// <summary>
	/// Answers from memory first. In split binary mode it loads the abstract and then only the part
	/// holding the key; otherwise it loads the full table. The final lookup decides the result, so
	/// a failed part read yields null.
	/// </summary>
	public YaBiaoFight GetYaBiaoFight(byte key)
	{
		YaBiaoFight oTable = null;
		if (m_oMapCfg.TryGetValue(key, out oTable) && oTable != null)
		{
			return oTable;
		}
		if (FileCount != 1 && !m_bIsTabFile)
		{
			if (!_LoadTableAbstract())
			{
				return null;
			}
			TableAbstractData objData = null;
			if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out objData))
			{
				return null;
			}
			_ReadLoadByFileIndex(m_strRealFileName, (ushort)objData.m_dwIndex);
		}
		else
		{
			if (!m_bRealLoad && !RealLoad())
			{
				return null;
			}
		}
		oTable = null;
		m_oMapCfg.TryGetValue(key, out oTable);
		return oTable;
	}

	/// <summary>
	/// Looks only in memory and never triggers loading; the text parser uses it to detect duplicate
	/// keys.
	/// </summary>
	private YaBiaoFight _GetYaBiaoFight(byte key)
	{
		YaBiaoFight oTable = null;
		if (!m_oMapCfg.TryGetValue(key, out oTable))
		{
			return null;
		}
		return oTable;
	}

	/// <summary>
	/// Returns the live dictionary, not a copy. In split mode RealLoad reads every part.
	/// </summary>
	public SortedDictionary<byte, YaBiaoFight> GetAllYaBiaoFight()
	{
		if (!m_bRealLoad && !RealLoad())
		{
			return null;
		}

		return m_oMapCfg;
	}

	/// <summary>
	/// Returns 0 for failure or an unknown key; lines recorded from text start at 3. In split
	/// binary mode only the abstract is needed, since it fills the line maps.
	/// </summary>
	public uint GetLineByKey(byte key)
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

		uint nLine = 0;
		if (!m_oMapKey2Line.TryGetValue(key, out nLine))
		{
			return 0;
		}

		return nLine;
	}

	/// <summary>
	/// Counts the key-to-line map, so in split mode no part has to be read.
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
		else if (!_LoadTableAbstract())
		{
			return 0;
		}

		return ((uint)m_oMapKey2Line.Count);
	}

	public bool GetKeyByLine(uint dwLine, out byte key)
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
	/// Keys the result by text line; each lookup goes through GetYaBiaoFight.
	/// </summary>
	public SortedDictionary<uint, YaBiaoFight> GetAllTableCfgSortByLine()
	{
		if (!m_bRealLoad && !RealLoad())
		{
			return null;
		}

		SortedDictionary<uint, YaBiaoFight> mapCfg = new SortedDictionary<uint, YaBiaoFight>();
		foreach (var pair in m_oMapLine2Key)
		{
			YaBiaoFight oT = GetYaBiaoFight(pair.Value);
			if (oT != null)
			{
				mapCfg.Add(pair.Key, oT);
			}
		}
		return mapCfg;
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
	/// Part indexes start at 1, so 0 is rejected, and the abstract must already be loaded. A part
	/// with a zero or absent count is marked loaded without reading. The path turns ".txt." into
	/// ".txt&lt;n&gt;."; a path without ".txt." is used unchanged.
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
			m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] =  true;
			return true;
		}

		CLogProcessor.Instance().LOG_INF("YaBiaoFightTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);

		COctetsStream loCS = new COctetsStream();
		string strLocalFilePath = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
		if (!m_pFileReader.ReadOctetsFile(strLocalFilePath, loCS))
		{
			CLogProcessor.Instance().LOG_INF("YaBiaoFightTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
			return false;
		}
		try
		{
			for (uint i = 0; i < dwCount; ++i)
			{
				byte key = 0;
				YaBiaoFight oT = new YaBiaoFight();
				loCS.UnMarshal(ref key);
				loCS.UnMarshal(oT);
				// Add throws on a key already present; the catch reports this as failure and
				// leaves the part unmarked.
				m_oMapCfg.Add(key, oT);
			}
		}
		catch (System.Exception)
		{
			CLogProcessor.Instance().LOG_CRI("YaBiaoFightTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
			return false;
		}
		m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] =  true;
		return true;
	}

	/// <summary>
	/// Applies only to the split binary form. Once an abstract exists it returns true whatever path
	/// is passed.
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

		YaBiaoFightTableAbstract oAbstract = new YaBiaoFightTableAbstract();
		CLogProcessor.Instance().LOG_INF("YaBiaoFightTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);

		COctetsStream loCS = new COctetsStream();
		if (!m_pFileReader.ReadOctetsFile(strFilePath, loCS))
		{
			CLogProcessor.Instance().LOG_CRI("YaBiaoFightTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
			return false;
		}
		try
		{
			uint dwCount = 0;
			loCS.PopFrontCompactUint32(ref dwCount);
			for (uint i = 0; i < dwCount; ++i)
			{
				byte key = 0;
				TableAbstractData oAbstractData = new TableAbstractData();
				loCS.UnMarshal(ref key);
				loCS.UnMarshal(oAbstractData);
				oAbstract.m_oMapKey2TableAbstractData.Add(key, oAbstractData);
			}
			loCS.PopFrontCompactUint32(ref dwCount);
			for (uint i = 0; i < dwCount; ++i)
			{
				ushort key = 0;
				uint dwR = 0;
				loCS.UnMarshal(ref key);
				loCS.UnMarshal(ref dwR);
				oAbstract.m_oMapFileIndex2Count.Add(key, dwR);
				// Every listed part starts unloaded.
				oAbstract.m_oMapFileIndex2Loaded.Add(key, false);
			}
		}
		catch (System.Exception)
		{
			CLogProcessor.Instance().LOG_CRI("YaBiaoFightTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}
		// Assigned only after the whole read succeeds, so a failure leaves it null and a later
		// call retries.
		m_oTableAbstract = oAbstract;
		foreach (var mapData in m_oTableAbstract.m_oMapKey2TableAbstractData)
		{
			// Filling the line maps here lets line and count queries work before any part is read.
			m_oMapKey2Line[mapData.Key] = mapData.Value.m_dwLine;
			m_oMapLine2Key[mapData.Value.m_dwLine] = mapData.Key;
		}

		return true;
	}

	public YaBiaoFightTableAbstract TableAbstract
	{
		get { return m_oTableAbstract; }
	}

	public bool Check()
	{
		return true;
	}

	public void InitUserData()
	{
	}
}
