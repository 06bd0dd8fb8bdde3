/*
 * Loads a table of SublimateCfg records keyed by a UInt16 ID, each holding a list of level nodes,
 * from either a tab-separated text file or binary octets files, and answers lookups by key or by
 * source line. Load stores the reader and mode and may load at once; otherwise each getter loads
 * on first use through RealLoad, which tries the given name first and then a name with the
 * manager's suffix inserted. The binary data is one file when the static FileCount is 1. Otherwise
 * CreateOctetsFile splits the records over numbered part files plus an index file, and key lookups
 * read the index first and then only the part that holds the key. Every path fills the same three
 * maps: key to line, line to key and key to config.
 */
using System;
using System.Collections.Generic;

public class SublimateTable
{
	/// <summary>
	/// Supplies m_strTableFileNameSuffix for the fallback file name.
	/// </summary>
	private CTableMgr m_oTableMgr = null;
	private string m_strFileName = null;
	/// <summary>
	/// The name that actually loaded, either the original or the suffixed one; null until a load
	/// succeeds. CreateOctetsFile builds its output names from it, and part files are located from
	/// it.
	/// </summary>
	private string m_strRealFileName = null;
	/// <summary>
	/// Set once all data is in memory; while it is true, _RealLoad returns at once, so the table is
	/// parsed only once.
	/// </summary>
	private bool m_bRealLoad = false;
	/// <summary>
	/// True selects text parsing through TxtTabFile; false selects reading binary octets files.
	/// </summary>
	private bool m_bIsTabFile = false;
	private OBBENOR.IFileReader m_pFileReader = null;

	#region 文件数量
	//文件数量
	static public UInt32 FileCount = 1;
	#endregion

	#region 映射表
	//key --> line
	private SortedDictionary<UInt16, UInt32> m_oMapKey2Line = new SortedDictionary<UInt16, UInt32>();
	//line --> key
	private SortedDictionary<UInt32, UInt16> m_oMapLine2Key = new SortedDictionary<UInt32, UInt16>();
	//key --> data
	private SortedDictionary<UInt16, SublimateCfg> m_oMapCfg = new SortedDictionary<UInt16, SublimateCfg>();
	#endregion

	#region 抽象表
	/// <summary>
	/// Index for split binary data: for each part (numbered from 1), whether it has been read and
	/// how many records it holds, and for each key its source line and part number.
	/// </summary>
	public class SublimateTableAbstract
	{
		public SortedDictionary<UInt16, bool> m_oMapFileIndex2Loaded = new SortedDictionary<UInt16, bool>();
		public SortedDictionary<UInt16, UInt32> m_oMapFileIndex2Count = new SortedDictionary<UInt16, UInt32>();
		public SortedDictionary<UInt16, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<UInt16, TableAbstractData>();
	}
	/// <summary>
	/// Stays null until _RealLoadTableAbstract parses an index file completely.
	/// </summary>
	private SublimateTableAbstract m_oTableAbstract = null;
	//加载抽象表
	private bool _LoadTableAbstract()
	{
		// The index is already read and a working name is known, so nothing more is needed.
		if (m_oTableAbstract != null && m_strRealFileName != null)
		{
			return true;
		}

		//尝试直接读取原始名的文件
		if (_RealLoadTableAbstract(m_strFileName)) 
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		
		//尝试通过后缀名读取文件
		string strFileName = string.Empty;
		// The fallback name inserts '_' and the suffix before the extension, and a trailing
		// '.bytes' is treated as part of a two-part extension. With suffix S: 'a.txt.bytes' gives
		// 'a_S.txt.bytes', 'a.txt' gives 'a_S.txt', and 'a' gives 'a_S'.
		int nIndex = m_strFileName.LastIndexOf('.');
		if (nIndex >= 0) 
		{
			if (m_strFileName.Substring(nIndex + 1) == "bytes")
			{
				int nLast = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
				if (nLast >= 0) nIndex = nLast;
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
	#endregion

	#region 加载表格数据
	//Real Load
	public bool RealLoad()
	{
		//尝试直接读取原始名的文件
		if (_RealLoad(m_strFileName)) 
		{
			// Remembered so that CreateOctetsFile and later part-file reads use the name that
			// opened.
			m_strRealFileName = m_strFileName;
			return true;
		}
		
		//尝试通过后缀名读取文件
		string strFileName = string.Empty;
		// Same fallback naming as in _LoadTableAbstract.
		int nIndex = m_strFileName.LastIndexOf('.');
		if (nIndex >= 0) 
		{
			if (m_strFileName.Substring(nIndex + 1) == "bytes")
			{
				int nLast = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
				if (nLast >= 0) nIndex = nLast;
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
	//从文件加载数据
	public bool _RealLoad(string strFileName)
	{
		// Already fully loaded, so the file is not read again whatever the name.
		if (m_bRealLoad) 
		{
			return true;
		}
        
		if (strFileName == string.Empty) 
		{
			return false;
		}

		// Clearing the loaded flags makes a split-mode load read every part again instead of
		// skipping them. The key and line maps are not cleared here.
		m_oMapCfg.Clear();
		if (m_oTableAbstract != null)
		{
			m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();
		}
		
		OBBENOR.CLogProcessor.Instance().LOG_INF("SublimateTable::Load, Begin Load file '{0}'", strFileName);

        if (!m_bIsTabFile)
        {
            // Single binary file: three maps in the fixed order key→line, line→key, key→config,
            // which is the order CreateOctetsFile writes them.
            if (FileCount == 1)
            {
                COctetsStream pFrame = new COctetsStream();
                if (!m_pFileReader.ReadOctetsFile(strFileName, pFrame))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_INF("SublimateTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }

                try
                {
                    pFrame.UnMarshal(m_oMapKey2Line);
                    pFrame.UnMarshal(m_oMapLine2Key);
                    pFrame.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("SublimateTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // Split binary: read the index, then every part it lists. One failing part fails
                // the whole load.
                if (!_RealLoadTableAbstract(strFileName))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }

                foreach(var item in m_oTableAbstract.m_oMapFileIndex2Count)
                {
                    if (!_ReadLoadByFileIndex(strFileName, item.Key))
                    {
                        OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, item.Key);
                        return false;
                    }
                }
            }

            m_bRealLoad = true;
            return true;
        }

        // Text path: each row is one level node of a record.
        string strContent = m_pFileReader.ReadFile(strFileName);
		if (strContent == null || strContent.Equals(string.Empty)) 
		{
			OBBENOR.CLogProcessor.Instance().LOG_INF("SublimateTable::Load, Load file '{0}' fail", strFileName);
			return false;
		}

		OBBENOR.TxtTabFile tab = new OBBENOR.TxtTabFile(false);
		if (!tab.LoadContent(strContent))
		{
			OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
			return false;
		}

		// Holds the key of the previous row so that continuation rows attach to it.
		UInt16 wPrevKey = 0;
		for (int row = 0; row < tab.GetRowCount(); ++row) 
		{
			string strKey_ID;
			tab.GetUtf16StringWithoutEmpty(row, "ID", string.Empty, out strKey_ID);
			
			UInt16 wKey_ID = 0;
			tab.GetUInt16(row, "ID", 0, out wKey_ID);
			
			//无内容
			if (strKey_ID == string.Empty && row == 0) 
			{
				OBBENOR.CLogProcessor.Instance().LOG_INF("SublimateTable::Load, Column name 'ID' is empty in Row {0}!", row+3);
				m_bRealLoad = true;
				return true;
			}

			//主键合法性检查
			SublimateCfg curCfg = null;
			// A new record starts on row 0, or when the ID cell is filled and differs from the
			// previous key. An empty ID, or a repeat of the previous ID, appends the row to the
			// previous record. Example: IDs 5, empty, 5, 7 give record 5 with up to three nodes,
			// then record 7. A key that reappears after a different key aborts the load as a
			// duplicate.
			if ((strKey_ID != string.Empty && wPrevKey != wKey_ID) || row == 0)
			{
				if (_GetSublimateCfg(wKey_ID) != null)
				{
					OBBENOR.CLogProcessor.Instance().LOG_CRI("SublimateTable::Load, Error in line {0}, Key '{1}' already exists!", row+3, wKey_ID);
					return false;
				}

				curCfg = new SublimateCfg();
				curCfg.m_wID = wKey_ID;
				m_oMapCfg[curCfg.m_wID] = curCfg;
				// Stores the record's first row as its line in both directions.
				m_oMapKey2Line[curCfg.m_wID] = (UInt32)(row + 3);
				m_oMapLine2Key[(UInt32)(row + 3)] = curCfg.m_wID;
			}
			else
			{
				wKey_ID = wPrevKey;
			}
			
			curCfg = _GetSublimateCfg(wKey_ID);
			bool bExist = false;
			SublimateLevelNode curNode = new SublimateLevelNode();
			
			{
				string strQuality;
				tab.GetUtf16StringWithoutEmpty(row, "Quality", string.Empty, out strQuality);
				// A row adds a node only when Quality is filled. A value that Enum.Parse rejects
				// aborts the whole load; numeric strings are accepted.
				bExist = (strQuality != string.Empty);
				if (bExist)
				{
					try
					{
						curNode.m_eQuality = (EQuality)Enum.Parse(typeof(EQuality), strQuality);
					}
					catch (System.Exception)
					{
						OBBENOR.CLogProcessor.Instance().LOG_CRI("SublimateTable::Load, Column name 'Quality' is error in Row {0}!", row+3);
						return false;
					}
				}
			}

			if (bExist)
			{
				// Missing cells default to 0.
				tab.GetUInt32(row, "Yuanbao", 0, out curNode.m_dwYuanbao);
				tab.GetUInt16(row, "HeroLevel", 0, out curNode.m_wHeroLevel);

				curCfg.m_oNodes.Add(curNode);
			}
			
			wPrevKey = curCfg.m_wID;
		}

		m_bRealLoad = true;
		return true;
	}

	/// <summary>
	/// With bRealLoad false nothing is read here, and the first getter loads the data. When loading
	/// now it returns RealLoad's result, otherwise true.
	/// </summary>
	public bool Load(CTableMgr oTableMgr, OBBENOR.IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
	{
		m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
		m_pFileReader = pFileReader;
		m_bIsTabFile = bIsTabFile;
		//立即加载数据
		if (bRealLoad) 
		{
			return RealLoad();
		}
		return true;
	}

	//创建二进制数据文件
	public bool CreateOctetsFile()
	{
		// Only a text source can be converted, and it is fully loaded first.
		if (!m_bIsTabFile)
		{
			return false;
		}
		if (!m_bRealLoad && !RealLoad())
		{
			return false;
		}

		// Single layout: all three maps go into realname + ".bytes".
		if (FileCount == 1)
		{
            COctetsStream os = new COctetsStream();
            os.Marshal(m_oMapKey2Line);
			os.Marshal(m_oMapLine2Key);
			os.Marshal(m_oMapCfg);

			System.IO.FileStream fileStream = 
				new System.IO.FileStream(m_strRealFileName+".bytes",
				                         System.IO.FileMode.Create,
				                         System.IO.FileAccess.Write);
			fileStream.Write(os.Data(), 0, (int)os.Size());
			fileStream.Flush();
			fileStream.Close();
		}
		else
		{
			SublimateTableAbstract TableAbstract = new SublimateTableAbstract();

			// Records per part, rounded up. Example: 10 records with FileCount 3 give 4, so parts
			// 1 and 2 hold 4 each and part 3 holds 2.
			UInt32 dwFileSize = 0;
			if (m_oMapCfg.Count % FileCount == 0)
			{
				dwFileSize = (UInt32)m_oMapCfg.Count / FileCount;
			}
			else
			{
				dwFileSize = (UInt32)m_oMapCfg.Count / FileCount + 1;
			}

            COctetsStream os = new COctetsStream();
			UInt16 wCurFileIndex = 1;
			UInt32 dwCurFileRecordCount = 0;
			System.IO.FileStream fileStream = null;
			foreach (KeyValuePair<UInt16, SublimateCfg> item in m_oMapCfg)
			{
                TableAbstractData oData = new TableAbstractData();
				oData.m_dwLine = m_oMapKey2Line[item.Key];
				oData.m_dwIndex = wCurFileIndex;

				os.Marshal(item.Key);
				os.Marshal(item.Value);

				TableAbstract.m_oMapKey2TableAbstractData[item.Key] = oData;

				dwCurFileRecordCount += 1;
				// Rewritten on every record, so each part ends up holding its final count.
				TableAbstract.m_oMapFileIndex2Count[wCurFileIndex] = dwCurFileRecordCount;
				// A full part is written to realname + number + ".bytes" (for 'a.txt', part 2 is
				// 'a.txt2.bytes'), then the buffer restarts for the next part.
				if (dwCurFileRecordCount == dwFileSize)
				{
					fileStream = new System.IO.FileStream(m_strRealFileName + wCurFileIndex.ToString() + ".bytes",
					                                      System.IO.FileMode.Create,
					                                      System.IO.FileAccess.Write);
					fileStream.Write(os.Data(), 0, (int)os.Size());
					fileStream.Flush();
					fileStream.Close();

					os.Clear();
					dwCurFileRecordCount = 0;
					wCurFileIndex += 1;
				}
			}
			
			// Writes the last, shorter part. When the count divides evenly the buffer is empty
			// here and no extra file is made.
			if (os.Size() > 0)
			{
				fileStream = new System.IO.FileStream(m_strRealFileName + wCurFileIndex.ToString() + ".bytes",
				                                      System.IO.FileMode.Create,
				                                      System.IO.FileAccess.Write);
				fileStream.Write(os.Data(), 0, (int)os.Size());
				fileStream.Flush();
				fileStream.Close();

				os.Clear();
			}

			// Index layout: a compact count followed by key/AbstractData pairs, then a compact
			// count followed by part/count pairs; _RealLoadTableAbstract reads them in this order.
			os.PushBackCompactUint32((UInt32)TableAbstract.m_oMapKey2TableAbstractData.Count);
			foreach (KeyValuePair<UInt16, TableAbstractData> item in TableAbstract.m_oMapKey2TableAbstractData)
			{
				os.Marshal(item.Key);
				os.Marshal(item.Value);
			}

			os.PushBackCompactUint32((UInt32)TableAbstract.m_oMapFileIndex2Count.Count);
			foreach (KeyValuePair<UInt16, UInt32> item in TableAbstract.m_oMapFileIndex2Count)
			{
				os.Marshal(item.Key);
				os.Marshal(item.Value);
			}

			fileStream = new System.IO.FileStream(m_strRealFileName + ".bytes",
			                                      System.IO.FileMode.Create,
			                                      System.IO.FileAccess.Write);
			fileStream.Write(os.Data(), 0, (int)os.Size());
			fileStream.Flush();
			fileStream.Close();
		}
		return true;
	}
    #endregion

	#region 根据各个索引,获取数据
	/// <summary>
	/// Returns a cached record at once. Otherwise the text and single-file modes load everything,
	/// while split mode reads the index and only the part that holds the key. Returns null for an
	/// unknown key or a failed load.
	/// </summary>
	public SublimateCfg GetSublimateCfg(UInt16 key)
	{
		SublimateCfg Cfg = null; 
		if (m_oMapCfg.TryGetValue(key, out Cfg) && Cfg != null) 
		{
			return Cfg;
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

			TableAbstractData TableAbstractData;
			if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out TableAbstractData))
			{
				return null;
			}

			// The return value is not checked. The lookup below decides the result, and it stays
			// null if the part did not load.
			_ReadLoadByFileIndex(m_strRealFileName, (UInt16)TableAbstractData.m_dwIndex);
		}
		Cfg = null;
		m_oMapCfg.TryGetValue(key, out Cfg);
		return Cfg;
	}
	
	/// <summary>
	/// Plain lookup with no loading. Parsing uses it to detect duplicate keys.
	/// </summary>
	private SublimateCfg _GetSublimateCfg(UInt16 key)
	{
		SublimateCfg Cfg = null; 
		if (m_oMapCfg.TryGetValue(key, out Cfg)) 
		{
			return Cfg;
		}
		return null;
	}

	/// <summary>
	/// Loading through RealLoad reads every part in split mode. The map is returned directly, so
	/// callers share it with this table.
	/// </summary>
	public SortedDictionary<UInt16, SublimateCfg> GetAllSublimateCfg()
	{
		if (!m_bRealLoad && !RealLoad()) 
		{
			return null;
		}
		return m_oMapCfg;
	}

	/// <summary>
	/// In split mode the index alone is enough, because it fills the line maps. 0 means not found
	/// or not loaded.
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
	/// Counts key→line entries, so in split mode it gives the number of keys from the index without
	/// reading any part.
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
	/// key is 0 whenever this returns false.
	/// </summary>
	public bool GetKeyByLine(UInt32 dwLine, out UInt16 key)
	{
		key = 0;
		if (FileCount == 1  || m_bIsTabFile)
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
    /// Entries are keyed and ordered by source line. Each value comes through GetSublimateCfg, and
    /// keys with no record are skipped.
    /// </summary>
    public SortedDictionary<UInt32, SublimateCfg> GetAllTableCfgSortByLine()
	{
		if (!m_bRealLoad && !RealLoad()) 
		{
			return null;
		}

        SortedDictionary<UInt32, SublimateCfg> oResult = new SortedDictionary<uint,SublimateCfg>();
		foreach(var item in m_oMapLine2Key)
		{
            SublimateCfg oCfg = GetSublimateCfg(item.Value);
			if (oCfg != null)
			{
				oResult.Add(item.Key, oCfg);
			}
		}
		return oResult;
	}

	//是否真正加载？
	public bool HasRealLoad
	{
		get {return m_bRealLoad;}
	}
	
	public string GetFileName()
	{
		return m_strFileName;
	}
	
	public string GetRealFileName()
	{
		return m_strRealFileName;
	}
	#endregion
	
	#region 根据索引加载
	private bool _ReadLoadByFileIndex(string strFilePath, UInt16 wFileIndex)
	{
		// Parts are numbered from 1, so index 0 is never valid.
		if (wFileIndex == 0)
		{
			return false;
		}

		if (m_oTableAbstract == null)
		{
			return false;
		}

		bool bSuccess = false;
		if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bSuccess) && bSuccess)
		{
			return true;
		}

		UInt32 dwFileRecordCount = 0;
		m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwFileRecordCount);
		// A part that is not listed, or has zero records, is marked read without opening a file.
		if (dwFileRecordCount == 0)
		{
			m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;	
			return true;
		}

		OBBENOR.CLogProcessor.Instance().LOG_INF("SublimateTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);

        COctetsStream pFrame = new COctetsStream();
        // Inserts the part number after ".txt": 'a.txt.bytes' with part 2 becomes 'a.txt2.bytes',
        // the name CreateOctetsFile writes for real name 'a.txt'.
        string strFileName = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        if (!m_pFileReader.ReadOctetsFile(strFileName, pFrame))
        {
            OBBENOR.CLogProcessor.Instance().LOG_INF("SublimateTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }

		try
		{
			for (UInt32 i = 0; i < dwFileRecordCount; ++i)
			{
				UInt16 wLevel = 0;
				SublimateCfg TempCfg = new SublimateCfg();
			
				pFrame.UnMarshal(ref wLevel);
				pFrame.UnMarshal(TempCfg);
				
				// Add throws when the key is already present. The catch below then fails the part,
				// and it stays unmarked.
				m_oMapCfg.Add(wLevel, TempCfg);
			}
		}
		catch (System.Exception)
		{
			OBBENOR.CLogProcessor.Instance().LOG_CRI("SublimateTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
			return false;
		}
		m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
		return true;
	}
	
	private bool _RealLoadTableAbstract(string strFilePath)
	{
		// An index already in memory is reused whatever path is passed.
		if (m_oTableAbstract != null)
		{
			return true;
		}

		// Only the split binary layout has an index file.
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

		// The index is parsed into a local object and stored only after the whole parse succeeds,
		// so a failure leaves the field null and a later call tries again.
		SublimateTableAbstract TableAbstract = new SublimateTableAbstract();
		
		OBBENOR.CLogProcessor.Instance().LOG_INF("SublimateTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);

        COctetsStream pFrame = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(strFilePath, pFrame))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SublimateTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }

        try
		{
			UInt32 dwSize = 0;
			pFrame.PopFrontCompactUint32(ref dwSize);
			for (UInt32 i = 0; i < dwSize; ++i)
			{
				UInt16 wKey = 0;
                TableAbstractData TableAbstractData = new TableAbstractData();
			
				pFrame.UnMarshal(ref wKey);
				pFrame.UnMarshal(TableAbstractData);
				
				TableAbstract.m_oMapKey2TableAbstractData.Add(wKey, TableAbstractData);
			}
			
			pFrame.PopFrontCompactUint32(ref dwSize);
			for (UInt32 i = 0; i < dwSize; ++i)
			{
				UInt16 wFileIndex = 0;
				UInt32 dwFileCount = 0;
				
				pFrame.UnMarshal(ref wFileIndex);
				pFrame.UnMarshal(ref dwFileCount);
				

				TableAbstract.m_oMapFileIndex2Count.Add(wFileIndex, dwFileCount);
				// Every listed part starts out unread.
				TableAbstract.m_oMapFileIndex2Loaded.Add(wFileIndex, false);
			}
		}
		catch (System.Exception)
		{
			OBBENOR.CLogProcessor.Instance().LOG_CRI("SublimateTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}

		m_oTableAbstract = TableAbstract;
		
		//载入映射表
		foreach(var item in m_oTableAbstract.m_oMapKey2TableAbstractData)
		{
			// Filling the line maps from the index makes line and count queries work before any
			// part is read.
			m_oMapKey2Line[item.Key] = item.Value.m_dwLine;
			m_oMapLine2Key[item.Value.m_dwLine] = item.Key; 
		}

		return true;
	}

	/// <summary>
	/// Null except in split binary mode after the index has loaded.
	/// </summary>
	public SublimateTableAbstract TableAbstract
	{
		get {return m_oTableAbstract;}
	}
	#endregion

	//数据一致性检查
	public bool Check()
	{
		return true;
	}
}
