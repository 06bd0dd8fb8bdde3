/*
 * Loads skill-level rows keyed by SkillLevel, each holding a CostMoney value, and answers lookups
 * by key and by source line. Rows come either from a tab-separated text file or from binary files
 * generated from that text file. Load records the manager, reader and file name and may call
 * RealLoad; otherwise the lookup methods load the table on first use. CreateOctetsFile writes a
 * loaded text table as binary: a single file holding three maps when FileCount is 1, otherwise a
 * summary file plus numbered part files. In split binary mode a key lookup reads the summary and
 * then only the part file holding that key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using OBBENOR;

public class SkillLevelTable
{
	/// <summary>
	/// Summary of a split binary table: for each key, its source line and part index; for each part
	/// index, its row count and whether that part has been read into the config map.
	/// </summary>
	public class SkillLevelTableAbstract
	{
		public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();
		public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();
		public SortedDictionary<uint, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<uint, TableAbstractData>();
	}

	CTableMgr m_oTableMgr = null;
	string m_strFileName = string.Empty;
	string m_strRealFileName = string.Empty;
	/// <summary>
	/// Set only after every row or every part has been read; while it is true, _RealLoad returns at
	/// once without reading anything.
	/// </summary>
	bool m_bRealLoad = false;
	/// <summary>
	/// Chooses between parsing the text file and reading binary files; CreateOctetsFile works only
	/// when this is true.
	/// </summary>
	bool m_bIsTabFile = false;
	IFileReader m_pFileReader = null;
	SkillLevelTableAbstract m_oTableAbstract = null;
	/// <summary>
	/// Source lines are numbered from 3 for the first data row, so a 0 returned by GetLineByKey
	/// cannot be a real line.
	/// </summary>
	SortedDictionary<uint, uint> m_oMapKey2Line = new SortedDictionary<uint, uint>();
	SortedDictionary<uint, uint> m_oMapLine2Key = new SortedDictionary<uint, uint>();
	SortedDictionary<uint, SkillLevelCfg> m_oMapCfg = new SortedDictionary<uint, SkillLevelCfg>();

	/// <summary>
	/// Shared by every instance for both writing and reading: 1 means a single binary file, and a
	/// larger value means a summary plus that many part files.
	/// </summary>
	public static uint FileCount = 1;

	/// <summary>
	/// Loads the summary once, trying the configured name and then the suffixed name. It stores
	/// whichever name worked in m_strRealFileName, so later part reads use the same base path.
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

		string strRealFileName = string.Empty;
		// Example with suffix "en": "skill.txt.bytes" ends in "bytes", so the earlier dot is used
		// and the result is "skill_en.txt.bytes". "skill.txt" gives "skill_en.txt", and "skill"
		// gives "skill_en".
		int dot = m_strFileName.LastIndexOf('.');
		if (dot >= 0)
		{
			if (m_strFileName.Substring(dot + 1) == "bytes")
			{
				int tmp = m_strFileName.Substring(0, dot).LastIndexOf('.');
				if (tmp >= 0)
				{
					dot = tmp;
				}
			}

			strRealFileName = m_strFileName.Substring(0, dot) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(dot);
		}
		else
		{
			strRealFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}

		if (_RealLoadTableAbstract(strRealFileName))
		{
			m_strRealFileName = strRealFileName;
			return true;
		}

		return false;
	}

	/// <summary>
	/// Tries the configured name first, then the same name with the manager's suffix inserted,
	/// built exactly as in _LoadTableAbstract.
	/// </summary>
	public bool RealLoad()
	{
		if (_RealLoad(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		string strRealFileName = string.Empty;
		int dot = m_strFileName.LastIndexOf('.');
		if (dot >= 0)
		{
			if (m_strFileName.Substring(dot + 1) == "bytes")
			{
				int tmp = m_strFileName.Substring(0, dot).LastIndexOf('.');
				if (tmp >= 0)
				{
					dot = tmp;
				}
			}

			strRealFileName = m_strFileName.Substring(0, dot) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(dot);
		}
		else
		{
			strRealFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}

		if (_RealLoad(strRealFileName))
		{
			m_strRealFileName = strRealFileName;
			return true;
		}

		return false;
	}

	/// <summary>
	/// Reads the whole table from one source, chosen by m_bIsTabFile and FileCount.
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

		// Only the config map and the part loaded flags are cleared; the line maps keep whatever
		// they already held.
		m_oMapCfg.Clear();
		if (m_oTableAbstract != null)
		{
			m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();
		}
		CLogProcessor.Instance().LOG_INF("SkillLevelTable::Load, Begin Load file '{0}'", strFileName);

		if (!m_bIsTabFile)
		{
			if (SkillLevelTable.FileCount == 1)
			{
				COctetsStream data = new COctetsStream();
				if (!m_pFileReader.ReadOctetsFile(strFileName, data))
				{
					CLogProcessor.Instance().LOG_INF("SkillLevelTable::Load, Load file '{0}' fail", strFileName);
					return false;
				}

				try
				{
					// The order must match CreateOctetsFile, which marshals the same three maps in
					// this sequence.
					data.UnMarshal(m_oMapKey2Line);
					data.UnMarshal(m_oMapLine2Key);
					data.UnMarshal(m_oMapCfg);
				}
				catch (Exception)
				{
					CLogProcessor.Instance().LOG_CRI("SkillLevelTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			else
			{
				// In split binary mode strFileName is the summary file, and every part it lists is
				// then read into m_oMapCfg.
				if (!_RealLoadTableAbstract(strFileName))
				{
					CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
					return false;
				}

				// Because the loaded flags were cleared above, each part is read again here.
				// Because the config map was emptied, those reads do not meet keys already
				// present.
				foreach (KeyValuePair<ushort, uint> it in m_oTableAbstract.m_oMapFileIndex2Count)
				{
					if (!_ReadLoadByFileIndex(strFileName, it.Key))
					{
						CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, it.Key);
						return false;
					}
				}
			}

			m_bRealLoad = true;
			return true;
		}

		string strFileBuffer = m_pFileReader.ReadFile(strFileName);
		if ((strFileBuffer == null) || strFileBuffer.Equals(string.Empty))
		{
			CLogProcessor.Instance().LOG_INF("SkillLevelTable::Load, Load file '{0}' fail", strFileName);
			return false;
		}

		TxtTabFile pTabFile = new TxtTabFile(false);
		if (!pTabFile.LoadContent(strFileBuffer))
		{
			CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
			return false;
		}

		// Holds the previous row's key so that a run of rows belonging to one key can be
		// recognised.
		uint key2 = 0;
		for (int nLine = 0; nLine < pTabFile.GetRowCount(); nLine++)
		{
			string strKey2 = null;
			pTabFile.GetUtf16StringWithoutEmpty(nLine, "SkillLevel", string.Empty, out strKey2);

			uint key1 = 0;
			pTabFile.GetUInt32(nLine, "SkillLevel", 0, out key1);

			// An empty SkillLevel cell in the first data row counts as an empty table and a
			// successful load.
			if ((strKey2 == string.Empty) && (nLine == 0))
			{
				CLogProcessor.Instance().LOG_INF("SkillLevelTable::Load, Column name 'SkillLevel' is empty in Row {0}!", (nLine + 3));
				m_bRealLoad = true;
				return true;
			}

			SkillLevelCfg pTableCfg = null;
			if ((strKey2 != string.Empty && key2 != key1) || (nLine == 0))
			{
				// A key that repeats after a different key has come between fails the whole load.
				if (_GetSkillLevelCfg(key1) != null)
				{
					CLogProcessor.Instance().LOG_CRI("SkillLevelTable::Load, Error in line {0}, Key '{1}' already exists!", (nLine + 3), key1);
					return false;
				}

				pTableCfg = new SkillLevelCfg();
				pTableCfg.m_dwSkillLevel = key1;

				pTabFile.GetInt32(nLine, "CostMoney", 0, out pTableCfg.m_nCostMoney);

				m_oMapCfg[pTableCfg.m_dwSkillLevel] = pTableCfg;
				// This uses the same nLine + 3 numbering as the log messages, so reported rows and
				// stored lines agree.
				m_oMapKey2Line[pTableCfg.m_dwSkillLevel] = (uint)(nLine + 3);
				m_oMapLine2Key[(uint)(nLine + 3)] = pTableCfg.m_dwSkillLevel;
			}
			else
			{
				key1 = key2;
			}

			// A continuation row re-fetches the previous entry, and its key carries into the next
			// row's comparison.
			pTableCfg = _GetSkillLevelCfg(key1);
			key2 = pTableCfg.m_dwSkillLevel;
		}

		m_bRealLoad = true;
		return true;
	}

	/// <summary>
	/// Only stores its arguments unless bRealLoad is set; otherwise loading waits for the first
	/// lookup. bIsTabFile defaults to true.
	/// </summary>
	public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
	{
		m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
		m_pFileReader = pFileReader;
		m_bIsTabFile = bIsTabFile;

		if (bRealLoad)
			return RealLoad();
		else
			return true;
	}

	/// <summary>
	/// Writes binary files from a text table, loading the table first if needed. Returns false when
	/// the source is not a text file.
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

		if (SkillLevelTable.FileCount == 1)
		{
			COctetsStream data = new COctetsStream();
			data.Marshal(m_oMapKey2Line);
			data.Marshal(m_oMapLine2Key);
			data.Marshal(m_oMapCfg);
			// The output name is m_strRealFileName with ".bytes" appended, so "skill.txt" becomes
			// "skill.txt.bytes".
			System.IO.FileStream fs = new System.IO.FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			fs.Write(data.Data(), 0, (int)data.Size());
			fs.Flush();
			fs.Close();
		}
		else
		{
			SkillLevelTableAbstract tableAbstract = new SkillLevelTableAbstract();
			uint count = 0;
			// Rows per part is the total divided by FileCount, rounded up. For example, 10 entries
			// with FileCount 3 give 4 per part, written as parts 1, 2 and 3 holding 4, 4 and 2
			// rows.
			if (m_oMapCfg.Count % SkillLevelTable.FileCount == 0)
			{
				count = (uint)m_oMapCfg.Count / SkillLevelTable.FileCount;
			}
			else
			{
				count = (uint)m_oMapCfg.Count / SkillLevelTable.FileCount + 1;
			}

			COctetsStream data = new COctetsStream();
			ushort index = 1;
			uint cur_count = 0;
			System.IO.FileStream fs = null;

			SortedDictionary<uint, SkillLevelCfg>.Enumerator it = m_oMapCfg.GetEnumerator();
			while (it.MoveNext())
			{
				TableAbstractData abstractData = new TableAbstractData();
				abstractData.m_dwLine = m_oMapKey2Line[it.Current.Key];
				abstractData.m_dwIndex = index;
				data.Marshal(it.Current.Key);
				data.Marshal(it.Current.Value);
				tableAbstract.m_oMapKey2TableAbstractData[it.Current.Key] = abstractData;

				++cur_count;

				// Overwritten on each row, so it ends as the number of rows in that part.
				tableAbstract.m_oMapFileIndex2Count[index] = cur_count;

				if (cur_count == count)
				{
					// Part names append the index to the base name, for example
					// "skill.txt1.bytes". _ReadLoadByFileIndex rebuilds this name from
					// "skill.txt.bytes" by replacing ".txt.".
					fs = new System.IO.FileStream(m_strRealFileName + index.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
					fs.Write(data.Data(), 0, (int)data.Size());
					fs.Flush();
					fs.Close();

					data.Clear();
					cur_count = 0;
					++index;
				}
			}

			// Writes the last, partly filled part. When the last part filled exactly, data is
			// already empty here and no extra file is written.
			if (data.Size() > 0)
			{
				fs = new System.IO.FileStream(m_strRealFileName + index.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
				fs.Write(data.Data(), 0, (int)data.Size());
				fs.Flush();
				fs.Close();

				data.Clear();
			}

			// Summary layout, read back by _RealLoadTableAbstract: a compact count followed by
			// key/abstract pairs, then a compact count followed by index/row-count pairs.
			data.PushBackCompactUint32((uint)tableAbstract.m_oMapKey2TableAbstractData.Count);
			foreach (KeyValuePair<uint, TableAbstractData> pair in tableAbstract.m_oMapKey2TableAbstractData)
			{
				data.Marshal(pair.Key);
				data.Marshal(pair.Value);
			}
			data.PushBackCompactUint32((uint)tableAbstract.m_oMapFileIndex2Count.Count);
			foreach (KeyValuePair<ushort, uint> pair in tableAbstract.m_oMapFileIndex2Count)
			{
				data.Marshal(pair.Key);
				data.Marshal(pair.Value);
			}

			fs = new System.IO.FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			fs.Write(data.Data(), 0, (int)data.Size());
			fs.Flush();
			fs.Close();
		}

		return true;
	}

	/// <summary>
	/// Returns a cached entry directly. Otherwise it loads the whole table, or in split binary mode
	/// only the summary and the part holding the key, then looks again. An unknown key gives null.
	/// </summary>
	public SkillLevelCfg GetSkillLevelCfg(uint key)
	{
		SkillLevelCfg pTableCfg = null;

		if (m_oMapCfg.TryGetValue(key, out pTableCfg) && (pTableCfg != null))
		{
			return pTableCfg;
		}

		if ((SkillLevelTable.FileCount == 1) || m_bIsTabFile)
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

			TableAbstractData abstractData = null;
			if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out abstractData))
			{
				return null;
			}

			// The result is not checked; if the part fails to load, the lookup below returns null.
			_ReadLoadByFileIndex(m_strRealFileName, (ushort)abstractData.m_dwIndex);
		}

		pTableCfg = null;
		m_oMapCfg.TryGetValue(key, out pTableCfg);
		return pTableCfg;
	}

	/// <summary>
	/// Looks only in the map already loaded and never loads; parsing uses it to detect duplicates
	/// and continuation rows.
	/// </summary>
	private SkillLevelCfg _GetSkillLevelCfg(uint key)
	{
		SkillLevelCfg pTableCfg = null;

		if (!m_oMapCfg.TryGetValue(key, out pTableCfg))
		{
			return null;
		}

		return pTableCfg;
	}

	public SortedDictionary<uint, SkillLevelCfg> GetAllSkillLevelCfg()
	{
		if (!m_bRealLoad && !RealLoad())
		{
			return null;
		}

		return m_oMapCfg;
	}

	/// <summary>
	/// In split binary mode the summary alone fills the line maps, so no part file is read here.
	/// </summary>
	public uint GetLineByKey(uint key)
	{
		if ((SkillLevelTable.FileCount == 1) || m_bIsTabFile)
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

		uint dwLine;
		if (!m_oMapKey2Line.TryGetValue(key, out dwLine))
		{
			return 0;
		}

		return dwLine;
	}

	/// <summary>
	/// Counts through the key-to-line map. In split binary mode that map comes from the summary, so
	/// the count includes parts not yet read.
	/// </summary>
	public uint GetCount()
	{
		if ((SkillLevelTable.FileCount == 1) || m_bIsTabFile)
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

	public bool GetKeyByLine(uint dwLine, out uint key)
	{
		key = 0;

		if ((SkillLevelTable.FileCount == 1) || m_bIsTabFile)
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
	/// Loads everything, then keys the entries by source line so that iterating the result follows
	/// file order.
	/// </summary>
	public SortedDictionary<uint, SkillLevelCfg> GetAllTableCfgSortByLine()
	{
		if (!m_bRealLoad && !RealLoad())
		{
			return null;
		}

		SortedDictionary<uint, SkillLevelCfg> oMapLineOrderCfg = new SortedDictionary<uint, SkillLevelCfg>();
		SortedDictionary<uint, uint>.Enumerator it = m_oMapLine2Key.GetEnumerator();
		while (it.MoveNext())
		{
			SkillLevelCfg pTableCfg = GetSkillLevelCfg(it.Current.Value);
			if (pTableCfg != null)
			{
				oMapLineOrderCfg.Add(it.Current.Key, pTableCfg);
			}
		}

		return oMapLineOrderCfg;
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
	/// Reads one part file into m_oMapCfg at most once. Index 0 is rejected, and CreateOctetsFile
	/// never produces it.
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
		if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoaded))
		{
			if (bLoaded)
			{
				return true;
			}
		}

		uint count = 0;
		m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out count);
		// An unknown index or an empty part is marked loaded without reading the disk.
		if (count == 0)
		{
			m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
			return true;
		}

		CLogProcessor.Instance().LOG_INF("SkillLevelTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'",
            strFilePath, wFileIndex);
		COctetsStream data = new COctetsStream();
		// For index 2, turns the summary path "skill.txt.bytes" into the part path
		// "skill.txt2.bytes". A path without ".txt." is left unchanged.
		string strFileName = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
		if (!m_pFileReader.ReadOctetsFile(strFileName, data))
		{
			CLogProcessor.Instance().LOG_INF("SkillLevelTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail",
                strFilePath, wFileIndex);
			return false;
		}

		try
		{
			for (uint i = 0; i < count; ++i)
			{
				uint key = 0;
				SkillLevelCfg pTableCfg = new SkillLevelCfg();
				data.UnMarshal(ref key);
				data.UnMarshal(pTableCfg);

				// Add throws on a key already in the map, and the catch below reports that as a
				// failed read.
				m_oMapCfg.Add(key, pTableCfg);
			}
		}
		catch (Exception)
		{
			CLogProcessor.Instance().LOG_CRI("SkillLevelTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error",
                strFilePath, wFileIndex);
			return false;
		}

		m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
		return true;
	}

	/// <summary>
	/// Parses the summary file. It applies only to binary tables with FileCount above 1, and does
	/// nothing once a summary is held.
	/// </summary>
	private bool _RealLoadTableAbstract(string strFilePath)
	{
		if (m_oTableAbstract != null)
		{
			return true;
		}

		if (SkillLevelTable.FileCount == 1)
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

		SkillLevelTableAbstract tableAbstract = new SkillLevelTableAbstract();
		CLogProcessor.Instance().LOG_INF("SkillLevelTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);

		COctetsStream data = new COctetsStream();
		if (!m_pFileReader.ReadOctetsFile(strFilePath, data))
		{
			CLogProcessor.Instance().LOG_CRI("SkillLevelTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
			return false;
		}

		try
		{
			uint count = 0;
			data.PopFrontCompactUint32(ref count);
			for (uint i = 0; i < count; ++i)
			{
				uint key = 0;
				TableAbstractData abstractData = new TableAbstractData();
				data.UnMarshal(ref key);
				data.UnMarshal(abstractData);
				tableAbstract.m_oMapKey2TableAbstractData.Add(key, abstractData);
			}

			data.PopFrontCompactUint32(ref count);
			for (uint i = 0; i < count; ++i)
			{
				ushort fileIndex = 0;
				uint fileCount = 0;
				data.UnMarshal(ref fileIndex);
				data.UnMarshal(ref fileCount);

				tableAbstract.m_oMapFileIndex2Count.Add(fileIndex, fileCount);
				tableAbstract.m_oMapFileIndex2Loaded.Add(fileIndex, false);
			}
		}
		catch (Exception)
		{
			CLogProcessor.Instance().LOG_CRI("SkillLevelTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}

		// Assigned only after the whole file has parsed, so a failed parse leaves no summary and a
		// later call may retry.
		m_oTableAbstract = tableAbstract;

		// Copies each key's line into both line maps so that line and count queries work before
		// any part is read.
		foreach (KeyValuePair<uint, TableAbstractData> pair in m_oTableAbstract.m_oMapKey2TableAbstractData)
		{
			uint key = pair.Key;
			uint line = pair.Value.m_dwLine;

			m_oMapKey2Line[key] = line;
			m_oMapLine2Key[line] = key;
		}

		return true;
	}

	public SkillLevelTableAbstract TableAbstract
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
};
