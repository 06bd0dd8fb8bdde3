/*
 * Loads a table of time-window settings keyed by a 16-bit TimeID, either by parsing a
 * tab-separated text file or by reading binary ".bytes" data, and can write that binary data back
 * out. When the static FileCount is above 1 and binary mode is used, the binary data is split into
 * numbered part files plus an abstract file holding each key's line and part index. In that mode,
 * lookups load only the abstract and then the one part holding the key. Load must be called first,
 * because it supplies the table manager, the file reader and the file name that every later load
 * uses.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

public class TimeReceiveTable
{
	/// <summary>
	/// Shared by every instance. A value of 1 means one binary file; a higher value is the number
	/// of part files to write and read.
	/// </summary>
	public static uint FileCount = 1;

    /// <summary>
    /// In-memory form of the abstract file. It maps each part index to its record count and loaded
    /// flag, and each key to its line and part index.
    /// </summary>
    public class TimeReceiveTableAbstract
    {
        public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();
        public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();
        public SortedDictionary<ushort, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<ushort, TableAbstractData>();
    };

	public TimeReceiveTable()
	{

	}

	/// <summary>
	/// Loads only the abstract, first from the plain file name and then from the suffixed name. It
	/// succeeds at once if an abstract and a real file name are already set.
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
		// Builds the suffixed name by inserting "_" and the manager's suffix before the extension.
		// With suffix S, "a.txt.bytes" becomes "a_S.txt.bytes" because the ".bytes" extension is
		// stepped over, "a.txt" becomes "a_S.txt", and "a" becomes "a_S".
		string strTestFileName = string.Empty;
		int nIndex = m_strFileName.LastIndexOf('.');
		if (nIndex >= 0)
		{
			if (m_strFileName.Substring(nIndex+1) == "bytes")
			{
				int nTmpInd = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
				if (nTmpInd >= 0)
				{
					nIndex = nTmpInd;
				}
			}
			strTestFileName = m_strFileName.Substring(0, nIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nIndex);
		}
		else
		{
			strTestFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}		
		if (_RealLoadTableAbstract(strTestFileName))
		{
			m_strRealFileName = strTestFileName;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Full load that tries the plain name, then the suffixed name built as in _LoadTableAbstract.
	/// On success it records whichever name worked as the real file name, which CreateOctetsFile
	/// and GetTimeReceiveCfg use later.
	/// </summary>
	public bool RealLoad()
	{		
		if (_RealLoad(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		string strTestFileName = string.Empty;
		int nIndex = m_strFileName.LastIndexOf('.');
		if (nIndex >= 0)
		{
			if (m_strFileName.Substring(nIndex+1) == "bytes")
			{
				int nTmpInd = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
				if (nTmpInd >= 0)
				{
					nIndex = nTmpInd;
				}
			}
			strTestFileName = m_strFileName.Substring(0, nIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nIndex);
		}
		else
		{
			strTestFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}		
		if (_RealLoad(strTestFileName))
		{
			m_strRealFileName = strTestFileName;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns true at once after any successful full load. Only m_oMapCfg is cleared here, so the
	/// key and line maps keep any entries added by an earlier abstract load.
	/// </summary>
	public bool _RealLoad(string strFileName)
	{
		if (m_bRealLoad)				
			return true;		
		if (strFileName == string.Empty)		
			return false;

		m_oMapCfg.Clear();
		CLogProcessor.Instance().LOG_INF("TimeReceiveTable::Load, Begin Load file '{0}'", strFileName);
		if (!m_bIsTabFile)
		{
			// Single-file binary layout is the key-to-line map, then the line-to-key map, then the
			// config map, in the same order CreateOctetsFile writes them.
			if (FileCount == 1)
			{
				COctetsStream contentBuffer = new COctetsStream();
				if (!m_pFileReader.ReadOctetsFile(strFileName, contentBuffer))
				{
					CLogProcessor.Instance().LOG_INF("TimeReceiveTable::Load, Load file '{0}' fail", strFileName);
					return false;
				}
				try
				{
					contentBuffer.UnMarshal(m_oMapKey2Line);
					contentBuffer.UnMarshal(m_oMapLine2Key);
					contentBuffer.UnMarshal(m_oMapCfg);
				}
				catch (System.Exception ex)
				{
					CLogProcessor.Instance().LOG_CRI("TimeReceiveTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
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
				// Loaded flags are reset because m_oMapCfg was just cleared; otherwise parts
				// already read by GetTimeReceiveCfg would be skipped and their records lost.
				m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();
				foreach (KeyValuePair<ushort, uint> itorFileInd2Count in m_oTableAbstract.m_oMapFileIndex2Count)
				{
					if (!_ReadLoadByFileIndex(strFileName, itorFileInd2Count.Key))
					{
						CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, itorFileInd2Count.Key);
						return false;
					}
				}
			}
			m_bRealLoad = true;
		}
		else         
		{
			string content =m_pFileReader.ReadFile(strFileName);
            if (content == null || content.Equals(string.Empty))
            {
                CLogProcessor.Instance().LOG_INF("TimeReceiveTable::Load, Load file '{0}' fail", strFileName);
                return false;
            }
			TxtTabFile txttabfile = new TxtTabFile(false);
			if(!txttabfile.LoadContent(content))
			{
				CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
				return false;
			}

			// Holds the TimeID of the previous entry so that rows without a new ID can be credited
			// to it.
			ushort wLastTimeID = 0;
			for (int i = 0 ; i < txttabfile.GetRowCount(); ++i)
			{
				string temp;
				ushort key;
				txttabfile.GetUtf16StringWithoutEmpty(i, "TimeID", String.Empty, out temp);
				txttabfile.GetUInt16(i, "TimeID", 0, out key);

				// If the first row has an empty TimeID, the table counts as loaded with no
				// entries.
				if (temp == String.Empty && i == 0)
				{
					CLogProcessor.Instance().LOG_INF("TimeReceiveTable::Load, Column name 'TimeID' is empty in Row {0}!", (i + 3));
					m_bRealLoad = true;
					return true;
				}	
				TimeReceiveCfg pInfo = null;
				// Evaluated as (non-empty and different from the previous ID) or first row. So row
				// 0 always starts an entry, and a blank TimeID or a repeat of the previous ID does
				// not.
				if (temp != String.Empty && wLastTimeID != key || i == 0)
				{
					// A TimeID that appears again after a different ID in between counts as a
					// duplicate and fails the whole load.
					if(_GetTimeReceiveCfg(key) != null)
					{
						CLogProcessor.Instance().LOG_CRI("TimeReceiveTable::Load, Error in line {0}, Key '{1}' already exists!", (i + 3), key);
						return false;
					}

					pInfo = new TimeReceiveCfg();
					pInfo.m_wTimeID = key;
					txttabfile.GetUInt16(i, "HourBegin", 0, out pInfo.m_wHourBegin);
					txttabfile.GetUInt16(i, "HourEnd", 0, out pInfo.m_wHourEnd);
					txttabfile.GetUInt32(i, "Tili", 0, out pInfo.m_dwTili);
					txttabfile.GetUInt16(i, "ExtraYuanBaoProb", 0, out pInfo.m_wExtraYuanBaoProb);
					txttabfile.GetUInt32(i, "MinYuanBaoCount", 0, out pInfo.m_dwMinYuanBaoCount);
					txttabfile.GetUInt32(i, "MaxYuanBaoCount", 0, out pInfo.m_dwMaxYuanBaoCount);
					m_oMapCfg[pInfo.m_wTimeID] = pInfo;					
					m_oMapKey2Line[pInfo.m_wTimeID] = (uint)(i + 3);
					m_oMapLine2Key[(uint)(i + 3)] = pInfo.m_wTimeID;
				}
				else
				{
					// Continuation rows add nothing of their own; only the previous ID is carried
					// forward.
					key = wLastTimeID;
				}			
				pInfo = _GetTimeReceiveCfg(key);
				wLastTimeID = pInfo.m_wTimeID;
			}
			m_bRealLoad = true;
			return true;
		}
		return true;
	}

	/// <summary>
	/// Only stores the reader, file name and mode. When bRealLoad is false, loading is put off
	/// until the first accessor needs the data.
	/// </summary>
	public bool Load(CTableMgr oTableMgr, IFileReader pFileReader,
					  string strFileName, bool bRealLoad,bool bIsTabFile=true)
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
    /// Writes binary data only from a tab-file source, loading it first if needed. Output names are
    /// the real file name plus ".bytes", with a part number before ".bytes" for part files.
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
        if (TimeReceiveTable.FileCount == 1)
        {
            COctetsStream oBuffer = new COctetsStream();
            oBuffer.Marshal(m_oMapKey2Line);
            oBuffer.Marshal(m_oMapLine2Key);
			oBuffer.Marshal(m_oMapCfg);			
			System.IO.FileStream fs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
			fs.Write(oBuffer.Data(), 0, (int)oBuffer.Size());
			fs.Flush();
			fs.Close();
		}
        else
        {
            TimeReceiveTableAbstract oTableAbstractData = new TimeReceiveTableAbstract();
            
            uint dwKeyCountPerFile = 0;
            // Keys per part is the key count divided by FileCount, rounded up. For example, 10
            // keys with FileCount 3 gives 4 per part, so the parts hold 4, 4 and 2 keys.
            if (m_oMapCfg.Count % TimeReceiveTable.FileCount == 0)
            {
                dwKeyCountPerFile = (uint)m_oMapCfg.Count / TimeReceiveTable.FileCount;
            }
            else
            {
                dwKeyCountPerFile = (uint)m_oMapCfg.Count / TimeReceiveTable.FileCount + 1;
            }
            COctetsStream oBuffer = new COctetsStream();
            ushort wFileIndex = 1;
            uint dwCurKeyCount = 0;
			System.IO.FileStream fs = null;
            foreach (KeyValuePair<ushort, TimeReceiveCfg> itor in m_oMapCfg)
            {
                TableAbstractData oTableAbstract = new TableAbstractData();
                oTableAbstract.m_dwLine = m_oMapKey2Line[itor.Key];
                oTableAbstract.m_dwIndex = wFileIndex;

                oBuffer.Marshal(itor.Key);
                oBuffer.Marshal(itor.Value);

                oTableAbstractData.m_oMapKey2TableAbstractData[itor.Key] = oTableAbstract;

                ++dwCurKeyCount;
                // Holds the running count for the current part. After the loop, each part's entry
                // equals the number of records written into it.
                oTableAbstractData.m_oMapFileIndex2Count[wFileIndex] = dwCurKeyCount;
                if (dwCurKeyCount == dwKeyCountPerFile)
                {
                    string strFileName = m_strRealFileName + wFileIndex.ToString() + ".bytes";
					fs = new System.IO.FileStream(strFileName, System.IO.FileMode.Create, System.IO.FileAccess.Write);
					fs.Write(oBuffer.Data(), 0, (int)oBuffer.Size());
					fs.Flush();
					fs.Close();
                    oBuffer.Clear();
                    dwCurKeyCount = 0;
                    ++wFileIndex;
                }
            }
            // Writes the last part when it holds fewer than dwKeyCountPerFile keys.
            if (oBuffer.Size() > 0)
            {
                string strFileName = m_strRealFileName + wFileIndex.ToString() + ".bytes";
				fs = new System.IO.FileStream(strFileName, System.IO.FileMode.Create, System.IO.FileAccess.Write);
				fs.Write(oBuffer.Data(), 0, (int)oBuffer.Size());
				fs.Flush();
				fs.Close();
                oBuffer.Clear();
            }

            // Abstract layout is a compact count followed by key and TableAbstractData pairs, then
            // a compact count followed by part index and record count pairs.
            // _RealLoadTableAbstract reads it in this same order.
            oBuffer.PushBackCompactUint32((uint)oTableAbstractData.m_oMapKey2TableAbstractData.Count);
            foreach (KeyValuePair<ushort, TableAbstractData> itor in oTableAbstractData.m_oMapKey2TableAbstractData)
            {
                oBuffer.Marshal(itor.Key);
                oBuffer.Marshal(itor.Value);
            }
            oBuffer.PushBackCompactUint32((uint)oTableAbstractData.m_oMapFileIndex2Count.Count);
            foreach (KeyValuePair<ushort, uint> itor in oTableAbstractData.m_oMapFileIndex2Count)
            {
                oBuffer.Marshal(itor.Key);
                oBuffer.Marshal(itor.Value);
            }

            string strAbstractFile = m_strRealFileName + ".bytes";
			fs = new System.IO.FileStream(strAbstractFile, System.IO.FileMode.Create, System.IO.FileAccess.Write);
			fs.Write(oBuffer.Data(), 0, (int)oBuffer.Size());
			fs.Flush();
			fs.Close();			
        }
        return true;
    }
 
	/// <summary>
	/// Returns a cached entry if present. Otherwise it does a full load in single-file or tab mode,
	/// or loads the abstract and then only the part holding the key. Finally it looks the key up
	/// again, returning null if it is still absent.
	/// </summary>
	public TimeReceiveCfg GetTimeReceiveCfg(ushort key)
	{		
		TimeReceiveCfg pInfo = null;
		if (m_oMapCfg.TryGetValue(key, out pInfo) && pInfo != null)
		{
			return pInfo;
		}
		else if (TimeReceiveTable.FileCount == 1 || m_bIsTabFile)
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
			TableAbstractData oTableAbstractData = null;
			if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out oTableAbstractData))
			{
				return null;
			}
			// The result of this call is not checked; a failed part read simply leaves the final
			// lookup returning null.
			_ReadLoadByFileIndex(m_strRealFileName, (ushort)oTableAbstractData.m_dwIndex);
		}
		pInfo = null;
		m_oMapCfg.TryGetValue(key, out pInfo);
		return pInfo;

	}

	private TimeReceiveCfg _GetTimeReceiveCfg(ushort key)
	{
		TimeReceiveCfg pInfo = null;
		if (!m_oMapCfg.TryGetValue(key, out pInfo))
		{
			return null;
		}
		return pInfo;
	}

    /// <summary>
    /// Returns the live internal map, not a copy, after making sure a full load has happened.
    /// </summary>
    public SortedDictionary<ushort, TimeReceiveCfg> GetAllTimeReceiveCfg()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }
        return m_oMapCfg;
    }

	/// <summary>
	/// In multi-part binary mode, the abstract alone fills the key and line maps, so no part file
	/// is read. A result of 0 means not found or load failure; real lines from a text load start at
	/// 3.
	/// </summary>
	public uint GetLineByKey(ushort key)
	{
		if (TimeReceiveTable.FileCount == 1 || m_bIsTabFile)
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
		uint temp = 0;
        if (!m_oMapKey2Line.TryGetValue(key, out temp))
		{
			return 0;
		}
		return temp;
	}

	/// <summary>
	/// Counts keys from the line map. In multi-part mode this is the abstract's key count, even if
	/// no part has been loaded yet.
	/// </summary>
	public uint GetCount()
	{
		if (TimeReceiveTable.FileCount == 1 || m_bIsTabFile)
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
		if (TimeReceiveTable.FileCount == 1 || m_bIsTabFile)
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
    /// Re-keys the configs by line number so that iteration follows file order. Each entry comes
    /// through GetTimeReceiveCfg, and keys that return null are skipped.
    /// </summary>
    public SortedDictionary<uint, TimeReceiveCfg> GetAllTableCfgSortByLine()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }

        SortedDictionary<uint, TimeReceiveCfg> oTblList = new SortedDictionary<uint, TimeReceiveCfg>();
        foreach (KeyValuePair<uint, ushort> itorLine2Key in m_oMapLine2Key)
        {
            TimeReceiveCfg pInfo = GetTimeReceiveCfg(itorLine2Key.Value);
            if (pInfo != null)
            {
                oTblList.Add(itorLine2Key.Key, pInfo);
            }
        }
        return oTblList;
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
	/// Reads one part file into m_oMapCfg. Index 0 is never valid, since part numbering starts at
	/// 1, and the abstract must already be loaded.
	/// </summary>
	private bool _ReadLoadByFileIndex(string strFilePath, ushort wFileIndex)
    {
		if (wFileIndex == 0 )
        {
            return false;
        }

		if (m_oTableAbstract == null)
        {
            return false;
        }

        bool bLoaded = false;
		if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoaded)
			&& bLoaded)
        {
            return true;
        }

        uint dwCount = 0;
		m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
        // A part with no recorded count is marked loaded without touching the disk.
        if (dwCount == 0)
        {
			m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }

        
		CLogProcessor.Instance().LOG_INF("TimeReceiveTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);
        COctetsStream contentBuffer = new COctetsStream();
		// Derives the part file name from the abstract path by putting the index after ".txt". For
		// example, "a.txt.bytes" with index 2 becomes "a.txt2.bytes", which matches the names
		// CreateOctetsFile writes.
		string strByFile = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");	
		if (!m_pFileReader.ReadOctetsFile(strByFile, contentBuffer))
		{
			CLogProcessor.Instance().LOG_INF("TimeReceiveTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
			return false;
		}
        try
        {
            for (uint i = 0; i < dwCount; ++i)
            {                
				ushort key = 0;
				TimeReceiveCfg pInfo = new TimeReceiveCfg();
				contentBuffer.UnMarshal(ref key);
				contentBuffer.UnMarshal(pInfo);
				// Add throws on a key already in the map, and that exception is caught below and
				// reported as an unmarshal error, so the part is not marked loaded.
				m_oMapCfg.Add(key, pInfo);
            }            
        }
        catch (System.Exception ex)
		{
			CLogProcessor.Instance().LOG_CRI("TimeReceiveTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
			return false;
		}
		m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
        return true;
    }

	/// <summary>
	/// Reads the abstract file at most once per instance. It refuses in single-file or tab mode,
	/// where no abstract exists.
	/// </summary>
	private bool _RealLoadTableAbstract(string strFilePath)
    {
		if (m_oTableAbstract != null)
		{
			return true;
		}
		if (TimeReceiveTable.FileCount == 1)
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
		TimeReceiveTableAbstract oTableAbstract = new TimeReceiveTableAbstract();
		CLogProcessor.Instance().LOG_INF("TimeReceiveTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);
        COctetsStream contentBuffer = new COctetsStream();
		if (!m_pFileReader.ReadOctetsFile(strFilePath, contentBuffer))
		{
			CLogProcessor.Instance().LOG_CRI("TimeReceiveTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
			return false;
		}
		try
		{
			uint dwCount = 0;
			contentBuffer.PopFrontCompactUint32(ref dwCount);
			for (uint i = 0; i < dwCount; ++i)
			{
				ushort key = 0;
				TableAbstractData oTableAbstractData = new TableAbstractData();
				contentBuffer.UnMarshal(ref key);
				contentBuffer.UnMarshal(oTableAbstractData);
				oTableAbstract.m_oMapKey2TableAbstractData.Add(key, oTableAbstractData);
			}
			contentBuffer.PopFrontCompactUint32(ref dwCount);
			for (uint i = 0; i < dwCount; ++i)
			{
				ushort key = 0;
                uint count = 0;
				contentBuffer.UnMarshal(ref key);
				contentBuffer.UnMarshal(ref count);
				oTableAbstract.m_oMapFileIndex2Count.Add(key, count);
				oTableAbstract.m_oMapFileIndex2Loaded.Add(key, false);
			}			
		}
        catch (System.Exception ex)
		{
			CLogProcessor.Instance().LOG_CRI("TimeReceiveTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}
		// The abstract is stored only after the whole file parses, so a failed read leaves
		// m_oTableAbstract null and a later call tries again.
		m_oTableAbstract = oTableAbstract;
		foreach (KeyValuePair<ushort, TableAbstractData> itor in m_oTableAbstract.m_oMapKey2TableAbstractData)
		{
			// Copies lines from the abstract into the key and line maps, so line and count queries
			// work before any part is read.
			m_oMapKey2Line[itor.Key] = itor.Value.m_dwLine;
			m_oMapLine2Key[itor.Value.m_dwLine] = itor.Key;
		}
        return true;
    }

	public TimeReceiveTableAbstract TableAbstract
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
	/// Set by Load; its file-name suffix is used to build the fallback file name.
	/// </summary>
	private CTableMgr m_oTableMgr = null;
	private string m_strFileName = string.Empty;
	/// <summary>
	/// Name that actually loaded, plain or suffixed; CreateOctetsFile and part loading build their
	/// file names from it.
	/// </summary>
	private string m_strRealFileName = string.Empty;	
	/// <summary>
	/// Set only after every record has been loaded, and never set by per-key part loading.
	/// </summary>
	private bool m_bRealLoad = false;
	/// <summary>
	/// True means text source; false means binary ".bytes" source.
	/// </summary>
	private bool m_bIsTabFile = true;
	private IFileReader m_pFileReader = null;
	/// <summary>
	/// Null until _RealLoadTableAbstract succeeds in multi-part binary mode.
	/// </summary>
	private TimeReceiveTableAbstract m_oTableAbstract = null;

	/// <summary>
	/// Line numbers come from the text rows, the single binary file or the abstract, depending on
	/// mode.
	/// </summary>
	private SortedDictionary<ushort, uint> m_oMapKey2Line = new SortedDictionary<ushort, uint>();
	private SortedDictionary<uint, ushort> m_oMapLine2Key = new SortedDictionary<uint, ushort>();
	private SortedDictionary<ushort, TimeReceiveCfg> m_oMapCfg = new SortedDictionary<ushort, TimeReceiveCfg>();
}
