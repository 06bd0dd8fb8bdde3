/*
 * Loads a table of monthly sign-in reward configurations, keyed by month, either by parsing a
 * tab-separated text file or by unmarshalling binary files that CreateOctetsFile writes. Load
 * records the manager, reader and file name, and reading happens then or lazily on the first
 * accessor; each loading path tries the plain file name first and then one with the manager's
 * suffix inserted. The static FileCount picks the binary layout: 1 means one file holding the
 * key-to-line, line-to-key and config maps, while a larger value means an index file plus numbered
 * part files, so GetSignConf can load only the part holding a key. All paths fill the same three
 * maps.
 */
using System;
using System.Collections.Generic;
using System.IO;
using OBBENOR;

public class SignTable
{
	public SignTable()
	{
	}

	/// <summary>
	/// Index read from the binary index file when the table is split into parts: per part index its
	/// entry count and whether it has been loaded, and per key its line and the part that holds it.
	/// </summary>
	public class SignTableAbstract
	{
		public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();
		public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();
		public SortedDictionary<ushort, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<ushort, TableAbstractData>();
	}

	/// <summary>
	/// Key-to-line and line-to-key are filled either while parsing text rows or from the index
	/// file, so line lookups work in split mode without loading any part.
	/// </summary>
	private SortedDictionary<ushort, uint> m_oMapKey2Line = new SortedDictionary<ushort, uint>();
	private SortedDictionary<uint, ushort> m_oMapLine2Key = new SortedDictionary<uint, ushort>();
	private SortedDictionary<ushort, SignConf> m_oMapCfg = new SortedDictionary<ushort, SignConf>();

	CTableMgr m_oTableMgr;
	private string m_strFileName;
	private string m_strRealFileName;
	/// <summary>
	/// Set once a full load has finished; _RealLoad then returns true at once, so the data is read
	/// at most once per instance.
	/// </summary>
	private bool m_bRealLoad = false;
	private bool m_bIsTabFile;
	IFileReader m_pFileReader;
	SignTableAbstract m_oTableAbstract;

	/// <summary>
	/// Shared by every instance, not per table; 1 selects the single binary file layout, and a
	/// larger value selects the index-plus-parts layout.
	/// </summary>
	public static uint FileCount = 1;

	/// <summary>
	/// Loads only the index for split binary data, trying the plain name first and then the
	/// suffixed name, and records whichever one worked as the real file name.
	/// </summary>
	bool _LoadTableAbstract()
	{
		if (m_oTableAbstract != null && m_strRealFileName != null) {
			return true;
		}
		if (_RealLoadTableAbstract(m_strFileName)) {
			m_strRealFileName = m_strFileName;
			return true;
		}
			
		string strFileNameWithSuffix = string.Empty;
		// Suffix insertion, also used in RealLoad: with suffix x, "a.txt.bytes" becomes
		// "a_x.txt.bytes" because a trailing "bytes" moves the split point to the previous dot,
		// "a.txt" becomes "a_x.txt", and "a" becomes "a_x".
		int dwPointPos = m_strFileName.LastIndexOf('.');
		if (dwPointPos >= 0) {
			if (m_strFileName.Substring(dwPointPos + 1) == "bytes") {
				int nIndex = m_strFileName.Substring(0, dwPointPos).LastIndexOf('.');
				if (nIndex >= 0) {
					dwPointPos = nIndex;
				}
			}
			strFileNameWithSuffix = m_strFileName.Substring(0, dwPointPos)
				+ "_" + m_oTableMgr.m_strTableFileNameSuffix
					+ m_strFileName.Substring(dwPointPos);  
		} else {
			strFileNameWithSuffix = m_strFileName
				+ "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}
		
		if(_RealLoadTableAbstract(strFileNameWithSuffix))
		{
			m_strRealFileName = strFileNameWithSuffix;
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Full load of every row or part, trying the plain name and then the suffixed name; the first
	/// name that loads becomes the real file name used for output and part lookups.
	/// </summary>
	public bool RealLoad()
	{
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }		

		string strFileNameWithSuffix = string.Empty;
		int dwPointPos = m_strFileName.LastIndexOf('.');
		if (dwPointPos >= 0) {
			if (m_strFileName.Substring(dwPointPos + 1) == "bytes") {
				int nIndex = m_strFileName.Substring(0, dwPointPos).LastIndexOf('.');
				if (nIndex >= 0) {
					dwPointPos = nIndex;
				}
			}
			strFileNameWithSuffix = m_strFileName.Substring(0, dwPointPos)
				+ "_" + m_oTableMgr.m_strTableFileNameSuffix
					+ m_strFileName.Substring(dwPointPos);  
		} else {
			strFileNameWithSuffix = m_strFileName
				+ "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}

        if (_RealLoad(strFileNameWithSuffix))
        {
            m_strRealFileName = strFileNameWithSuffix;
            return true;
        }

        return false;
	}
	
	/// <summary>
	/// Does the real reading for one file name; which branch runs depends on m_bIsTabFile and
	/// FileCount.
	/// </summary>
	public bool _RealLoad(string strFileName)
	{
        if (m_bRealLoad)
            return true;

        if (strFileName == string.Empty)
            return false;

		///处理本地文件
		m_oMapCfg.Clear();
        CLogProcessor.Instance().LOG_INF("SignTable::Load, Begin Load file '{0}'", strFileName);
		if(m_bIsTabFile == false)
		{
			// Single-file binary layout: the three maps must be read in the same order
			// CreateOctetsFile marshals them.
			if( FileCount == 1 )
			{
			
				COctetsStream oData = new COctetsStream();
				if (false == m_pFileReader.ReadOctetsFile(strFileName, oData)) {
                    CLogProcessor.Instance().LOG_INF("SignTable::Load, Load file '{0}' fail",
						strFileName);
					return false;
				}
				
				try
				{
					oData.UnMarshal(m_oMapKey2Line);
					oData.UnMarshal(m_oMapLine2Key);
					oData.UnMarshal(m_oMapCfg);
				}
				catch(System.Exception e)
				{
					CLogProcessor.Instance().LOG_CRI(
						"SignTable::Load, Load file '{0}' fail, UnMarshal Error",
						strFileName);
					return false;
				}
			}
			else
			{
				if( _RealLoadTableAbstract(strFileName) == false )
				{
					CLogProcessor.Instance().LOG_CRI(
						"MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error",
						strFileName);
					return false;
				}
				
				// The config map was cleared above, so every part is marked unloaded to force
				// _ReadLoadByFileIndex to read it again rather than skip parts already loaded
				// through GetSignConf.
				foreach(KeyValuePair<ushort, uint> iter in m_oTableAbstract.m_oMapFileIndex2Count)
				{
					m_oTableAbstract.m_oMapFileIndex2Loaded[iter.Key] = false;
					if( _ReadLoadByFileIndex(strFileName,  iter.Key) == false )
					{
						CLogProcessor.Instance().LOG_CRI(
							"MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error",
							strFileName, iter.Key);
						return false;
					}
				}
			}
			
			m_bRealLoad = true;
			return true;
			
			
			
		}
		

		string strFileContent = m_pFileReader.ReadFile(strFileName);
		if (strFileContent == null || strFileContent.Equals(string.Empty))
		{
			CLogProcessor.Instance().LOG_INF("SignTable::Load, Load file '{0}' fail",
			                                 strFileName);
			return false;
		}

		TxtTabFile oTxtTabFile = new TxtTabFile(false);
		if (!oTxtTabFile.LoadContent(strFileContent))
		{
			CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
			return false;
		}

		// Month of the previous row; rows whose Month cell is empty inherit it, so one month's
		// days can span several rows.
		ushort usPreMonth = 0;

		for (int dwRow = 0; dwRow < oTxtTabFile.GetRowCount(); dwRow ++)
		{
			string strKey;
			oTxtTabFile.GetUtf16StringWithoutEmpty(dwRow, "Month", string.Empty, out strKey);
			ushort key = 0; 
			oTxtTabFile.GetUInt16(dwRow, "Month", (ushort)0, out key);
			// An empty Month cell in the first row is treated as an empty table, which counts as a
			// successful load.
			if (strKey == string.Empty && dwRow == 0)
			{
				CLogProcessor.Instance().LOG_INF("SignTable::Load, Column name 'Month' is empty in Row {0}!",
				                                 dwRow + 3);
				m_bRealLoad = true;
				return true;
			}

			SignConf oSignConf = null;
			if ((strKey != string.Empty && usPreMonth != key) || dwRow == 0)
			{
				if (_GetSignConf(key) != null)
				{
					CLogProcessor.Instance().LOG_CRI("SignTable::Load, Error in line {0}, Key '{1}' already exists!",
					                                 dwRow + 3, key);
					return false;
				}
				oSignConf = new SignConf();

                oSignConf.m_wMonth = key;
                m_oMapCfg[oSignConf.m_wMonth] = oSignConf;
                m_oMapKey2Line[oSignConf.m_wMonth] = (uint)(dwRow + 3);
                m_oMapLine2Key[(uint)(dwRow + 3)] = oSignConf.m_wMonth;
			}
			else
			{
				key= usPreMonth;
			}

			oSignConf = _GetSignConf(key);

            bool bHasData = false;
            MonthSignData oMonthSignData = new MonthSignData();
            string strDay;
            oTxtTabFile.GetUtf16StringWithoutEmpty(dwRow, "Day", string.Empty, out strDay);
            // A row with an empty Day cell adds no reward entry, but a month it opened still
            // exists with whatever entries other rows supply.
            bHasData = (strDay != string.Empty);
            if (bHasData)
            {
                oTxtTabFile.GetUInt16(dwRow, "Day", (ushort)0, out oMonthSignData.m_wDay);
                oTxtTabFile.GetUInt32(dwRow, "ItemID", (uint)0, out oMonthSignData.m_dwItemID);
                oTxtTabFile.GetUInt16(dwRow, "ItemCount", (ushort)0, out oMonthSignData.m_wItemCount);
                oTxtTabFile.GetInt32(dwRow, "Gold", (int)0, out oMonthSignData.m_nGold);
				oTxtTabFile.GetUInt32(dwRow, "YuanBao", (uint)0, out oMonthSignData.m_dwYuanBao);
				oTxtTabFile.GetUInt16(dwRow, "DoubleVip", (ushort)0, out oMonthSignData.m_wDoubleVip);
				oTxtTabFile.GetUInt32(dwRow, "ThemeHeroItemID", (uint)0, out oMonthSignData.m_dwThemeHeroItemID);
				oTxtTabFile.GetUtf16String(dwRow, "ThemeHeroPicture", string.Empty, out oMonthSignData.m_strThemeHeroPicture);

                oSignConf.m_oSignData.Add(oMonthSignData);
            }

            usPreMonth = oSignConf.m_wMonth;
		}

		m_bRealLoad = true;
		return true;

	}

    /// <summary>
    /// With bRealLoad false nothing is read here, and the first accessor that needs data triggers
    /// the load; bIsTabFile chooses text parsing over binary reading.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
		m_pFileReader = pFileReader;
		m_bIsTabFile = bIsTabFile;

        if (bRealLoad)
            return RealLoad();

        return true;
    }
	
	/// <summary>
	/// Writes the binary form of a table that was loaded from text, so it refuses to run when the
	/// source was binary. Output names are the real file name with ".bytes" appended, and split
	/// parts also get their 1-based index before ".bytes".
	/// </summary>
	public bool CreateOctetsFile()
	{
		if(m_bIsTabFile == false)
		{
			return false;
		}
		if (!m_bRealLoad)
		{
			if (!RealLoad())
			{
				return false;
			}
		}
		if( FileCount == 1 )
		{
			COctetsStream oContent = new COctetsStream();
			oContent.Marshal(m_oMapKey2Line);
			oContent.Marshal(m_oMapLine2Key);
			oContent.Marshal(m_oMapCfg);
			
			FileStream stream = new FileStream(m_strRealFileName+ ".bytes", FileMode.Create, FileAccess.Write);
			stream.Write(oContent.Data(), 0, (int)oContent.Size());
			stream.Flush();
			stream.Close();
		}
		else
		{
			SignTableAbstract oTableAbstract = new SignTableAbstract();
			
			uint dwLimit = 0;
			// Entries per part is the config count divided by FileCount, rounded up. For example,
			// 10 months with FileCount 3 gives 4, so parts 1 and 2 hold 4 months and part 3 holds
			// the remaining 2.
			if( m_oMapCfg.Count % FileCount == 0 )
			{
				dwLimit = (uint)m_oMapCfg.Count / FileCount;
			}
			else
			{
				dwLimit = (uint)m_oMapCfg.Count / FileCount + 1;
			}
			
			COctetsStream oContent = new COctetsStream();
			ushort dwFileIndex = 1;
			uint nIndex = 0;
			FileStream stream = null;
			foreach (KeyValuePair<ushort, SignConf>iter in m_oMapCfg)
			{
				TableAbstractData oTableAbstractData = new TableAbstractData();
				oTableAbstractData.m_dwLine = m_oMapKey2Line[iter.Key];
				oTableAbstractData.m_dwIndex = dwFileIndex;
				
				oContent.Marshal(iter.Key);
				oContent.Marshal(iter.Value);

				oTableAbstract.m_oMapKey2TableAbstractData[iter.Key] = oTableAbstractData;
				
				nIndex++;
				// Holds the running count, so after the loop each part index maps to the number of
				// entries in that part.
				oTableAbstract.m_oMapFileIndex2Count[dwFileIndex] = nIndex;

				if( nIndex == dwLimit )
				{
					stream = new FileStream(m_strRealFileName + dwFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
					stream.Write(oContent.Data(), 0, (int)oContent.Size());
					stream.Flush();
					stream.Close();
					
					oContent.Clear();
					nIndex = 0;
					dwFileIndex++;
				}
			}
			
			// Writes the last, partly filled part that the in-loop check did not reach.
			if( oContent.Size() > 0 )
			{
				stream = new FileStream(m_strRealFileName + dwFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
				stream.Write(oContent.Data(), 0, (int)oContent.Size());
				stream.Flush();
				stream.Close();
				
				oContent.Clear();
			}
			
			// Index layout read back by _RealLoadTableAbstract: a compact count, then key and
			// abstract-data pairs, then a compact count, then part index and entry count pairs.
			oContent.PushBackCompactUint32((uint)oTableAbstract.m_oMapKey2TableAbstractData.Count);
			foreach (KeyValuePair<ushort, TableAbstractData>iter in oTableAbstract.m_oMapKey2TableAbstractData)
			{
				oContent.Marshal(iter.Key);
				oContent.Marshal(iter.Value);
			}
			
			oContent.PushBackCompactUint32((uint)oTableAbstract.m_oMapFileIndex2Count.Count);
			foreach (KeyValuePair<ushort, uint>iter in oTableAbstract.m_oMapFileIndex2Count)
			{
				oContent.Marshal(iter.Key);
				oContent.Marshal(iter.Value);
			}
			
			stream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			stream.Write(oContent.Data(), 0, (int)oContent.Size());
			stream.Flush();
			stream.Close();

		}
		
		return true;
	}

	/// <summary>
	/// Returns a cached config if present. Otherwise a text table or single-file table does a full
	/// load, while split binary data loads only the index and the one part listed for the key. If
	/// that part fails to load, the final lookup yields null.
	/// </summary>
	public SignConf GetSignConf(ushort key)
	{
		SignConf oSignConf = null;
		if (m_oMapCfg.TryGetValue(key, out oSignConf) && oSignConf != null)
		{
			return oSignConf;
		}
		
		if( FileCount == 1 || m_bIsTabFile == true)
		{
			if (!m_bRealLoad)
			{
				if (!RealLoad())
				{
					return null;
				}
			}		
		}
		else
		{
			if( _LoadTableAbstract() == false )
			{
				return null;
			}
			
			TableAbstractData oTableAbstractData = null;
			if( !m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out oTableAbstractData ) )
			{
				return null;
			}
			
			_ReadLoadByFileIndex(m_strRealFileName, (ushort)oTableAbstractData.m_dwIndex);
		}
		
		oSignConf = null;
		m_oMapCfg.TryGetValue(key, out oSignConf);
        return oSignConf;
	}

	private SignConf _GetSignConf(ushort key)
	{
		SignConf oSignConf = null;
		if (!m_oMapCfg.TryGetValue(key, out oSignConf)) {
			return null;
		}
		return oSignConf;
	}

	/// <summary>
	/// Always forces a full load, whatever the layout, because callers get the whole map.
	/// </summary>
	public SortedDictionary<ushort, SignConf> GetAllSignConf()
	{
		if (!m_bRealLoad)
		{
			if (!RealLoad())
			{
				return null;
			}
		}

		return m_oMapCfg;
	}
	
	/// <summary>
	/// In split mode only the index is needed, since it fills the key/line maps. A result of 0
	/// means either a failed load or an unknown key.
	/// </summary>
	public uint GetLineByKey(ushort key)
	{
		if( FileCount == 1 || m_bIsTabFile == true)
		{
			if (!m_bRealLoad)
			{
				if (!RealLoad())
				{
					return 0;
				}
			}		
		}
		else
		{
			if( !_LoadTableAbstract() )
			{
				return 0;
			}
		}
		
		uint line = 0;
		if (!m_oMapKey2Line.TryGetValue(key, out line))
		{
			return 0;
		}
		return line;
	}

	/// <summary>
	/// Counts keys in the key-to-line map, which in split mode comes from the index, so no part has
	/// to be read.
	/// </summary>
	public uint GetCount()
	{
		if( FileCount == 1 || m_bIsTabFile == true)
		{
			if (!m_bRealLoad)
			{
				if (!RealLoad())
				{
					return 0;
				}
			}		
		}
		else
		{
			if( !_LoadTableAbstract() )
			{
				return 0;
			}
		}
		
		return (uint)m_oMapKey2Line.Count;
	}
	
	public bool GetKeyByLine(uint dwLine, out ushort key)
	{
		key = 0;
		if( FileCount == 1 || m_bIsTabFile == true)
		{
			if (!m_bRealLoad)
			{
				if (!RealLoad())
				{
					return false;
				}
			}		
		}
		else
		{
			if( !_LoadTableAbstract() )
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
	/// Builds a new map ordered by line number. Keys whose config cannot be fetched are left out
	/// rather than added as null.
	/// </summary>
	public SortedDictionary<uint, SignConf> GetAllTableCfgSortByLine()
	{
		if (!m_bRealLoad)
		{
			if (!RealLoad())
			{
				return null;
			}
		}

		SortedDictionary<uint, SignConf> oMapCfgSortByLine = new SortedDictionary<uint, SignConf>();
		foreach (KeyValuePair<uint, ushort> iter in m_oMapLine2Key)
		{
			SignConf oSignConf = GetSignConf(iter.Value);
			if (oSignConf != null)
			{
				oMapCfgSortByLine.Add(iter.Key, oSignConf);
			}
		}

		return oMapCfgSortByLine;
	}

	public bool HasRealLoad { get { return m_bRealLoad; } }
	public string GetFileName() { return m_strFileName; }
	public string GetRealFileName() { return m_strRealFileName; }
	
	/// <summary>
	/// Reads one numbered part into the config map. The path is found by replacing ".txt." with
	/// ".txt" plus the part index, so "Sign.txt.bytes" becomes "Sign.txt2.bytes" for part 2,
	/// matching what CreateOctetsFile writes.
	/// </summary>
	bool _ReadLoadByFileIndex(string strFilePath,  ushort wFileIndex)
	{
		// Parts are numbered from 1, so index 0 is never valid.
		if( wFileIndex == 0 )
		{
			return false;
		}
		
		if( m_oTableAbstract == null )
		{
			return false;
		}
		
		bool bLoaded = false;
		if( m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoaded) && bLoaded )
		{
			return true;
		}
		
		uint dwCount = 0;
		m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
		
		//没必要读取了
		if( dwCount == 0 )
		{
			m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
			return true;
		}

		CLogProcessor.Instance().LOG_INF("SignTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);
		COctetsStream oData = new COctetsStream();
		string strRealFilePath = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
		if (false == m_pFileReader.ReadOctetsFile(strRealFilePath, oData))
		{
			CLogProcessor.Instance().LOG_INF("SignTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail",
			                                 strFilePath, wFileIndex);
			return false;
		}
		
		try
		{
			for(uint dwIndex = 0; dwIndex < dwCount; dwIndex++)
			{
				ushort key = 0;
				SignConf oSignConf = new SignConf();
				oData.UnMarshal(ref key);
				oData.UnMarshal(oSignConf);
				// Add throws on a key that is already in the map, and the catch below turns that
				// into a failed load.
				m_oMapCfg.Add(key, oSignConf);
			}
		}
		catch(System.Exception e)
		{
			CLogProcessor.Instance().LOG_CRI(
				"SignTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error",
				strFilePath, wFileIndex);
			return false;
		}
		
		m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
		return true;
	}
	
	/// <summary>
	/// Parses the index file for split binary data; any other layout, or a table already loaded,
	/// returns without reading.
	/// </summary>
	bool _RealLoadTableAbstract(string strFilePath)
	{
		if( m_oTableAbstract != null )
		{
			return true;
		}
		
		if( FileCount == 1 )
		{
			return false;
		}
		
		if( m_bIsTabFile == true )
		{
			return false;
		}

		if (strFilePath == string.Empty)
		{
			return false;
		}
		
		SignTableAbstract oTableAbstract = new SignTableAbstract();

		CLogProcessor.Instance().LOG_INF("SignTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);
		COctetsStream oData = new COctetsStream();
		if (false == m_pFileReader.ReadOctetsFile(strFilePath, oData))
		{
			CLogProcessor.Instance().LOG_CRI("SignTable::_LoadTableAbstract1, Load file '{0}' fail",
			                                 strFilePath);
			return false;
		}
		
		try
		{
			uint dwCount = 0;
			oData.PopFrontCompactUint32(ref dwCount);
			for(uint dwIndex = 0; dwIndex < dwCount; dwIndex++)
			{
				ushort key = 0;
				TableAbstractData oTableAbstractData = new TableAbstractData();
				oData.UnMarshal(ref key);
				oData.UnMarshal(oTableAbstractData);
				oTableAbstract.m_oMapKey2TableAbstractData.Add(key, oTableAbstractData);
			}
			
			oData.PopFrontCompactUint32(ref dwCount);
			for(uint dwIndex = 0; dwIndex < dwCount; dwIndex++)
			{
				ushort key = 0;
				uint count = 0;
				oData.UnMarshal(ref key);
				oData.UnMarshal(ref count);
				oTableAbstract.m_oMapFileIndex2Count.Add(key, count);
				oTableAbstract.m_oMapFileIndex2Loaded.Add(key, false);
			}
		}
		catch(System.Exception e)
		{
			CLogProcessor.Instance().LOG_CRI(
				"SignTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error",
				strFilePath);
			return false;
		}
		
		// Assigned only after the whole index parsed, so a failed parse leaves the table without
		// an index and a later call tries again.
		m_oTableAbstract = oTableAbstract;
		
		foreach (KeyValuePair<ushort, TableAbstractData>iter in m_oTableAbstract.m_oMapKey2TableAbstractData)
		{
			m_oMapKey2Line[iter.Key] = iter.Value.m_dwLine;
			m_oMapLine2Key[iter.Value.m_dwLine] = iter.Key;
		}
		
		return true;
	}
	public SignTableAbstract TableAbstract { get { return m_oTableAbstract; } }

    /// <summary>
    /// Always reports success; no validation is done on the loaded data.
    /// </summary>
    public bool Check()
    {
        return true;
    }

    public void InitUserData()
    {
       
    }


}
