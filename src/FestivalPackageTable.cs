/*
 * Loads festival package config entries keyed by a 16-bit ID and serves lookups by ID or by source
 * line. Data comes from a tab-separated text table or from binary octets files. When the static
 * FileCount is above 1, the binary form is split into numbered data files plus an index file that
 * maps each key to its line and file number, so single entries can be loaded on demand. Load only
 * records the source, and each accessor lazily calls RealLoad or _LoadTableAbstract.
 * CreateOctetsFile writes a loaded text table out as the binary files that the binary path reads.
 */
using System;
using OBBENOR;
using System.Collections.Generic;
using System.IO;

public class FestivalPackageTable
{
    public FestivalPackageTable()
    {
    }

    /// <summary>
    /// Loads the split-mode index once, trying the plain file name first and then the suffixed
    /// name, and records whichever succeeded in m_strRealFileName.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        // Both fields are only set after a successful load, so this short-circuits repeat calls.
        if (m_oTableAbstract != null && m_strRealFileName != null)
            return true;

        // 先读整包文件
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        // 读系统相关的文件
        string szOsFileName = string.Empty;
        // Builds the suffixed name. With suffix S, "Festival.txt.bytes" becomes
        // "Festival_S.txt.bytes" because a trailing "bytes" extension moves pos back to the
        // previous dot. "Festival.txt" becomes "Festival_S.txt", and a name with no dot becomes
        // "Festival_S".
        int pos = m_strFileName.LastIndexOf('.');
        if (pos >= 0)
        {
            if (m_strFileName.Substring(pos + 1) == "bytes")
            {
                int pos2 = m_strFileName.Substring(0, pos).LastIndexOf('.');
                if (pos2 >= 0)
                    pos = pos2;
            }
            szOsFileName = m_strFileName.Substring(0, pos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(pos);
        }
        else
        {
            szOsFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(szOsFileName))
        {
            m_strRealFileName = szOsFileName;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Same two-name fallback as _LoadTableAbstract, but it loads the whole table through
    /// _RealLoad.
    /// </summary>
    public bool RealLoad()
    {
        // 先读整包文件
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        // 读系统相关的文件
        string szOsFileName = string.Empty;
        int pos = m_strFileName.LastIndexOf('.');
        if (pos >= 0)
        {
            if (m_strFileName.Substring(pos + 1) == "bytes")
            {
                int pos2 = m_strFileName.Substring(0, pos).LastIndexOf('.');
                if (pos2 >= 0)
                    pos = pos2;
            }
            szOsFileName = m_strFileName.Substring(0, pos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(pos);
        }
        else
        {
            szOsFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(szOsFileName))
        {
            m_strRealFileName = szOsFileName;
            return true;
        }

        return false;	
    }

    /// <summary>
    /// Fills m_oMapCfg and the line maps from strFileName in one of three ways: a single binary
    /// file, every split binary file listed in the index, or a tab text table. It returns true at
    /// once if an earlier load succeeded.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad)
            return true;
        if (strFileName == string.Empty)
            return false;

        // Clears entries and marks every split data file unloaded, so entries fetched earlier by
        // GetFestivalPackageCfg are read again rather than hitting duplicate-key errors in
        // _ReadLoadByFileIndex.
        m_oMapCfg.Clear();
        if (m_oTableAbstract != null)
        {
            foreach (ushort wIndex in new List<ushort>(m_oTableAbstract.m_oMapFileIndex2Loaded.Keys))
                m_oTableAbstract.m_oMapFileIndex2Loaded[wIndex] = false;
        }

        CLogProcessor.Instance().LOG_INF("FestivalPackageTable::Load, Begin Load file '{0}'", strFileName);

        if (!m_bIsTabFile)
        {
            if (FileCount == 1)
            {
                COctetsStream ostream = new COctetsStream();
                if (!m_pFileReader.ReadOctetsFile(strFileName, ostream))
                {
                    CLogProcessor.Instance().LOG_INF("FestivalPackageTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }

                try
                {
                    // The read order must match the Marshal order in CreateOctetsFile:
                    // key-to-line, line-to-key, then entries.
                    ostream.UnMarshal(m_oMapKey2Line);
                    ostream.UnMarshal(m_oMapLine2Key);
                    ostream.UnMarshal(m_oMapCfg);
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("FestivalPackageTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // Split mode reads the index first, then every data file it lists. The files are
                // read in ascending index order because the count map is a SortedDictionary.
                if (!_RealLoadTableAbstract(strFileName))
                {
                    CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }
                foreach (KeyValuePair<ushort, uint> kvp in m_oTableAbstract.m_oMapFileIndex2Count)
                {
                    if (!_ReadLoadByFileIndex(strFileName, kvp.Key))
                    {
                        CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, kvp.Key);
                        return false;
                    }
                }
            }

            // m_bRealLoad is set only on the binary success path here and at the end of the text
            // path, so a failed load can be retried.
            m_bRealLoad = true;
            return true;
        }

        string szContent = m_pFileReader.ReadFile(strFileName);
        if (szContent == null || szContent.Equals(string.Empty))
        {
            CLogProcessor.Instance().LOG_INF("FestivalPackageTable::Load, Load file '{0}' fail", strFileName);
            return false;
        }

        // 打开tab文件
        TxtTabFile oTableTabFile = new TxtTabFile(false);
        if (!oTableTabFile.LoadContent(szContent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // lastKey tracks the entry the previous row belonged to, so continuation rows can be
        // matched to it.
        ushort lastKey = 0;
        for (int i = 0; i < oTableTabFile.GetRowCount(); i++)
        {
            string strTmp;
            // The ID is read twice. The raw text tells an empty cell apart from a real 0, and the
            // number is the key itself.
            oTableTabFile.GetUtf16StringWithoutEmpty(i, "ID", string.Empty, out strTmp);
            ushort key = 0;
            oTableTabFile.GetUInt16(i, "ID", 0, out key);

            // An empty ID in the first row means the table has no data. That still counts as a
            // successful load, leaving the maps empty.
            if (strTmp == string.Empty && i == 0)
            {
                CLogProcessor.Instance().LOG_INF("FestivalPackageTable::Load, Column name 'ID' is empty in Row {0}!", i + 3);
                m_bRealLoad = true;
                return true;
            }

            FestivalPackageCfg pFestivalPackageCfg = null;

            // A new entry starts on the first row or when the ID text is present and differs from
            // the previous row's key. Rows with an empty ID, or the same ID as the row above, are
            // folded into the previous entry and none of their columns are read.
            if ((strTmp != string.Empty && lastKey != key) || i == 0)
            {
                // A key seen earlier in a non-adjacent row fails the whole load. Adjacent repeats
                // never reach this check.
                if (_GetFestivalPackageCfg(key) != null)
                {
                    CLogProcessor.Instance().LOG_CRI("FestivalPackageTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, key);
                    return false;
                }

                pFestivalPackageCfg = new FestivalPackageCfg();
                pFestivalPackageCfg.m_wID = key;
                // 读取字段
                oTableTabFile.GetUInt16(i, "DropID", 0, out pFestivalPackageCfg.m_wDropID);
                oTableTabFile.GetUInt32(i, "CurPrice", 0, out pFestivalPackageCfg.m_dwCurPrice);
                oTableTabFile.GetUInt32(i, "OriginalPrice", 0, out pFestivalPackageCfg.m_dwOriginalPrice);
                oTableTabFile.GetUInt16(i, "DayBuyCount", 0, out pFestivalPackageCfg.m_wDayBuyCount);
                oTableTabFile.GetBoolean(i, "Show", false, out pFestivalPackageCfg.m_bShow);
                 
                // The entry and both directions of its line mapping are stored together, so
                // GetLineByKey and GetKeyByLine stay consistent.
                m_oMapCfg[pFestivalPackageCfg.m_wID] = pFestivalPackageCfg;
                m_oMapKey2Line[pFestivalPackageCfg.m_wID] = (uint)(i + 3);
                m_oMapLine2Key[(uint)(i + 3)] = pFestivalPackageCfg.m_wID;
            }
            else
            {
                key = lastKey;
            }
            // After either branch, the current entry is fetched again so that lastKey is always a
            // key already present in m_oMapCfg.
            pFestivalPackageCfg = _GetFestivalPackageCfg(key);
            lastKey = pFestivalPackageCfg.m_wID;
        }

        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Stores the table manager, file reader, name and format. Unless bRealLoad is true, loading is
    /// deferred until the first accessor needs data.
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
    /// Only works from a tab source. It loads the table if needed, then writes binary files named
    /// after m_strRealFileName with ".bytes" appended.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (!m_bIsTabFile)
            return false;
        if (!m_bRealLoad && !RealLoad())
            return false;

        // The single-file layout is the three maps back to back, in the order _RealLoad reads
        // them.
        if (FileCount == 1)
        {
            COctetsStream oOctetsStream = new COctetsStream();
            oOctetsStream.Marshal(m_oMapKey2Line);
            oOctetsStream.Marshal(m_oMapLine2Key);
            oOctetsStream.Marshal(m_oMapCfg);
            FileStream fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fs.Write(oOctetsStream.Data(), 0, (int)oOctetsStream.Size());
            fs.Flush();
            fs.Close();
        }
        else
        {
            FestivalPackageTableAbstract pTableAbstract = new FestivalPackageTableAbstract();

            // Entries per data file, rounded up. For example, 10 entries with FileCount 3 gives
            // 10/3+1 = 4, so files 1 and 2 hold 4 entries each and file 3 holds 2.
            uint dwDataCount1File = 0;
            if (m_oMapCfg.Count % FileCount == 0)
                dwDataCount1File = ((uint)m_oMapCfg.Count) / FileCount;
            else
                dwDataCount1File = ((uint)m_oMapCfg.Count) / FileCount + 1;

            COctetsStream oOctetsStream = new COctetsStream();

            // Data files are numbered from 1, because _ReadLoadByFileIndex rejects index 0.
            ushort wDataFile = 1;
            uint dwDataCount = 0;

            foreach (KeyValuePair<ushort, FestivalPackageCfg> kvp in m_oMapCfg)
            {
                TableAbstractData oTableAbstractData = new TableAbstractData();
                oTableAbstractData.m_dwLine = m_oMapKey2Line[kvp.Key];
                oTableAbstractData.m_dwIndex = wDataFile;
                oOctetsStream.Marshal(kvp.Key);
                oOctetsStream.Marshal((CData)kvp.Value);
                pTableAbstract.m_oMapKey2TableAbstractData[kvp.Key] = oTableAbstractData;
                ++dwDataCount;
                // Rewritten on every entry, so it ends up holding the final count for each file.
                pTableAbstract.m_oMapFileIndex2Count[wDataFile] = dwDataCount;

                if (dwDataCount == dwDataCount1File)
                {
                    // With m_strRealFileName "Festival.txt" this writes "Festival.txt1.bytes", the
                    // name _ReadLoadByFileIndex derives from "Festival.txt.bytes".
                    FileStream fs = new FileStream(m_strRealFileName + wDataFile.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                    fs.Write(oOctetsStream.Data(), 0, (int)oOctetsStream.Size());
                    fs.Flush();
                    fs.Close();
                    oOctetsStream.Clear();

                    dwDataCount = 0;
                    ++wDataFile;
                }
            }

            // Flushes the last, partly filled file. When the count divides evenly, the stream is
            // already empty here.
            if (oOctetsStream.Size() > 0)
            {
                FileStream fs = new FileStream(m_strRealFileName + wDataFile.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                fs.Write(oOctetsStream.Data(), 0, (int)oOctetsStream.Size());
                fs.Flush();
                fs.Close();
                oOctetsStream.Clear();
            }

            // 最后创建综合的文件
            oOctetsStream.PushBackCompactUint32((uint)pTableAbstract.m_oMapKey2TableAbstractData.Count);
            foreach (KeyValuePair<ushort, TableAbstractData> kvp in pTableAbstract.m_oMapKey2TableAbstractData)
            {
                oOctetsStream.Marshal(kvp.Key);
                oOctetsStream.Marshal((CData)kvp.Value);
            }

            oOctetsStream.PushBackCompactUint32((uint)pTableAbstract.m_oMapFileIndex2Count.Count);
            foreach (KeyValuePair<ushort, uint> kvp in pTableAbstract.m_oMapFileIndex2Count)
            {
                oOctetsStream.Marshal(kvp.Key);
                oOctetsStream.Marshal(kvp.Value);
            }

            FileStream fs2 = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fs2.Write(oOctetsStream.Data(), 0, (int)oOctetsStream.Size());
            fs2.Flush();
            fs2.Close();
        }

        return true;
    }

    /// <summary>
    /// Returns a cached entry if present. Otherwise, full-load modes load the whole table, while
    /// split binary mode loads the index and then only the data file holding the key.
    /// </summary>
    public FestivalPackageCfg GetFestivalPackageCfg(ushort key)
    {
        FestivalPackageCfg val = null;
        if (m_oMapCfg.TryGetValue(key, out val) && val != null)
            return val;

        if (FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
                return null;
        }
        else
        {
            if (!_LoadTableAbstract())
                return null;

            TableAbstractData pTableAbstractData = null;
            if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out pTableAbstractData))
                return null;

            // The result is ignored because the final lookup below decides success. A failed read
            // simply yields null.
            _ReadLoadByFileIndex(m_strRealFileName, (ushort)pTableAbstractData.m_dwIndex);
        }

        val = null;
        m_oMapCfg.TryGetValue(key, out val);
        return val;
    }

    /// <summary>
    /// Lookup in loaded entries only, with no loading; used while building the table.
    /// </summary>
    private FestivalPackageCfg _GetFestivalPackageCfg(ushort key)
    {
        FestivalPackageCfg val = null;
        if (!m_oMapCfg.TryGetValue(key, out val))
            return null;
        return val;
    }

    /// <summary>
    /// Returns the live internal map rather than a copy, so callers' changes affect this table. In
    /// split mode, RealLoad reads every data file.
    /// </summary>
    public SortedDictionary<ushort, FestivalPackageCfg> GetAllFestivalPackageCfg()
    {
        if (!m_bRealLoad && !RealLoad())
            return null;
        return m_oMapCfg;
    }

    /// <summary>
    /// In split mode only the index is needed, because _RealLoadTableAbstract seeds the line maps.
    /// The result is 0 for an unknown key or a failed load, and 0 is never a real line since lines
    /// start at 3.
    /// </summary>
    public uint GetLineByKey(ushort key)
    {
        if (FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
                return 0;
        }
        else
        {
            if (!_LoadTableAbstract())
                return 0;
        }
        uint dwReturn = 0;
        if (!m_oMapKey2Line.TryGetValue(key, out dwReturn))
            return 0;
        return dwReturn;
    }

    /// <summary>
    /// In split mode this counts keys in the index, including entries whose data files are not yet
    /// loaded.
    /// </summary>
    public uint GetCount()
    {
        if (FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
                return 0;
        }
        else
        {
            if (!_LoadTableAbstract())
                return 0;
        }
        return (uint)m_oMapKey2Line.Count;
    }

    /// <summary>
    /// key is zeroed first so that every false return leaves it at 0.
    /// </summary>
    public bool GetKeyByLine(uint dwLine, out ushort key)
    {
        key = 0;

        if (FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
                return false;
        }
        else
        {
            if (!_LoadTableAbstract())
                return false;
        }

        if (!m_oMapLine2Key.TryGetValue(dwLine, out key))
            return false;

        return true;
    }

    /// <summary>
    /// Builds a fresh map ordered by source line. Entries come through GetFestivalPackageCfg, and
    /// keys with no loadable entry are skipped.
    /// </summary>
    public SortedDictionary<uint, FestivalPackageCfg> GetAllTableCfgSortByLine()
    {
        if (!m_bRealLoad && !RealLoad())
            return null;

        SortedDictionary<uint, FestivalPackageCfg> pMap = new SortedDictionary<uint, FestivalPackageCfg>();
        foreach (KeyValuePair<uint, ushort> kvp in m_oMapLine2Key)
        {
            FestivalPackageCfg pFestivalPackageCfg = GetFestivalPackageCfg(kvp.Value);
            if (pFestivalPackageCfg != null)
                pMap.Add(kvp.Key, pFestivalPackageCfg);
        }
        return pMap;
    }

    /// <summary>
    /// Stays false when split mode loads entries one file at a time, because only RealLoad sets it.
    /// </summary>
    public bool HasRealLoad
    {
        get { return m_bRealLoad; }
    }

    public string GetFileName()
    {
        return m_strFileName;
    }

    /// <summary>
    /// Holds whichever name actually loaded, the plain one or the suffixed one; it stays null until
    /// a load succeeds.
    /// </summary>
    public string GetRealFileName()
    {
        return m_strRealFileName;
    }

    /// <summary>
    /// Reads one split data file holding dwCount key and entry pairs, and marks it loaded so later
    /// calls return at once. It needs the index to be loaded first.
    /// </summary>
    private bool _ReadLoadByFileIndex(string strFilePath, ushort wFileIndex)
    {
        if (wFileIndex == 0)
            return false;

        if (m_oTableAbstract == null)
            return false;

        bool bTmp = false;
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bTmp) && bTmp)
            return true;

        uint dwCount = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
        // A file index missing from the index, or with zero entries, is marked loaded without any
        // file access.
        if (dwCount == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }

        CLogProcessor.Instance().LOG_INF("FestivalPackageTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);

        COctetsStream oOctetsStream = new COctetsStream();

        // The data file name is derived from the index name, so "Festival.txt.bytes" with index 2
        // becomes "Festival.txt2.bytes".
        string strFilePath2 = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        if (!m_pFileReader.ReadOctetsFile(strFilePath2, oOctetsStream))
        {
            CLogProcessor.Instance().LOG_INF("FestivalPackageTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }

        try
        {
            for (uint j = 0; j < dwCount; ++j)
            {
                ushort wKey = 0;
                FestivalPackageCfg pFestivalPackageCfg = new FestivalPackageCfg();
                oOctetsStream.UnMarshal(ref wKey);
                oOctetsStream.UnMarshal((CData)pFestivalPackageCfg);
                // Add throws on a key already in m_oMapCfg. The catch below turns that into a
                // failed load, and the file stays marked unloaded.
                m_oMapCfg.Add(wKey, pFestivalPackageCfg);
            }
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("FestivalPackageTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }

        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
        return true;
    }

    /// <summary>
    /// Reads the split index file into a new abstract. It applies only in split binary mode, and
    /// returns true at once if an index is already cached.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if (m_oTableAbstract != null)
            return true;

        if (FileCount == 1)
            return false;

        if (m_bIsTabFile)
            return false;

        if (strFilePath == string.Empty)
            return false;

        FestivalPackageTableAbstract pTableAbstract = new FestivalPackageTableAbstract();

        CLogProcessor.Instance().LOG_INF("FestivalPackageTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);

        COctetsStream oOctetsStream = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(strFilePath, oOctetsStream))
        {
            CLogProcessor.Instance().LOG_CRI("FestivalPackageTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }

        try
        {
            uint dwCount = 0;
            oOctetsStream.PopFrontCompactUint32(ref dwCount);
            for (uint i = 0; i < dwCount; ++i)
            {
                ushort wKey = 0;
                TableAbstractData pTableAbstractData = new TableAbstractData();
                oOctetsStream.UnMarshal(ref wKey);
                oOctetsStream.UnMarshal((CData)pTableAbstractData);
                pTableAbstract.m_oMapKey2TableAbstractData.Add(wKey, pTableAbstractData);
            }

            oOctetsStream.PopFrontCompactUint32(ref dwCount);
            for (uint i = 0; i < dwCount; ++i)
            {
                ushort wKey = 0;
                uint dwFileDataCount = 0;
                oOctetsStream.UnMarshal(ref wKey);
                oOctetsStream.UnMarshal(ref dwFileDataCount);
                pTableAbstract.m_oMapFileIndex2Count.Add(wKey, dwFileDataCount);
                pTableAbstract.m_oMapFileIndex2Loaded.Add(wKey, false);
            }
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("FestivalPackageTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        // The index is kept only after a full successful parse. Its key-to-line data then fills
        // both line maps, so line queries work without loading any data file.
        m_oTableAbstract = pTableAbstract;
        foreach (KeyValuePair<ushort, TableAbstractData> kvp in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[kvp.Key] = kvp.Value.m_dwLine;
            m_oMapLine2Key[kvp.Value.m_dwLine] = kvp.Key;
        }

        return true;
    }

    public FestivalPackageTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }

    /// <summary>
    /// Per-table index for split binary mode: loaded flag and entry count per data file number, and
    /// line plus file number per key.
    /// </summary>
    public class FestivalPackageTableAbstract
    {
        public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();
        public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();
        public SortedDictionary<ushort, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<ushort, TableAbstractData>();
    }


    public bool Check()
    {
        return true;
    }

    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    private string m_strRealFileName;
    private bool m_bRealLoad;
    private bool m_bIsTabFile;

    //读取表格的接口
    private IFileReader m_pFileReader;


    private SortedDictionary<ushort, uint> m_oMapKey2Line = new SortedDictionary<ushort, uint>();
    private SortedDictionary<uint, ushort> m_oMapLine2Key = new SortedDictionary<uint, ushort>();
    private SortedDictionary<ushort, FestivalPackageCfg> m_oMapCfg = new SortedDictionary<ushort, FestivalPackageCfg>();

    private FestivalPackageTableAbstract m_oTableAbstract;

    /// <summary>
    /// Shared by all instances. A value of 1 means one binary file per table, and larger values
    /// mean the split layout with that many data files.
    /// </summary>
    public static uint FileCount = 1;
}
