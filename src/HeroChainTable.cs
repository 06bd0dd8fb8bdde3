/*
 * Loads a table of hero-chain records keyed by a 16-bit ID, either by parsing a tab-separated text
 * file or by unmarshalling binary data, and can write binary files back out from a parsed text
 * table. When the static FileCount is 1, the binary form is one file holding the key-to-row map,
 * the row-to-key map and the records. When FileCount is larger, the records are split across
 * numbered chunk files, plus an index file that maps each key to its row and chunk and stores each
 * chunk's record count. In chunked binary mode, GetHeroChainConf reads the index once and then
 * loads only the chunk that holds the requested key. The other accessors load the whole table on
 * first use.
 */
using System.Collections.Generic;
using System.IO;
using OBBENOR;
using System;

public class HeroChainTable
{
	/// <summary>
	/// Set by Load; its m_strTableFileNameSuffix is used to build the fallback file name when the
	/// configured name cannot be read.
	/// </summary>
	private CTableMgr m_oTableMgr = null;
    private string m_strFileName = null;
    /// <summary>
    /// The name that was actually read: either m_strFileName or the suffixed fallback.
    /// CreateOctetsFile derives its output names from it.
    /// </summary>
    private string m_strRealFileName = null;
    /// <summary>
    /// Once true, _RealLoad returns immediately without reading anything, so a table is parsed at
    /// most once per instance.
    /// </summary>
    private bool m_bRealLoad = false;
    private bool m_bIsTabFile = false;
    private IFileReader m_pFileReader = null;

    private HeroChainTableAbstract m_oTableAbstract = null;
    /// <summary>
    /// Row numbers are stored as the text row index plus 3, so the first data row is recorded as 3;
    /// m_oMapLine2Key is the exact inverse.
    /// </summary>
    private SortedDictionary<UInt16, UInt32> m_oMapKey2Line = new SortedDictionary<UInt16, UInt32>();
	private SortedDictionary<UInt32, UInt16> m_oMapLine2Key = new SortedDictionary<UInt32, UInt16>();
	private SortedDictionary<UInt16, HeroChainConf> m_oMapCfg = new SortedDictionary<UInt16, HeroChainConf>();
    /// <summary>
    /// Static, so every instance shares one chunk count. It must match the value used when the
    /// binary files were written, or the loaders will look for the wrong layout.
    /// </summary>
    public static UInt32 FileCount = 1;

	public HeroChainTable()
	{
	}

    /// <summary>
    /// Index data for chunked binary files. It maps each chunk index (starting at 1) to its record
    /// count and to whether that chunk has been read, and maps each key to its row and chunk.
    /// </summary>
    public class HeroChainTableAbstract
    {
	    public SortedDictionary<UInt16, bool> m_oMapFileIndex2Loaded = new SortedDictionary<UInt16, bool>();
	    public SortedDictionary<UInt16, UInt32> m_oMapFileIndex2Count = new SortedDictionary<UInt16, UInt32>();
	    public SortedDictionary<UInt16, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<UInt16, TableAbstractData>();
    }
	
    /// <summary>
    /// Returns true at once if the index is already loaded. Otherwise it tries the configured name
    /// first and then the suffixed name. Example with suffix S: "a.txt.bytes" becomes
    /// "a_S.txt.bytes" (a trailing "bytes" extension moves the insertion point back one more dot),
    /// "a.txt" becomes "a_S.txt", and "a" becomes "a_S".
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

        // The name-building below is the same as in RealLoad, so both look for the same fallback
        // file.
        string strAbstractFileName = string.Empty;
        int nPos = m_strFileName.LastIndexOf('.');
        if (nPos >= 0)
        {
            if(m_strFileName.Substring(nPos + 1) == "bytes")
            {
                int nPos2 = m_strFileName.Substring(0, nPos).LastIndexOf('.');
                if (nPos2 >= 0)
                {
                    nPos = nPos2;
                }
            }
            strAbstractFileName = m_strFileName.Substring(0, nPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPos);
        }
        else
        {
            strAbstractFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(strAbstractFileName))
        {
            m_strRealFileName = strAbstractFileName;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Loads the full table, trying the configured name and then the suffixed fallback, which is
    /// built as in _LoadTableAbstract. The name that succeeds is kept in m_strRealFileName.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strBinFileName = string.Empty;
        int nPos = m_strFileName.LastIndexOf('.');
        if (nPos >= 0)
        {
            if (m_strFileName.Substring(nPos + 1) == "bytes")
            {
                int nPos2 = m_strFileName.Substring(0, nPos).LastIndexOf('.');
                if (nPos2 >= 0)
                {
                    nPos = nPos2;
                }
            }
            strBinFileName = m_strFileName.Substring(0, nPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPos);
        }
        else
        {
            strBinFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(strBinFileName))
        {
            m_strRealFileName = strBinFileName;
            return true;
        }
        return false;
    }
	
    /// <summary>
    /// Public, but the callers here go through RealLoad so that m_strRealFileName gets set. The
    /// format is chosen by m_bIsTabFile and then by FileCount.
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
		
        // Clears records already read and marks every chunk unread, so chunks loaded earlier on
        // demand are read again rather than added twice.
        m_oMapCfg.Clear();
        if (m_oTableAbstract != null)
        {
            foreach (UInt16 wIndex in new List<UInt16>(m_oTableAbstract.m_oMapFileIndex2Loaded.Keys))
            {
                m_oTableAbstract.m_oMapFileIndex2Loaded[wIndex] = false;
            }
        }

        CLogProcessor.Instance().LOG_INF("HeroChainTable::Load, Begin Load file '{0}'", strFileName);
        if (!m_bIsTabFile)
        {
            if (FileCount == 1)
            {
                COctetsStream oOs = new COctetsStream();
                if (!m_pFileReader.ReadOctetsFile(strFileName, oOs))
                {
                    CLogProcessor.Instance().LOG_INF("HeroChainTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }

                try
                {
                    // The three maps must be read in the same order that CreateOctetsFile writes
                    // them.
                    oOs.UnMarshal(m_oMapKey2Line);
                    oOs.UnMarshal(m_oMapLine2Key);
                    oOs.UnMarshal(m_oMapCfg);
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("HeroChainTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // In chunked mode the whole table is loaded by reading the index and then each
                // chunk it lists. If any chunk fails, the load stops with m_bRealLoad still false.
                if (!_RealLoadTableAbstract(strFileName))
                {
                    CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }

                foreach (var it in m_oTableAbstract.m_oMapFileIndex2Count)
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

        string strTable = m_pFileReader.ReadFile(strFileName);
        if (strTable == null || strTable.Equals(string.Empty))
        {
            CLogProcessor.Instance().LOG_INF("HeroChainTable::Load, Load file '{0}' fail", strFileName);
            return false;
        }

        TxtTabFile oTxtTabFile = new TxtTabFile(false);
        if (!oTxtTabFile.LoadContent(strTable))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // key2 holds the ID of the previous record. A row whose ID cell is empty, or whose ID
        // equals the previous one, is treated as a continuation row and creates no record.
        UInt16 key2 = 0;
        for (int i = 0; i < oTxtTabFile.GetRowCount(); ++i)
		{
	        string strTestKey;
			oTxtTabFile.GetUtf16StringWithoutEmpty(i, "ID", string.Empty, out strTestKey);
            
            UInt16 key = 0;
	        oTxtTabFile.GetUInt16(i, "ID", (UInt16)0, out key);
			// An empty ID in the very first row makes the table count as loaded but empty.
			if(strTestKey == string.Empty && i==0)
			{
                CLogProcessor.Instance().LOG_INF("HeroChainTable::Load, Column name 'ID' is empty in Row {0}!", i + 3);
                m_bRealLoad = true;
				return true;
			}
            
            HeroChainConf obj = null;
	        // Row 0 always starts a record, even when its ID parses to 0, which is also key2's
	        // start value. Example with IDs 5, 5, 7, 5: rows 0 and 2 create records 5 and 7, row 1
	        // is skipped as a repeat of 5, and row 3 fails because 5 already exists and is not
	        // adjacent.
	        if ((strTestKey != string.Empty && key2 != key) || i == 0)
	        {
                if (_GetHeroChainConf(key) != null)
                {
                    CLogProcessor.Instance().LOG_CRI("HeroChainTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, key);
					return false;
                }

                obj = new HeroChainConf();
                
		        obj.m_wID = key;
		        oTxtTabFile.GetUInt32(i, "PreHeroID", 0, out obj.m_dwPreHeroID);
		        oTxtTabFile.GetUInt32(i, "NextHeroID", 0, out obj.m_dwNextHeroID);
		        oTxtTabFile.GetUInt32(i, "BuffID", 0, out obj.m_dwBuffID);
		        oTxtTabFile.GetUInt32(i, "BuffLevel", 0, out obj.m_dwBuffLevel);
		        oTxtTabFile.GetUInt32(i, "NextHeroBuff", 0, out obj.m_dwNextHeroBuff);
				m_oMapCfg[obj.m_wID] = obj;

                m_oMapKey2Line[obj.m_wID] = (UInt32)(i + 3);
				m_oMapLine2Key[(UInt32)(i + 3)] = obj.m_wID;
	        }
			else
			{
                // For a continuation row, the lookup below finds the previous record again, so
                // key2 is unchanged.
                key = key2;
			}

            obj = _GetHeroChainConf(key);
	        key2 = obj.m_wID;
        }
		
        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Stores the reader and file settings. With bRealLoad false nothing is read here, and loading
    /// happens on the first accessor call. bIsTabFile selects text parsing (the default) or binary
    /// unmarshalling.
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
    /// Writes binary files built from a parsed text table. It returns false for a binary source,
    /// and loads the text first if needed. Output names are m_strRealFileName plus ".bytes", with
    /// the chunk index inserted before ".bytes" for chunk files.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (!m_bIsTabFile)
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
        if (FileCount == 1)
        {
            COctetsStream oOs = new COctetsStream();
            oOs.Marshal(m_oMapKey2Line);
            oOs.Marshal(m_oMapLine2Key);
            oOs.Marshal(m_oMapCfg);
            // Single-file layout: the key-to-row map, the row-to-key map and the records, in the
            // order _RealLoad reads them back.
            FileStream o = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            o.Write(oOs.Data(), 0, (int)oOs.Size());
            o.Flush();
            o.Close();
        }
        else
        {
            HeroChainTableAbstract oTableAbstract = new HeroChainTableAbstract();
            UInt32 stepCount = 0;
            // stepCount is the number of records per chunk, rounded up. Example: 10 records with
            // FileCount 3 gives stepCount 4, so chunk 1 and chunk 2 hold 4 records and chunk 3
            // holds 2.
            if (m_oMapCfg.Count % FileCount == 0)
            {
                stepCount = (UInt32)(m_oMapCfg.Count / FileCount);
            }
            else
            {
                stepCount = (UInt32)(m_oMapCfg.Count / FileCount + 1);
            }

            COctetsStream oTableOs = new COctetsStream();
            UInt16 wFileIndex = 0x0001;
            UInt32 nCountInFile = 0;
            FileStream o = null;
            // Records are visited in ascending key order, so each chunk holds a contiguous range
            // of keys. Each entry records its row and the chunk it is about to be written to.
            foreach (var it in m_oMapCfg)
            {
                TableAbstractData oTableAbstractData = new TableAbstractData();
                oTableAbstractData.m_dwLine = m_oMapKey2Line[it.Key];
                oTableAbstractData.m_dwIndex = wFileIndex;

                oTableOs.Marshal(it.Key);
                oTableOs.Marshal(it.Value);

                oTableAbstract.m_oMapKey2TableAbstractData[it.Key] = oTableAbstractData;

                nCountInFile++;
                oTableAbstract.m_oMapFileIndex2Count[wFileIndex] = nCountInFile;

                // When a chunk is full, it is written and the stream is reset for the next index.
                // If the count divides evenly, the last chunk is written here and nothing is left
                // for the write after the loop.
                if (nCountInFile == stepCount)
                {
                    o = new FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                    o.Write(oTableOs.Data(), 0, (int)oTableOs.Size());
                    o.Flush();
                    o.Close();
					
                    oTableOs.Clear();
                    nCountInFile = 0;
                    wFileIndex++;
                }
            }
            // Writes the final, partly filled chunk; in the example above this is chunk 3 with its
            // 2 records.
            if (oTableOs.Size() > 0)
            {
                o = new FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                o.Write(oTableOs.Data(), 0, (int)oTableOs.Size());
                o.Flush();
                o.Close();

                oTableOs.Clear();
            }

            // Index layout: a compact count, then key/entry pairs, then a compact count, then
            // chunk-index/record-count pairs, which is the order _RealLoadTableAbstract reads.
            COctetsStream oOs = new COctetsStream();
            oOs.PushBackCompactUint32((UInt32)oTableAbstract.m_oMapKey2TableAbstractData.Count);
            foreach (var it in oTableAbstract.m_oMapKey2TableAbstractData)
            {
                oOs.Marshal(it.Key);
                oOs.Marshal(it.Value);
            }
            oOs.PushBackCompactUint32((UInt32)oTableAbstract.m_oMapFileIndex2Count.Count);
            foreach (var it in oTableAbstract.m_oMapFileIndex2Count)
            {
                oOs.Marshal(it.Key);
                oOs.Marshal(it.Value);
            }

            o = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            o.Write(oOs.Data(), 0, (int)oOs.Size());
            o.Flush();
            o.Close();
        }
        return true;
    }
	
    /// <summary>
    /// Returns a cached record if present. Otherwise a text source or a single binary file is
    /// loaded in full. In chunked mode only the index and the one chunk that holds the key are
    /// read. The final lookup decides the result, so a chunk read that fails gives null.
    /// </summary>
    public HeroChainConf GetHeroChainConf(UInt16 key)
    {
        HeroChainConf obj = null;
        if (m_oMapCfg.TryGetValue(key, out obj) && obj != null)
        {
            return obj;
        }

        // The m_bRealLoad check comes first because _RealLoad would otherwise clear m_oMapCfg
        // again.
        if (FileCount == 1 || m_bIsTabFile)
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
            if (!_LoadTableAbstract())
            {
                return null;
            }

            TableAbstractData oTableAbstractData = null;
            if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out oTableAbstractData))
            {
                return null;
            }

            // The return value is not checked here; a failed chunk read simply leaves the key
            // absent for the lookup below.
            _ReadLoadByFileIndex(m_strRealFileName, (UInt16)oTableAbstractData.m_dwIndex);
        }

        obj = null;
        m_oMapCfg.TryGetValue(key, out obj);
        return obj;
    }

    /// <summary>
    /// A plain lookup with no loading, used while parsing to detect repeated IDs.
    /// </summary>
    private HeroChainConf _GetHeroChainConf(UInt16 key)
    {
        HeroChainConf obj = null;
        if (!m_oMapCfg.TryGetValue(key, out obj))
        {
            return null;
        }
        return obj;
    }

    /// <summary>
    /// Forces a full load, so in chunked mode every chunk is read. The live map is returned, not a
    /// copy.
    /// </summary>
    public SortedDictionary<UInt16, HeroChainConf> GetAllHeroChainConf()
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
    /// In chunked mode, rows come from the index alone, since _RealLoadTableAbstract fills both row
    /// maps without reading any chunks. Returns 0 when the load fails or the key is unknown.
    /// </summary>
    public UInt32 GetLineByKey(UInt16 key)
    {
        if (FileCount == 1 || m_bIsTabFile)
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
            if (!_LoadTableAbstract())
            {
                return 0;
            }
        }

        UInt32 line = 0;
        if (!m_oMapKey2Line.TryGetValue(key, out line))
        {
            return 0;
        }
        return line;
    }

    /// <summary>
    /// Counts keys in the key-to-row map, which the index fills in chunked mode, so no records need
    /// to be loaded.
    /// </summary>
    public UInt32 GetCount()
    {
        if (FileCount == 1 || m_bIsTabFile)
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
            if (!_LoadTableAbstract())
            {
                return 0;
            }
        }
        return (UInt32)m_oMapKey2Line.Count;
    }

    /// <summary>
    /// key is 0 whenever this returns false.
    /// </summary>
    public bool GetKeyByLine(UInt32 dwLine, out UInt16 key)
    {
        key = 0;

        if (FileCount == 1 || m_bIsTabFile)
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
    /// Loads everything, then rebuilds the records keyed by row, in ascending row order. Keys whose
    /// record lookup returns null are left out.
    /// </summary>
    public SortedDictionary<UInt32, HeroChainConf> GetAllTableCfgSortByLine()
    {
        if (!m_bRealLoad)
        {
            if (!RealLoad())
            {
                return null;
            }
        }

        SortedDictionary<UInt32, HeroChainConf> m = new SortedDictionary<UInt32, HeroChainConf>();
        foreach (var obj in m_oMapLine2Key)
        {
            HeroChainConf cfg = GetHeroChainConf(obj.Value);
            if (cfg != null)
            {
                m.Add(obj.Key, cfg);
            }
        }
        return m;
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
    /// Reads one chunk and adds its records to m_oMapCfg. Chunk indices start at 1, so 0 is
    /// rejected, and the index must already be loaded. A chunk already marked loaded is not read
    /// again.
    /// </summary>
    private bool _ReadLoadByFileIndex(string strFilePath, UInt16 wFileIndex)
    {
        if (wFileIndex == 0)
        {
            return false;
        }

        if (m_oTableAbstract == null)
        {
            return false;
        }

        bool bIsLoaded = false;
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bIsLoaded))
        {
            if (bIsLoaded)
            {
                return true;
            }
        }

        UInt32 nCountInFile = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out nCountInFile);
        // A chunk with no records, or an index missing from the counts, is marked loaded without
        // opening any file.
        if (nCountInFile == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }

        CLogProcessor.Instance().LOG_INF("HeroChainTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);
        COctetsStream oOs = new COctetsStream();
        // The chunk path comes from the index path by inserting the index after ".txt". For
        // example, chunk 2 of "a.txt.bytes" is "a.txt2.bytes", which matches the names
        // CreateOctetsFile writes. A path without ".txt." is left unchanged.
        string strFrom = ".txt.";
        string strTo = ".txt" + wFileIndex.ToString() + ".";
        string strSubFilePath = strFilePath.Replace(strFrom, strTo);
        if (!m_pFileReader.ReadOctetsFile(strSubFilePath, oOs))
        {
            CLogProcessor.Instance().LOG_INF("HeroChainTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }

        try
        {
            for (UInt32 i = 0; i < nCountInFile; ++i)
            {
                UInt16 key = 0;
                HeroChainConf obj = new HeroChainConf();
                oOs.UnMarshal(ref key);
                oOs.UnMarshal(obj);
                // Add throws on a key that is already present; the catch below then reports
                // failure and leaves the chunk marked unread.
                m_oMapCfg.Add(key, obj);
            }
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("HeroChainTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }
        // The flag is set only after every record in the chunk has been read.
        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
        return true;
    }

    /// <summary>
    /// Reads the index file once. It refuses when FileCount is 1 or the source is text, so in those
    /// modes _LoadTableAbstract always falls through to a failure.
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

        // The index is built in a local object and assigned only after a full successful read, so
        // a failed read leaves m_oTableAbstract null and a later call can retry.
        HeroChainTableAbstract oTableAbstract = new HeroChainTableAbstract();
        CLogProcessor.Instance().LOG_INF("HeroChainTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);
        COctetsStream oOs = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(strFilePath, oOs))
        {
            CLogProcessor.Instance().LOG_CRI("HeroChainTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }

        try
        {
            UInt32 nCount = 0;
            oOs.PopFrontCompactUint32(ref nCount);
            for (UInt32 i = 0; i < nCount; ++i)
            {
                UInt16 key = 0;
                TableAbstractData oTableAbstractData = new TableAbstractData();
                oOs.UnMarshal(ref key);
                oOs.UnMarshal(oTableAbstractData);
                oTableAbstract.m_oMapKey2TableAbstractData.Add(key, oTableAbstractData);
            }

            oOs.PopFrontCompactUint32(ref nCount);
            for (UInt32 i = 0; i < nCount; ++i)
            {
                UInt16 key = 0;
                UInt32 value = 0;
                oOs.UnMarshal(ref key);
                oOs.UnMarshal(ref value);
                oTableAbstract.m_oMapFileIndex2Count.Add(key, value);
                // Every chunk listed in the index starts out unread.
                oTableAbstract.m_oMapFileIndex2Loaded.Add(key, false);
            }
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("HeroChainTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        m_oTableAbstract = oTableAbstract;
        // Copies rows from the index into both row maps, so row and count lookups work before any
        // chunk has been read.
        foreach (var it in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[it.Key] = it.Value.m_dwLine;
            m_oMapLine2Key[it.Value.m_dwLine] = it.Key;
        }

        return true;
    }

    /// <summary>
    /// Null until an index file has been read successfully, which only happens in chunked binary
    /// mode.
    /// </summary>
    public HeroChainTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }

    public bool Check()
	{
		return true;
	}
}
