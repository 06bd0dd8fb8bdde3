/*
 * Holds a table of DianJinCfg entries keyed by DianJinLogicLevel, filled either by parsing a
 * tab-separated text file or by unmarshalling binary octets files that CreateOctetsFile writes.
 * Load records the manager, reader, name and format. RealLoad, or any accessor called later, then
 * fills m_oMapCfg and the key-to-line and line-to-key maps. It tries the given name first and
 * falls back to a name with the manager's suffix inserted. When FileCount is above one, the binary
 * data is split into numbered sub-files plus an abstract file that records each key's line and
 * sub-file and each sub-file's row count, so a single key can be served by reading just one
 * sub-file.
 */
using System;
using System.Collections.Generic;

public class DianJinCfgTable
{
    private CTableMgr m_oTableMgr;
    /// <summary>
    /// Name as passed to Load; m_strRealFileName below becomes whichever candidate name (plain or
    /// suffixed) actually loaded, and is used for later sub-file reads and as the base of written
    /// files.
    /// </summary>
    private string m_strFileName;
    private string m_strRealFileName;
    /// <summary>
    /// Once true, _RealLoad returns at once, so the table is read at most once per instance.
    /// </summary>
    private bool m_bRealLoad = false;

    // ~是否为tab文件
    private bool m_bIsTabFile;
    // tab文件读取接口
    private OBBENOR.IFileReader m_pFileReader;

    /// <summary>
    /// Index data for split binary tables: a per-sub-file loaded flag, a per-sub-file row count,
    /// and per key the TableAbstractData carrying its line number and sub-file index.
    /// </summary>
    public class DianJinCfgTableAbstract
    {
        /// <summary>
        /// Entries start false when the abstract is read and become true once _ReadLoadByFileIndex
        /// has loaded that sub-file.
        /// </summary>
        public SortedDictionary<UInt16, bool> m_oMapFileIndex2Loaded = new SortedDictionary<UInt16, bool>();
        public SortedDictionary<UInt16, UInt32> m_oMapFileIndex2Count = new SortedDictionary<UInt16, UInt32>();
        public SortedDictionary<UInt32, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<UInt32, TableAbstractData>();
    }

    // 存储非tab文件的概述信息~(把物理文件分成若干份的文件信息)
    private DianJinCfgTableAbstract m_oTableAbstract = null;

    // 存储行号和键值数据~(仅tab文件有效)
    private SortedDictionary<UInt32, UInt32> m_oMapKey2Line = new SortedDictionary<UInt32, UInt32>();
    /// <summary>
    /// Inverse of m_oMapKey2Line; when filled from a tab file, line numbers are the row index plus
    /// 3.
    /// </summary>
    private SortedDictionary<UInt32, UInt32> m_oMapLine2Key = new SortedDictionary<UInt32, UInt32>();

    // 存储数据实体~(CreateOctetsFile和GetDianJinCfg调用时会被加载)
    private SortedDictionary<UInt32, DianJinCfg> m_oMapCfg = new SortedDictionary<UInt32, DianJinCfg>();

    // 文件数量~(仅非tab文件会用到)
    public static UInt32 FileCount = 1;

	public DianJinCfgTable()
    {
	}

    /// <summary>
    /// Lighter counterpart of RealLoad for split binary tables: it only reads the abstract, trying
    /// the plain name and then the suffixed name, and returns early when both the abstract and the
    /// real name are already set.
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
        
        // Suffix goes before the extension, or before the inner extension when the name ends in
        // "bytes": with suffix "en", "Cfg.txt.bytes" becomes "Cfg_en.txt.bytes", "Cfg.txt" becomes
        // "Cfg_en.txt" and "Cfg" becomes "Cfg_en".
        string strFileName = string.Empty;
        int index = m_strFileName.LastIndexOf('.');
        if (index >= 0)
        {
            if (m_strFileName.Substring(index + 1) == "bytes")
            {
                int start = m_strFileName.Substring(0, index).LastIndexOf('.');
                if (start >= 0)
                {
                    index = start;
                }
            }

            strFileName = m_strFileName.Substring(0, index) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(index);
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
    /// Loads the whole table, first under the plain name and then under the suffixed name built the
    /// same way as in _LoadTableAbstract; the name that succeeds is kept in m_strRealFileName.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFileName = string.Empty;
        int index = m_strFileName.LastIndexOf('.');
        if (index >= 0)
        {
            if (m_strFileName.Substring(index + 1) == "bytes")
            {
                int start = m_strFileName.Substring(0, index).LastIndexOf('.');
                if (start >= 0)
                {
                    index = start;
                }
            }
            
            strFileName = m_strFileName.Substring(0, index) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(index);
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
    
    // 加载文件信息到自身
    public bool _RealLoad(string strFileName)
    {
        // If an earlier call succeeded this returns true for any name; otherwise it clears the
        // entity map and the sub-file loaded flags, so a retry under the second name starts
        // without entries left from the first attempt.
        if (m_bRealLoad)
        {
            return true;
        }

        if (strFileName == string.Empty)
        {
            return false;
        }

        m_oMapCfg.Clear();
        if (m_oTableAbstract != null)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();
        }
        
        OBBENOR.CLogProcessor.Instance().LOG_INF("DianJinCfgTable::Load, Begin Load file '{0}'", strFileName);
        // Binary branch: the single-file form holds everything in one stream, and the split form
        // goes through the abstract.
        if (!m_bIsTabFile)
        {
            // 非tab文件
            if (FileCount == 1)
            {
                COctetsStream oOctetsStream = new COctetsStream();
                if (!m_pFileReader.ReadOctetsFile(strFileName, oOctetsStream))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_INF("DianJinCfgTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }

                try
                {
                    // Read order must match the Marshal order in CreateOctetsFile: key-to-line
                    // map, then line-to-key map, then entities.
                    oOctetsStream.UnMarshal(m_oMapKey2Line);
                    oOctetsStream.UnMarshal(m_oMapLine2Key);
                    oOctetsStream.UnMarshal(m_oMapCfg);
                }
                catch (Exception)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("DianJinCfgTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // Split form: the abstract lists every sub-file with its row count, and each one
                // is read in turn; the first failing sub-file aborts the load without setting
                // m_bRealLoad.
                if(!_RealLoadTableAbstract(strFileName))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }

                foreach (KeyValuePair<UInt16, UInt32> kvp in m_oTableAbstract.m_oMapFileIndex2Count)
                {
                    if (!_ReadLoadByFileIndex(strFileName, kvp.Key))
                    {
                        OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, kvp.Key);
                        return false;
                    }
                }
            }
            m_bRealLoad = true;
            return true;
        }

        // Tab branch; a missing or empty file counts as a failed load.
        string strFileContent = m_pFileReader.ReadFile(strFileName);
        if(strFileContent == null || strFileContent.Equals(string.Empty))
        {
            OBBENOR.CLogProcessor.Instance().LOG_INF("DianJinCfgTable::Load, Load file '{0}' fail", strFileName);
            return false;
        }

        OBBENOR.TxtTabFile oTxtTabFile = new OBBENOR.TxtTabFile(false);
        if (!oTxtTabFile.LoadContent(strFileContent))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // Key of the previous row, used to recognise continuation rows that belong to the entry
        // above.
        UInt32 dwTempCfgKey = 0;
        for (int i = 0; i < oTxtTabFile.GetRowCount(); ++i)
        {
            string strFirstKey;
            // The key is read both as text and as a number, because the numeric read yields 0 for
            // an empty cell, and only the text shows whether the cell was blank.
            oTxtTabFile.GetUtf16StringWithoutEmpty(i, "DianJinLogicLevel", string.Empty, out strFirstKey);

            UInt32 dwKey = 0;
            oTxtTabFile.GetUInt32(i, "DianJinLogicLevel", 0, out dwKey);

            // A blank key in the first row makes the table count as loaded but empty; it holds no
            // entries.
            if (strFirstKey == string.Empty && i == 0)
            {
                OBBENOR.CLogProcessor.Instance().LOG_INF("DianJinCfgTable::Load, Column name 'DianJinLogicLevel' is empty in Row {0}!", i + 3);
                m_bRealLoad = true;
                return true;
            }

            DianJinCfg _data = null;
            if ((strFirstKey != string.Empty && dwTempCfgKey != dwKey) || i == 0)
            {
                if (_GetDianJinCfg(dwKey) != null)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("DianJinCfgTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, dwKey);
                    return false;
                }

                _data = new DianJinCfg();
                
                _data.m_dwDianJinLogicLevel = dwKey;
                // DianJinRate stays 0 when the cell is missing or not a number.
                oTxtTabFile.GetUInt32(i, "DianJinRate", 0, out _data.m_dwDianJinRate);
                
                m_oMapCfg[_data.m_dwDianJinLogicLevel] = _data;
                m_oMapKey2Line[_data.m_dwDianJinLogicLevel] = (UInt32)(i + 3);
                m_oMapLine2Key[(UInt32)(i + 3)] = _data.m_dwDianJinLogicLevel;
            }
            else
            {
                dwKey = dwTempCfgKey;
            }
            
            // Re-fetching through the map lets dwTempCfgKey follow either the new entry or the
            // entry being continued.
            _data = _GetDianJinCfg(dwKey);
            dwTempCfgKey = _data.m_dwDianJinLogicLevel;
        }

        m_bRealLoad = true;

        return true;
    }

    // 加载文件信息到成员中
    public bool Load(CTableMgr oTableMgr, OBBENOR.IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        // These settings feed every later lazy load; with bRealLoad false nothing is read until an
        // accessor needs data.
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

    // 创建非tab文件
    public bool CreateOctetsFile()
    {
        // Conversion runs only from a tab-loaded table; an instance configured for binary input
        // returns false.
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
            COctetsStream oOctetsStream = new COctetsStream();

            oOctetsStream.Marshal(m_oMapKey2Line);
            oOctetsStream.Marshal(m_oMapLine2Key);
            oOctetsStream.Marshal(m_oMapCfg);

            // The single file takes the real name plus ".bytes", so "Cfg_en.txt" is written as
            // "Cfg_en.txt.bytes".
            System.IO.FileStream file = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            file.Write(oOctetsStream.Data(), 0, (int)oOctetsStream.Size());
            file.Flush();
            file.Close();
        }
        else
        {
            DianJinCfgTableAbstract oTableAbstract = new DianJinCfgTableAbstract();

            UInt32 dwCountByFile = 0;
            // Ceiling division of entries per sub-file: 10 entries with FileCount 3 gives 4 per
            // file, so files 1, 2 and 3 hold 4, 4 and 2 entries.
            if (m_oMapCfg.Count % FileCount == 0)
            {
                dwCountByFile = (UInt32)m_oMapCfg.Count / FileCount;
            }
            else
            {
                dwCountByFile = (UInt32)m_oMapCfg.Count / FileCount + 1;
            }

            COctetsStream oOctetsStream = new COctetsStream();

            // Sub-file indices start at 1 because _ReadLoadByFileIndex treats 0 as reserved for
            // the abstract.
            UInt16 wFileIndex = 1;
            UInt32 dwCount = 0;
            foreach(KeyValuePair<UInt32, DianJinCfg> kvp in m_oMapCfg)
            {
                TableAbstractData oTableAbstractData = new TableAbstractData();
                oTableAbstractData.m_dwLine = m_oMapKey2Line[kvp.Key];
                oTableAbstractData.m_dwIndex = wFileIndex;

                oOctetsStream.Marshal(kvp.Key);
                oOctetsStream.Marshal(kvp.Value);
                oTableAbstract.m_oMapKey2TableAbstractData[kvp.Key] = oTableAbstractData;

                ++dwCount;
                // The running count overwrites the map value, so after the loop each index holds
                // its file's final row count.
                oTableAbstract.m_oMapFileIndex2Count[wFileIndex] = dwCount;

                // A full sub-file is written as the real name plus its index plus ".bytes" (for
                // example "Cfg.txt1.bytes"), then the stream and counter are reset for the next
                // index.
                if (dwCount == dwCountByFile)
                {
                    System.IO.FileStream oSubFile = new System.IO.FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                    oSubFile.Write(oOctetsStream.Data(), 0, (int)oOctetsStream.Size());
                    oSubFile.Flush();
                    oSubFile.Close();

                    oOctetsStream.Clear();
                    dwCount = 0;
                    ++wFileIndex;
                }
            }

            // 除不断导致,总会有数据需要存盘
            if (oOctetsStream.Size() > 0)
            {
                System.IO.FileStream oSubFile = new System.IO.FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                oSubFile.Write(oOctetsStream.Data(), 0, (int)oOctetsStream.Size());
                oSubFile.Flush();
                oSubFile.Close();

                oOctetsStream.Clear();
            }

            // 写索引表
            oOctetsStream.PushBackCompactUint32((UInt32)oTableAbstract.m_oMapKey2TableAbstractData.Count);
            // Abstract layout, which must match the reading order in _RealLoadTableAbstract: a
            // compact count followed by key and TableAbstractData pairs, then a compact count
            // followed by index and row-count pairs.
            foreach(KeyValuePair<UInt32, TableAbstractData> kvp in oTableAbstract.m_oMapKey2TableAbstractData)
            {
                oOctetsStream.Marshal(kvp.Key);
                oOctetsStream.Marshal(kvp.Value);
            }

            oOctetsStream.PushBackCompactUint32((UInt32)oTableAbstract.m_oMapFileIndex2Count.Count);
            foreach(KeyValuePair<UInt16, UInt32> kvp in oTableAbstract.m_oMapFileIndex2Count)
            {
                oOctetsStream.Marshal(kvp.Key);
                oOctetsStream.Marshal(kvp.Value);
            }

            // The abstract takes the plain real name plus ".bytes", the same path the single-file
            // form uses.
            System.IO.FileStream oFile = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            oFile.Write(oOctetsStream.Data(), 0, (int)oOctetsStream.Size());
            oFile.Flush();
            oFile.Close();
        }

        return true;
    }

    // 以key来获取数据实体
    public DianJinCfg GetDianJinCfg(UInt32 key)
    {
        DianJinCfg oData = null;
        // Entries already in memory are returned without touching any file.
        if (m_oMapCfg.TryGetValue(key, out oData) && oData != null)
        {
            return oData;
        }

        // Tab tables and single binary files can only be loaded whole.
        if (FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return null;
            }
        }
        else
        {
            // Split binary tables load the abstract, look up which sub-file holds the key, and
            // read only that sub-file; a key missing from the abstract returns null without
            // reading any data file.
            if (!_LoadTableAbstract())
            {
                return null;
            }
            
            TableAbstractData oTableAbstractData = null;
            if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out oTableAbstractData))
            {
                return null;
            }

            // The result is not checked; the lookup below decides, so a failed sub-file read
            // simply yields null.
            _ReadLoadByFileIndex(m_strRealFileName, (UInt16)oTableAbstractData.m_dwIndex);
        }

        oData = null;
        m_oMapCfg.TryGetValue(key, out oData);

        return oData;
    }
    /// <summary>
    /// Plain map lookup that never triggers loading; the tab parser uses it while m_oMapCfg is
    /// still being filled.
    /// </summary>
    private DianJinCfg _GetDianJinCfg(UInt32 key)
    {
        DianJinCfg oData = null;
        if (!m_oMapCfg.TryGetValue(key, out oData))
        {
            return null;
        }
        return oData;
    }

    // 获取全部数据实体
    public SortedDictionary<UInt32, DianJinCfg> GetAllDianJinCfg()
    {
        // Returns the live internal map rather than a copy, so caller changes alter the table; in
        // split mode this path loads every sub-file.
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }
        
        return m_oMapCfg;
    }

    // 获取key对应的行索引
    public UInt32 GetLineByKey(UInt32 key)
    {
        // In split mode the abstract alone is enough here, because _RealLoadTableAbstract fills
        // the key-to-line maps.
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

        UInt32 dwLine = 0;
        if (!m_oMapKey2Line.TryGetValue(key, out dwLine))
        {
            // 0 means not found; lines parsed from a tab file start at 3, so 0 never names a real
            // line.
            return 0;
        }

        return dwLine;
    }

    // 获取加载数量(以m_oMapKey2Line为准)
    public UInt32 GetCount()
    {
        // Counts line entries rather than entities, so in split mode it reports the full table
        // size without reading any sub-file.
        if (FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return 0;
            }
        }
        else
        {
            if(!_LoadTableAbstract())
            {
                return 0;
            }
        }

        return (UInt32)m_oMapKey2Line.Count;
    }

    // 获取行索引对应的key
    public bool GetKeyByLine(UInt32 dwLine, out UInt32 key)
    {
        // key is 0 whenever false is returned.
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
            if(!_LoadTableAbstract())
            {
                return false;
            }
        }

        if(!m_oMapLine2Key.TryGetValue(dwLine, out key))
        {
            return false;
        }

        return true;
    }

    // 按行号获取全部数据实体
    public SortedDictionary<UInt32, DianJinCfg> GetAllTableCfgSortByLine()
    {
        // Result is keyed by line, so iterating it follows file order; keys whose entity cannot be
        // fetched are left out.
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }

        SortedDictionary<UInt32, DianJinCfg> oMapLine2Cfg = new SortedDictionary<UInt32, DianJinCfg>();
        foreach (KeyValuePair<UInt32, UInt32> kvp in m_oMapLine2Key)
        {
            DianJinCfg oData = GetDianJinCfg(kvp.Value);
            if (oData != null)
            {
                oMapLine2Cfg.Add(kvp.Key, oData);
            }
        }

        return oMapLine2Cfg;
    }

    // 是否已加载
    public bool HasRealLoad
    {
        get
        {
            return m_bRealLoad;
        }
    }

    // 获取文件名
    public string GetFileName()
    {
        // Name as passed to Load, before any suffix fallback.
        return m_strFileName;
    }

    // 获取真实文件名
    public string GetRealFileName()
    {
        // Null until a plain or suffixed candidate has loaded.
        return m_strRealFileName;
    }

    // 非tab文件读取实际数据文件并加载内容
    private bool _ReadLoadByFileIndex(string strFilePath, UInt16 wFileIndex)
    {
        // Index 0 is never a data sub-file, and the abstract must already be loaded to know row
        // counts.
        if (wFileIndex == 0)
        {
            // wFileIndex的0是预留给概述表文件的
            return false;
        }

        if (m_oTableAbstract == null)
        {
            return false;
        }

        bool bLoaded = false;
        // Each sub-file is read at most once per successful load.
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoaded) && bLoaded)
        {
            return true;
        }
        
        UInt32 dwReadCount = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwReadCount);
        // An index with no recorded rows, or one missing from the abstract, is marked loaded
        // without opening any file.
        if (dwReadCount == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }

        OBBENOR.CLogProcessor.Instance().LOG_INF("DianJinCfgTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);

        COctetsStream oOctetsStream = new COctetsStream();
        // The index is inserted after ".txt": "Cfg.txt.bytes" with index 2 becomes
        // "Cfg.txt2.bytes".
        string strFileName = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        if (!m_pFileReader.ReadOctetsFile(strFileName, oOctetsStream))
        {
            OBBENOR.CLogProcessor.Instance().LOG_INF("DianJinCfgTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }

        try
        {
            // Exactly the recorded number of key and entity pairs is read, in the order
            // CreateOctetsFile wrote them.
            for (UInt32 i = 0; i < dwReadCount; ++i)
            {
                UInt32 dwKey = 0;
                DianJinCfg oCfgData = new DianJinCfg();
                oOctetsStream.UnMarshal(ref dwKey);
                oOctetsStream.UnMarshal(oCfgData);

                // Add throws on a key already present; the catch below turns that into a failed
                // read and the loaded flag stays unset.
                m_oMapCfg.Add(dwKey, oCfgData);
            }
        }
        catch (Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("DianJinCfgTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }

        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;

        return true;
    }

    // 加载概述文件
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        // The abstract is parsed once and then reused; it applies only to split binary tables with
        // a non-empty path.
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

        DianJinCfgTableAbstract oTableAbstract = new DianJinCfgTableAbstract();
        OBBENOR.CLogProcessor.Instance().LOG_INF("DianJinCfgTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);

        COctetsStream oOctetsStream = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(strFilePath, oOctetsStream))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("DianJinCfgTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }

        try
        {
            UInt32 dwCount = 0;
            // Counts are compact-encoded, matching PushBackCompactUint32 in CreateOctetsFile.
            oOctetsStream.PopFrontCompactUint32(ref dwCount);
            for (UInt32 i = 0; i < dwCount; ++i)
            {
                UInt32 dwKey = 0;
                TableAbstractData oTableAbstractData = new TableAbstractData();
                oOctetsStream.UnMarshal(ref dwKey);
                oOctetsStream.UnMarshal(oTableAbstractData);

                oTableAbstract.m_oMapKey2TableAbstractData.Add(dwKey, oTableAbstractData);
            }

            oOctetsStream.PopFrontCompactUint32(ref dwCount);
            for (UInt32 i = 0; i < dwCount; ++i)
            {
                UInt16 wFileIndex = 0;
                UInt32 dwReadCount = 0;

                oOctetsStream.UnMarshal(ref wFileIndex);
                oOctetsStream.UnMarshal(ref dwReadCount);

                oTableAbstract.m_oMapFileIndex2Count.Add(wFileIndex, dwReadCount);
                // Every listed sub-file starts unloaded.
                oTableAbstract.m_oMapFileIndex2Loaded.Add(wFileIndex, false);
            }
        }
        catch (Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("DianJinCfgTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        // The abstract is stored only after the whole parse succeeds, so a failure part way leaves
        // m_oTableAbstract null and a later call can retry.
        m_oTableAbstract = oTableAbstract;

        // Copying the recorded lines into the key and line maps lets line queries and GetCount
        // work before any sub-file is read.
        foreach (KeyValuePair<UInt32, TableAbstractData> kvp in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[kvp.Key] = kvp.Value.m_dwLine;
            m_oMapLine2Key[kvp.Value.m_dwLine] = kvp.Key;
        }

        return true;
    }

    /// <summary>
    /// Null until an abstract has been read, which happens only for split binary tables.
    /// </summary>
    public DianJinCfgTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }

    // 验证数据
    public bool Check()
    {
        // No validation is performed; the method always reports success.
        return true;
    }

    // 初始化用户数据
    public void InitUserData()
    {
    }
}
