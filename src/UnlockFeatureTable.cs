/*
 * Loads a table of UnlockFeatureCfg entries keyed by ID, either by parsing a tab-separated text
 * file or by reading binary files, and can write a loaded text table back out as binary. Load only
 * records the file reader, manager and file name, and the getters load on first use through
 * RealLoad. In binary mode with FileCount above 1, an abstract file maps each key to its line and
 * part-file index, so single-key lookups read only the part holding that key. All loaders fill the
 * same three maps: key to line, line to key, and key to entry.
 */
using System;
using System.Collections.Generic;

public class UnlockFeatureTable
{
    private CTableMgr m_oTableMgr;

    private string m_strFileName;
    private string m_strRealFileName;
    /// <summary>
    /// Line numbers are row index plus 3 for text loads, and are read back as stored for binary
    /// loads; the two maps are kept as mirror images of each other.
    /// </summary>
    private SortedDictionary<uint, uint> m_oMapKey2Line = new SortedDictionary<uint, uint>();
    private SortedDictionary<uint, uint> m_oMapLine2Key = new SortedDictionary<uint, uint>();
    /// <summary>
    /// Entries loaded so far; in split binary mode this may hold only the parts already read.
    /// </summary>
    private SortedDictionary<uint, UnlockFeatureCfg> m_oMapCfg = new SortedDictionary<uint, UnlockFeatureCfg>();
    /// <summary>
    /// Set only after a full load succeeds; per-key part loads in split mode never set it, so
    /// GetAllUnlockFeatureCfg still does a full load later.
    /// </summary>
    private bool m_bRealLoad = false;

    private bool m_bIsTabFile; //是否是文本表

    private OBBENOR.IFileReader m_pFileReader;

    #region 文件分拆相关
    /// <summary>
    /// In-memory form of the abstract file: for each key, its line and part index, plus each part's
    /// entry count and whether that part has been read.
    /// </summary>
    public class UnlockFeatureTableAbstract
    {
        public SortedDictionary<UInt16, bool> m_oMapFileIndex2Loaded = new SortedDictionary<UInt16, bool>();
        public SortedDictionary<UInt16, UInt32> m_oMapFileIndex2Count = new SortedDictionary<UInt16, UInt32>();
        public SortedDictionary<UInt32, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<UInt32, TableAbstractData>();
    };
    private UnlockFeatureTableAbstract m_oTableAbstract;//表摘要

    /// <summary>
    /// Static, so shared by every table instance; 1 means a single binary file, any larger value
    /// means entries are spread across that many part files plus an abstract.
    /// </summary>
    public static UInt32 FileCount = 1;//文件个数
    #endregion

    #region Load
    /// <summary>
    /// Loads the abstract once, trying the plain file name first and then the suffixed name; on
    /// success it records which name worked in m_strRealFileName.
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

        string strTempFileName = string.Empty;
        // Insert the manager's suffix before the extension, or before the second-to-last dot for a
        // ".bytes" name; with suffix "cn", "Unlock.txt.bytes" becomes "Unlock_cn.txt.bytes" and
        // "Unlock" becomes "Unlock_cn".
        int nIndex = m_strFileName.LastIndexOf('.');
        if (nIndex >= 0)
        {
            if (m_strFileName.Substring(nIndex + 1) == "bytes")
            {
                int nIndex2 = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
                if (nIndex2 >= 0)
                {
                    nIndex = nIndex2;
                }
            }
            strTempFileName = m_strFileName.Substring(0, nIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nIndex);
        }
        else
            strTempFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;

        if (_RealLoadTableAbstract(strTempFileName))
        {
            m_strRealFileName = strTempFileName;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Full load, trying the plain name and then the suffixed name built the same way as in
    /// _LoadTableAbstract; the name that loaded is kept for CreateOctetsFile and part-file lookups.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strTempFileName = string.Empty;
        int nIndex = m_strFileName.LastIndexOf('.');
        if (nIndex >= 0)
        {
            if (m_strFileName.Substring(nIndex + 1) == "bytes")
            {
                int nIndex2 = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
                if (nIndex2 >= 0)
                {
                    nIndex = nIndex2;
                }
            }
            strTempFileName = m_strFileName.Substring(0, nIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nIndex);
        }
        else
            strTempFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;

        if (_RealLoad(strTempFileName))
        {
            m_strRealFileName = strTempFileName;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns at once once a full load has happened. Otherwise it loads from binary (one file, or
    /// the abstract plus every part) or parses the text table, depending on m_bIsTabFile and
    /// FileCount.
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

        // Only the entry map and the parts' loaded flags are cleared here; the key and line maps
        // keep anything already added.
        m_oMapCfg.Clear();
        if (m_oTableAbstract != null)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();
        }

        OBBENOR.CLogProcessor.Instance().LOG_INF("UnlockFeatureTable::Load, Begin Load file '{0}'", strFileName);

        if (m_bIsTabFile == false)//从二进制加载
        {
            if (FileCount == 1)
            {
                COctetsStream oStream = new COctetsStream();
                if (!m_pFileReader.ReadOctetsFile(strFileName, oStream))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_INF("UnlockFeatureTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }
                try
                {
                    // Read order must match the Marshal order in CreateOctetsFile: key-to-line,
                    // line-to-key, then entries.
                    oStream.UnMarshal(m_oMapKey2Line);
                    oStream.UnMarshal(m_oMapLine2Key);
                    oStream.UnMarshal(m_oMapCfg);
                }
                catch (Exception)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("UnlockFeatureTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else//文件分拆
            {
                // Because the loaded flags were just cleared, every part listed in the abstract is
                // read again here.
                if (_RealLoadTableAbstract(strFileName) == false)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }
                foreach (KeyValuePair<UInt16, UInt32> fileIndex2Count in m_oTableAbstract.m_oMapFileIndex2Count)
                {
                    if (_ReadLoadByFileIndex(strFileName, fileIndex2Count.Key) == false)
                    {
                        OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, fileIndex2Count.Key);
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
            OBBENOR.CLogProcessor.Instance().LOG_INF("UnlockFeatureTable::Load, Load file '{0}' fail", strFileName);
            return false;
        }

        OBBENOR.TxtTabFile TabFile = new OBBENOR.TxtTabFile(false);
        if (TabFile.LoadContent(strContent) == false)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // ID of the entry the previous row belonged to, used to fold follow-on rows into that
        // entry.
        UInt32 dwIDOld = 0;
        uint nRow = (uint)TabFile.GetRowCount();
        for (int i = 0; i < nRow; i++)
        {
            string strTitle;
            TabFile.GetUtf16StringWithoutEmpty(i, "ID", String.Empty, out strTitle);
            UInt32 nID = 0;
            TabFile.GetUInt32(i, "ID", 0, out nID);
            // An empty ID in the first row means the table holds no entries; this still counts as
            // a successful load.
            if (strTitle == string.Empty && i == 0)
            {
                OBBENOR.CLogProcessor.Instance().LOG_INF("UnlockFeatureTable::Load, Column name 'ID' is empty in Row {0}!", i + 3);
                m_bRealLoad = true;
                return true;
            }
            UnlockFeatureCfg pCfgTable = null;
            // && binds tighter than ||, so a row starts a new entry if it is row 0, or if its ID
            // is non-empty and differs from the previous row's. A row with an empty ID, or one
            // repeating the previous ID, is skipped.
            if (strTitle != string.Empty && dwIDOld != nID || i == 0)
            {
                // A repeated ID that is not on the row right after its first use is an error, and
                // the whole load fails.
                if (_GetUnlockFeatureCfg(nID) != null)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("UnlockFeatureTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, nID);
                    return false;
                }
                pCfgTable = new UnlockFeatureCfg();

                pCfgTable.m_dwID = nID;
                TabFile.GetUtf16String(i, "Title", String.Empty, out pCfgTable.m_strTitle);
                TabFile.GetUtf16String(i, "Description", String.Empty, out pCfgTable.m_strDescription);

                string strUnlockType = "";
                // Blank cells fall back to "Feature" here and "FEATURE_MERIDIAN" below, and both
                // names are then parsed against their enums.
                TabFile.GetUtf16StringWithoutEmpty(i, "UnlockType", "Feature", out strUnlockType);
                try
                {
                    // A name that is not a member of the enum throws, and the load fails with the
                    // row reported.
                    pCfgTable.m_eUnlockType = (EUnlockFeatureType)Enum.Parse(typeof(EUnlockFeatureType), strUnlockType);
                }
                catch (Exception)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("UnlockFeatureTable::Load, Column name 'UnlockType' is error in Row {0}!", i + 3);
                    return false;
                }

                string strFeatureType = "";
                TabFile.GetUtf16StringWithoutEmpty(i, "FeatureType", "FEATURE_MERIDIAN", out strFeatureType);
                try
                {
                    pCfgTable.m_eFeatureType = (EOpenFeature)Enum.Parse(typeof(EOpenFeature), strFeatureType);
                }
                catch (Exception)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("UnlockFeatureTable::Load, Column name 'FeatureType' is error in Row {0}!", i + 3);
                    return false;
                }

                TabFile.GetInt32(i, "Param1", 0, out pCfgTable.m_nParam1);
                TabFile.GetInt32(i, "Param2", 0, out pCfgTable.m_nParam2);
                TabFile.GetInt32(i, "Param3", 0, out pCfgTable.m_nParam3);

                TabFile.GetUInt32(i, "DropID", 0, out pCfgTable.m_dwDropID);

                TabFile.GetUInt32(i, "ShowID", 0, out pCfgTable.m_dwShowID);

                m_oMapCfg[pCfgTable.m_dwID] = pCfgTable;
                m_oMapKey2Line[pCfgTable.m_dwID] = (uint)(i + 3);
                m_oMapLine2Key[(uint)(i + 3)] = pCfgTable.m_dwID;

            }
            else
                nID = dwIDOld;
            // Reached for new and skipped rows alike; for a skipped row nID is the previous ID, so
            // dwIDOld stays the same.
            pCfgTable = _GetUnlockFeatureCfg(nID);

            dwIDOld = pCfgTable.m_dwID;
        }

        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Only stores its arguments unless bRealLoad asks for an eager load. Text mode is the default
    /// when bIsTabFile is omitted.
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
    #endregion

    /// <summary>
    /// Converts a loaded text table to binary and refuses in binary mode. Output names come from
    /// m_strRealFileName, so whichever name the text loaded under gets ".bytes" or
    /// "&lt;index&gt;.bytes" appended.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (m_bIsTabFile == false)
        {
            return false;
        }
        if (m_bRealLoad == false)
        {
            if (RealLoad() == false)
            {
                return false;
            }
        }
        if (FileCount == 1)//单个二进制文件操作
        {
            COctetsStream stream = new COctetsStream();
            stream.Marshal(m_oMapKey2Line);
            stream.Marshal(m_oMapLine2Key);
            stream.Marshal(m_oMapCfg);
            // Single-file output holds the three maps in the order _RealLoad reads them back.
            System.IO.FileStream fs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            fs.Write(stream.Data(), 0, (int)stream.Size());
            fs.Flush();
            fs.Close();
        }
        else//多个二进制文件操作
        {
            UnlockFeatureTableAbstract oTableAbstract = new UnlockFeatureTableAbstract();
            UInt32 dwFileLineCount = 0;
            // Entries per part file is the count divided by FileCount, rounded up; for 10 entries
            // and FileCount 3 this is 4, giving parts of 4, 4 and 2.
            if (m_oMapCfg.Count % FileCount == 0)
            {
                dwFileLineCount = (UInt32)(m_oMapCfg.Count / FileCount);
            }
            else
            {
                dwFileLineCount = (UInt32)(m_oMapCfg.Count / FileCount + 1);
            }
            COctetsStream oOneFileStream = new COctetsStream();
            UInt16 wFileIndex = 1;
            UInt32 dwAlreadyExistFileLineCount = 0;
            System.IO.FileStream fs = null;
            foreach (KeyValuePair<uint, UnlockFeatureCfg> id2cfg in m_oMapCfg)
            {
                TableAbstractData pTableAbstractTemp = new TableAbstractData();
                // Every key in the entry map also has a line here after a text load, since both
                // are set together.
                pTableAbstractTemp.m_dwLine = m_oMapKey2Line[id2cfg.Key];
                pTableAbstractTemp.m_dwIndex = wFileIndex;

                ((OBBENOR.IOctetsStream)oOneFileStream).Marshal((UInt32)id2cfg.Key);
                oOneFileStream.Marshal((OBBENOR.CData)id2cfg.Value);

                oTableAbstract.m_oMapKey2TableAbstractData[id2cfg.Key] = pTableAbstractTemp;

                dwAlreadyExistFileLineCount++;
                // Rewritten on each entry, so it ends holding the part's final count.
                oTableAbstract.m_oMapFileIndex2Count[wFileIndex] = dwAlreadyExistFileLineCount;

                // A full part is written as "<real name><index>.bytes" (e.g. "Unlock.txt1.bytes"),
                // and part indices start at 1.
                if (dwAlreadyExistFileLineCount == dwFileLineCount)
                {
                    //分文件生成二进制 一个文件的Count已达上限
                    fs = new System.IO.FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                    fs.Write(oOneFileStream.Data(), 0, (int)oOneFileStream.Size());
                    fs.Flush();
                    fs.Close();

                    oOneFileStream.Clear();
                    dwAlreadyExistFileLineCount = 0;
                    wFileIndex++;
                }

            }
            // Writes the last, partly filled part; nothing is left over when the count divides
            // evenly.
            if (oOneFileStream.Size() > 0)
            {
                fs = new System.IO.FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                fs.Write(oOneFileStream.Data(), 0, (int)oOneFileStream.Size());
                fs.Flush();
                fs.Close();

                oOneFileStream.Clear();
            }

            // Abstract layout, read back by _RealLoadTableAbstract: a compact count, then key plus
            // abstract record pairs, then a compact count, then part index plus entry count pairs.
            oOneFileStream.PushBackCompactUint32((UInt32)(oTableAbstract.m_oMapKey2TableAbstractData.Count));
            foreach (KeyValuePair<UInt32, TableAbstractData> id2abstract in oTableAbstract.m_oMapKey2TableAbstractData)
            {
                ((OBBENOR.IOctetsStream)oOneFileStream).Marshal((UInt32)(id2abstract.Key));
                oOneFileStream.Marshal((OBBENOR.CData)id2abstract.Value);
            }
            oOneFileStream.PushBackCompactUint32((UInt32)(oTableAbstract.m_oMapFileIndex2Count.Count));
            foreach (KeyValuePair<UInt16, UInt32> fileIndex2Count in oTableAbstract.m_oMapFileIndex2Count)
            {
                ((OBBENOR.IOctetsStream)oOneFileStream).Marshal((UInt16)(fileIndex2Count.Key));
                ((OBBENOR.IOctetsStream)oOneFileStream).Marshal((UInt32)(fileIndex2Count.Value));
            }

            // The abstract takes the bare real name plus ".bytes", so in split mode _RealLoad
            // finds it under the same name as a single binary file.
            fs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            fs.Write(oOneFileStream.Data(), 0, (int)oOneFileStream.Size());
            fs.Flush();
            fs.Close();
        }
        return true;
    }

    /// <summary>
    /// Returns a cached entry if present. Otherwise, in text or single-file mode, it does a full
    /// load once; in split mode it loads the abstract, finds the key's part index and reads only
    /// that part. It returns null for an unknown key or a failed load.
    /// </summary>
    public UnlockFeatureCfg GetUnlockFeatureCfg(UInt32 key)
    {
        UnlockFeatureCfg pCfgTable = null;
        if (m_oMapCfg.TryGetValue(key, out pCfgTable) && pCfgTable != null)
        {
            return pCfgTable;
        }

        if (FileCount == 1 || m_bIsTabFile)
        {
            if (m_bRealLoad == false && RealLoad() == false)
            {
                return null;
            }
        }
        else//文件分拆
        {
            if (_LoadTableAbstract() == false)
            {
                return null;
            }
            TableAbstractData pTableAbstractTemp;
            if (m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out pTableAbstractTemp) == false)
            {
                return null;
            }
            _ReadLoadByFileIndex(m_strRealFileName, (UInt16)pTableAbstractTemp.m_dwIndex);
        }

        pCfgTable = null;
        m_oMapCfg.TryGetValue(key, out pCfgTable);
        return pCfgTable;
    }

    /// <summary>
    /// Looks only at entries already in memory and never triggers loading; the text parser uses it
    /// to detect duplicate IDs.
    /// </summary>
    private UnlockFeatureCfg _GetUnlockFeatureCfg(UInt32 key)
    {
        UnlockFeatureCfg pCfgTable = null;
        if (m_oMapCfg.TryGetValue(key, out pCfgTable) == false)
        {
            return null;
        }
        return pCfgTable;
    }

    /// <summary>
    /// Always does a full load, even in split mode, and returns the internal map itself rather than
    /// a copy.
    /// </summary>
    public SortedDictionary<UInt32, UnlockFeatureCfg> GetAllUnlockFeatureCfg()
    {
        if (m_bRealLoad == false && RealLoad() == false)
        {
            return null;
        }
        return m_oMapCfg;
    }

    /// <summary>
    /// In split mode the abstract alone fills the line maps, so no part file is read. It returns 0
    /// for an unknown key or a failed load; text loads start lines at 3.
    /// </summary>
    public UInt32 GetLineByKey(UInt32 key)
    {
        if (FileCount == 1 || m_bIsTabFile)
        {
            if (m_bRealLoad == false && RealLoad() == false)
            {
                return 0;
            }
        }
        else//文件分拆
        {
            if (_LoadTableAbstract() == false)
            {
                return 0;
            }
        }
        UInt32 dwLine = 0;
        if (m_oMapKey2Line.TryGetValue(key, out dwLine) == false)
        {
            return 0;
        }
        return dwLine;
    }

    /// <summary>
    /// Counts the key-to-line map, which in split mode comes from the abstract, so it is right
    /// before any part is read.
    /// </summary>
    public UInt32 GetCount()
    {
        if (FileCount == 1 || m_bIsTabFile)
        {
            if (m_bRealLoad == false && RealLoad() == false)
            {
                return 0;
            }
        }
        else//文件分拆
        {
            if (_LoadTableAbstract() == false)
            {
                return 0;
            }
        }
        return (UInt32)m_oMapKey2Line.Count;
    }

    /// <summary>
    /// Same loading rules as GetLineByKey; key is 0 whenever false is returned.
    /// </summary>
    public bool GetKeyByLine(UInt32 dwLine, out UInt32 key)
    {
        key = 0;

        if (FileCount == 1 || m_bIsTabFile)
        {
            if (m_bRealLoad == false && RealLoad() == false)
            {
                return false;
            }
        }
        else//文件分拆
        {
            if (_LoadTableAbstract() == false)
            {
                return false;
            }
        }

        if (m_oMapLine2Key.TryGetValue(dwLine, out key) == false)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Returns a new map keyed by line number instead of ID; entries that cannot be fetched are
    /// left out.
    /// </summary>
    public SortedDictionary<UInt32, UnlockFeatureCfg> GetAllTableCfgSortByLine()
    {
        if (m_bRealLoad == false && RealLoad() == false)
        {
            return null;
        }

        SortedDictionary<uint, UnlockFeatureCfg> result = new SortedDictionary<uint, UnlockFeatureCfg>();
        foreach (KeyValuePair<uint, uint> l2t in m_oMapLine2Key)
        {
            UnlockFeatureCfg pCfgTable = GetUnlockFeatureCfg(l2t.Value);
            if (pCfgTable != null)
            {
                result.Add(l2t.Key, pCfgTable);
            }
        }
        return result;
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
    /// Reads one part file into the entry map unless it is already marked loaded. Index 0 is
    /// rejected because part indices start at 1.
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
        bool bLoaded = false;
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoaded) == true && bLoaded == true)
        {
            return true;
        }
        UInt32 dwCount = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
        // An index missing from the abstract, or a part with no entries, is marked loaded without
        // any file being read.
        if (dwCount == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }

        OBBENOR.CLogProcessor.Instance().LOG_INF("UnlockFeatureTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);

        COctetsStream oStream = new COctetsStream();
        // Part name comes from the abstract's path, e.g. "Unlock.txt.bytes" becomes
        // "Unlock.txt2.bytes" for part 2; a path without ".txt." is left unchanged.
        string strFileNameFull = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        if (!m_pFileReader.ReadOctetsFile(strFileNameFull, oStream))
        {
            OBBENOR.CLogProcessor.Instance().LOG_INF("UnlockFeatureTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }
        try
        {
            for (UInt32 temp = 0; temp < dwCount; temp++)
            {
                UInt32 dwKey = 0;
                UnlockFeatureCfg pCfg = new UnlockFeatureCfg();
                ((OBBENOR.IOctetsStream)oStream).UnMarshal(ref dwKey);
                oStream.UnMarshal((OBBENOR.CData)pCfg);
                // Add throws on a key already present, which the catch below reports as an
                // unmarshal error; entries added before the throw stay in the map.
                m_oMapCfg.Add(dwKey, pCfg);
            }
        }
        catch (Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("UnlockFeatureTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }
        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
        return true;
    }

    /// <summary>
    /// Parses the abstract file at most once. It fails at once in text or single-file mode, where
    /// no abstract exists.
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

        // Built in a local object and stored only after the whole file parses, so a failed read
        // leaves m_oTableAbstract null and a later call can retry.
        UnlockFeatureTableAbstract pSpellTableAbstract = new UnlockFeatureTableAbstract();
        OBBENOR.CLogProcessor.Instance().LOG_INF("UnlockFeatureTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);

        COctetsStream oStream = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(strFilePath, oStream))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("UnlockFeatureTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }
        try
        {
            UInt32 dwCountTemp = 0;
            oStream.PopFrontCompactUint32(ref dwCountTemp);
            for (UInt32 temp = 0; temp < dwCountTemp; temp++)
            {
                UInt32 dwKey = 0;
                TableAbstractData pTableAbstractTemp = new TableAbstractData();
                ((OBBENOR.IOctetsStream)oStream).UnMarshal(ref dwKey);
                oStream.UnMarshal((OBBENOR.CData)pTableAbstractTemp);
                pSpellTableAbstract.m_oMapKey2TableAbstractData.Add(dwKey, pTableAbstractTemp);
            }
            oStream.PopFrontCompactUint32(ref dwCountTemp);
            for (UInt32 temp = 0; temp < dwCountTemp; temp++)
            {
                UInt16 wFileIndex = 0;
                UInt32 dwFileIndex2Count = 0;
                ((OBBENOR.IOctetsStream)oStream).UnMarshal(ref wFileIndex);
                ((OBBENOR.IOctetsStream)oStream).UnMarshal(ref dwFileIndex2Count);
                pSpellTableAbstract.m_oMapFileIndex2Count.Add(wFileIndex, dwFileIndex2Count);
                pSpellTableAbstract.m_oMapFileIndex2Loaded.Add(wFileIndex, false);
            }
        }
        catch (Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("UnlockFeatureTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        m_oTableAbstract = pSpellTableAbstract;
        // Copies lines from the abstract into both line maps, which is what lets the line and
        // count getters work without reading any part file.
        foreach (KeyValuePair<UInt32, TableAbstractData> k2a in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[k2a.Key] = k2a.Value.m_dwLine;
            m_oMapLine2Key[k2a.Value.m_dwLine] = k2a.Key;
        }
        return true;
    }

    public UnlockFeatureTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }

    /// <summary>
    /// Always reports the table as valid.
    /// </summary>
    public bool Check()
    {
        return true;
    }
}
