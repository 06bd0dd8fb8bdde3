/*
 * Holds per-AccountLevel config rows (RestoreTiLi, TiLiMax) read from either a tab-separated text
 * file or binary octets files, with two-way maps between each key and its source line number. Load
 * must be called first to store the table manager, file reader, file name and mode; the query
 * methods then load lazily. Text mode parses rows into TiLiTableCfg objects. Binary mode with
 * FileCount 1 unmarshals all three maps from one file, while FileCount above 1 reads an index file
 * and then loads part files on demand. CreateOctetsFile writes those binary forms from a loaded
 * text table, and both loaders retry with a suffixed file name when the given name fails.
 */
using System;
using System.Collections.Generic;
using System.IO;

public class TiLiTable//等级->体力上下限表
{
    /// <summary>
    /// Index for the split binary form: per part file, its entry count and loaded flag, and per
    /// key, its source line and part index.
    /// </summary>
    public class TiLiTableAbstract
    {
        /// <summary>
        /// Set to false for every part when the index is read, and to true once a part is read or
        /// turns out to hold no entries.
        /// </summary>
        public SortedDictionary<UInt16, Boolean> m_oMapFileIndex2Loaded = new SortedDictionary<UInt16, Boolean>(); 
        /// <summary>
        /// Tells _ReadLoadByFileIndex how many key/config pairs to unmarshal from each part file.
        /// </summary>
        public SortedDictionary<UInt16, UInt32> m_oMapFileIndex2Count = new SortedDictionary<UInt16, UInt32>(); 
        /// <summary>
        /// Also used to fill the key/line maps, so line queries work before any part is loaded.
        /// </summary>
        public SortedDictionary<UInt16, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<UInt16, TableAbstractData>(); 
    }
    
    /// <summary>
    /// Only used for m_strTableFileNameSuffix when building the fallback file name.
    /// </summary>
    private CTableMgr m_oTableMgr = null;
    private String m_strFileName = null;
    /// <summary>
    /// Whichever of the given or suffixed names loaded successfully; base name for every file
    /// CreateOctetsFile writes and for part file paths.
    /// </summary>
    private String m_strRealFileName = null;
    /// <summary>
    /// Set only by a complete load; loading single parts on demand leaves it false.
    /// </summary>
    private Boolean m_bRealLoad = false;
    /// <summary>
    /// True selects text parsing, false selects the binary octets formats.
    /// </summary>
    private Boolean m_bIsTabFile = false;
    
    private OBBENOR.IFileReader m_pFileReader = null;
    private TiLiTableAbstract m_oTableAbstract = null;
    private SortedDictionary<UInt16, UInt32> m_oMapKey2Line = new SortedDictionary<UInt16, UInt32>(); // ---key to line
    private SortedDictionary<UInt32, UInt16> m_oMapLine2Key = new SortedDictionary<UInt32, UInt16>(); // ---Line to key
    /// <summary>
    /// Config cache keyed by AccountLevel; in split mode it fills one part at a time.
    /// </summary>
    private SortedDictionary<UInt16, TiLiTableCfg> m_oMapCfg = new SortedDictionary<UInt16, TiLiTableCfg>();

    /// <summary>
    /// Static, so it is shared by all instances: 1 means one binary file, larger values mean split
    /// output and on-demand part loading.
    /// </summary>
    public static UInt32 FileCount = 1;
    //构造函数
    public TiLiTable()
    {
    }

    /// <summary>
    /// Loads only the split-mode index, trying the stored name first and then the suffixed name;
    /// the early return needs both the index and a recorded real name.
    /// </summary>
    private Boolean _LoadTableAbstract()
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

        String strTryFileName = String.Empty;
        // Suffix goes before the extension, and a trailing ".bytes" moves it before the previous
        // extension: with suffix "x", "a.txt" gives "a_x.txt", "a.txt.bytes" gives
        // "a_x.txt.bytes", and "a" gives "a_x".
        int index = m_strFileName.LastIndexOf('.');
        if (index >= 0)
        {
            if (m_strFileName.Substring(index + 1) == "bytes")
            {
                int nIndex = m_strFileName.Substring(0, index).LastIndexOf('.');
                if (nIndex >= 0)
                    index = nIndex;
            }
            strTryFileName = m_strFileName.Substring(0, index) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(index);
        }
        else
            strTryFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;

        if (_RealLoadTableAbstract(strTryFileName))
        {
            m_strRealFileName = strTryFileName;
            return true;
        }
        return false;
    }

    //加载tab文件
    public Boolean RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        String strTryFileName = String.Empty;
        int index = m_strFileName.LastIndexOf('.');
        if (index >= 0)
        {
            if (m_strFileName.Substring(index + 1) == "bytes")
            {
                int nIndex = m_strFileName.Substring(0, index).LastIndexOf('.');
                if (nIndex >= 0)
                    index = nIndex;
            }
            strTryFileName = m_strFileName.Substring(0, index) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(index);
        }
        else
            strTryFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;

        if (_RealLoad(strTryFileName))
        {
            m_strRealFileName = strTryFileName;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Loads the whole table from one named file; once any name has loaded fully, every later call
    /// returns true without reading.
    /// </summary>
    public Boolean _RealLoad(String strFileName)
    {
        if (m_bRealLoad)
        {
            return true; // ---如果文件已经加载过了，就不要重新干了
        }

        if (strFileName == String.Empty)
        {
            return false;
        }

        // Entries from any earlier partial attempt, and their part-loaded flags, are discarded
        // before this one refills the map.
        m_oMapCfg.Clear();
        if (m_oTableAbstract != null)
            m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();

        OBBENOR.CLogProcessor.Instance().LOG_INF("TiLiTable::Load, Begin Load file '{0}'", strFileName);

        // Binary branch; it returns before the text parsing below.
        if (!m_bIsTabFile)
        {
            // The three maps are read in the same order CreateOctetsFile marshals them, so both
            // orders must change together.
            if (FileCount == 1)
            {
                COctetsStream oData = new COctetsStream();

                if (!m_pFileReader.ReadOctetsFile(strFileName, oData))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_INF("TiLiTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }

                // On failure m_bRealLoad stays false, so a later query tries the load again.
                try
                {
                    oData.UnMarshal(m_oMapKey2Line);
                    oData.UnMarshal(m_oMapLine2Key);
                    oData.UnMarshal(m_oMapCfg);
                }
                catch (Exception)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("TiLiTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // Reading the index also fills the key/line maps; then every part is read in index
                // order, and the first failing part aborts the load.
                if (!_RealLoadTableAbstract(strFileName))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }
                foreach (var pair in m_oTableAbstract.m_oMapFileIndex2Count)
                {
                    if (!_ReadLoadByFileIndex(strFileName, pair.Key))
                    {
                        OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, pair.Key);
                        return false;
                    }
                }
            }
            m_bRealLoad = true;
            return true;
        }

        // ReadFile returns the file content as a string; null or empty is treated as a failed
        // read.
        String strFullFileName = m_pFileReader.ReadFile(strFileName);
        if (strFullFileName == null || strFullFileName.Equals(String.Empty))
        {
            OBBENOR.CLogProcessor.Instance().LOG_INF("TiLiTable::Load, Load file '{0}' fail", strFileName);
            return false;
        }

        OBBENOR.TxtTabFile oTxtTabFile = new OBBENOR.TxtTabFile(false);
        if (!oTxtTabFile.LoadContent(strFullFileName))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // Key of the previous row; rows with an empty or repeated AccountLevel continue that entry
        // instead of creating a new one.
        UInt16 lastKey = 0;
        for (Int32 i = 0; i < oTxtTabFile.GetRowCount(); i++)
        {
            String strExistingCheck;
            // This string is read only to tell an empty cell apart from a real 0, because
            // GetUInt16 falls back to 0 for both.
            oTxtTabFile.GetUtf16StringWithoutEmpty(i, "AccountLevel", String.Empty, out strExistingCheck);

            UInt16 key = 0;
            oTxtTabFile.GetUInt16(i, "AccountLevel", 0, out key);

            // An empty AccountLevel in the first row counts as an empty table, and the load still
            // succeeds with no entries.
            if (strExistingCheck == String.Empty && i == 0)
            {
                OBBENOR.CLogProcessor.Instance().LOG_INF("TiLiTable::Load, Column name 'AccountLevel' is empty in Row {0}!", i + 3);
                m_bRealLoad = true;
                return true;
            }


            //以下当行表不为空时(！String.Empty)  读取行数据;行表为String.Empty（空字符串）时读取最后一行数据
            TiLiTableCfg cfg = null;
            // && binds tighter than ||, so the first row always creates an entry, and later rows
            // only do when the cell is non-empty and differs from the previous key; keys 1,1,2
            // give entries 1 and 2.
            if (strExistingCheck != String.Empty
                && lastKey != key//添加重复键值判断，判断上一条的key值和当前行键值是否相同
                || i == 0)
            {
                // A repeat that is not adjacent, such as keys 1,2,1, fails the whole load here.
                if (_GetTiLiTableCfg(key) != null)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("TiLiTable::Load, Error in line {0}, Key '{1}' already exists!",
                        i + 3, key);
                    return false;
                }
                cfg = new TiLiTableCfg();
                cfg.m_wAccountLevel = key;

                oTxtTabFile.GetUInt16(i, "RestoreTiLi", 0, out cfg.m_wRestoreTiLi);
                oTxtTabFile.GetUInt16(i, "TiLiMax", 0, out cfg.m_wTiLiMax);

                m_oMapCfg[cfg.m_wAccountLevel] = cfg;
                m_oMapKey2Line[cfg.m_wAccountLevel] = (UInt32)(i + 3);
                m_oMapLine2Key[(UInt32)(i + 3)] = cfg.m_wAccountLevel;//行号用来排序的索引，其值为数据在Excel中的行数列;
            }
            else
                key = lastKey;

            cfg = _GetTiLiTableCfg(key);
            lastKey = cfg.m_wAccountLevel;
        }

        m_bRealLoad = true;
        return true;
    }
    /// <summary>
    /// Only records settings unless bRealLoad is true; otherwise loading waits for the first query.
    /// Text mode is the default.
    /// </summary>
    public Boolean Load(CTableMgr oTableMgr, OBBENOR.IFileReader pFileReader, String strFileName, Boolean bRealLoad, Boolean bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        if (bRealLoad)
        {
            return RealLoad();
        }
        return true; // 目前加载都是用RealLoad
    }

    /// <summary>
    /// Writes binary files only from a text source, loading it first if needed; FileMode.Create
    /// overwrites existing files.
    /// </summary>
    public Boolean CreateOctetsFile()
    {
        if (m_bIsTabFile == false)
        {
            return false;
        }

        if (!m_bRealLoad && !RealLoad())
        {
            return false;
        }

        // Single output file is the real name plus ".bytes", e.g. "a.txt" becomes "a.txt.bytes".
        if (FileCount == 1)
        {
            COctetsStream oData = new COctetsStream();
            oData.Marshal(m_oMapKey2Line);
            oData.Marshal(m_oMapLine2Key);
            oData.Marshal(m_oMapCfg);

            FileStream file = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            file.Write(oData.Data(), 0, (int)oData.Size());

            file.Flush();
            file.Close();
        }
        else
        {
            TiLiTableAbstract oTableAbstract = new TiLiTableAbstract();
            UInt32 nSpilitCount = 0;

            // Ceiling division gives entries per part: 10 entries with FileCount 4 gives 3 per
            // part and parts of 3,3,3,1, while 9 entries gives only 3 parts. With no entries the
            // result is 0, and only the index file is written.
            if (m_oMapCfg.Count % FileCount == 0)
                nSpilitCount = (UInt32)m_oMapCfg.Count / FileCount;
            else
                nSpilitCount = (UInt32)m_oMapCfg.Count / FileCount + 1;

            COctetsStream oData = new COctetsStream();
            UInt16 nFileIndex = 1;
            UInt32 nFileCount = 0;
            FileStream file = null;
            // SortedDictionary iterates in ascending key order, so each part holds a run of
            // consecutive keys; the count entry is rewritten per key and ends at the part's total.
            foreach (var pair in m_oMapCfg)
            {
                TableAbstractData pTableAbstractData = new TableAbstractData();
                pTableAbstractData.m_dwLine = m_oMapKey2Line[pair.Key];
                pTableAbstractData.m_dwIndex = nFileIndex;
                
                oData.Marshal(pair.Key);
                oData.Marshal(pair.Value);
                oTableAbstract.m_oMapKey2TableAbstractData[pair.Key] = pTableAbstractData;
                nFileCount++;

                oTableAbstract.m_oMapFileIndex2Count[nFileIndex] = nFileCount;

                // A full part is written as "<real name><index>.bytes", e.g. "a.txt1.bytes", and
                // the buffer is reused for the next part.
                if (nFileCount == nSpilitCount)
                {
                    file = new FileStream(m_strRealFileName + nFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                    file.Write(oData.Data(), 0, (int)oData.Size());
                    file.Flush();
                    file.Close();

                    oData.Clear();
                    nFileCount = 0;
                    nFileIndex++;
                }
            }

            // Writes the last, shorter part when entries don't divide evenly.
            if (oData.Size() > 0)
            {
                file = new FileStream(m_strRealFileName + nFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                file.Write(oData.Data(), 0, (int)oData.Size());
                file.Flush();
                file.Close();
                oData.Clear();
            }

            // Index layout is a compact count with key/TableAbstractData pairs, then a compact
            // count with part index/count pairs, matching the read order in
            // _RealLoadTableAbstract; it uses the same ".bytes" name as single-file mode.
            oData.PushBackCompactUint32((UInt32)oTableAbstract.m_oMapKey2TableAbstractData.Count);
            foreach (var pair in oTableAbstract.m_oMapKey2TableAbstractData)
            {
                oData.Marshal(pair.Key);
                oData.Marshal(pair.Value);
            }

            oData.PushBackCompactUint32((UInt32)oTableAbstract.m_oMapFileIndex2Count.Count);
            foreach (var pair in oTableAbstract.m_oMapFileIndex2Count)
            {
                oData.Marshal(pair.Key);
                oData.Marshal(pair.Value);
            }

            file = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            file.Write(oData.Data(), 0, (int)oData.Size());

            file.Flush();
            file.Close();
        }

        return true;
    }

    /// <summary>
    /// Cache hit first. On a miss, whole-file modes run a full load, and split mode loads the index
    /// and then only the part holding the key. The part read's result is ignored, and the final
    /// lookup alone decides between the config and null.
    /// </summary>
    public TiLiTableCfg GetTiLiTableCfg(UInt16 key)
    {
        TiLiTableCfg pTiLiTableCfg = null;
        if (m_oMapCfg.TryGetValue(key, out pTiLiTableCfg))
        {
            if (pTiLiTableCfg != null)
                return pTiLiTableCfg;    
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

            TableAbstractData pTableAbstractData = null;
            if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out pTableAbstractData))
            {
                return null;
            }

            _ReadLoadByFileIndex(m_strRealFileName, (UInt16)pTableAbstractData.m_dwIndex);
        }

        pTiLiTableCfg = null;
        m_oMapCfg.TryGetValue(key, out pTiLiTableCfg);
        return pTiLiTableCfg;
    }

    /// <summary>
    /// Cache-only lookup with no loading; the parser uses it to detect duplicate keys.
    /// </summary>
    private TiLiTableCfg _GetTiLiTableCfg(UInt16 key)
    {
        TiLiTableCfg pTiLiTableCfg = null;
        if (!m_oMapCfg.TryGetValue(key, out pTiLiTableCfg))
        {
            return null;
        }
        return pTiLiTableCfg;
    }

    /// <summary>
    /// Forces a full load in every mode and returns the live map, so changes made by callers affect
    /// the table.
    /// </summary>
    public SortedDictionary<UInt16, TiLiTableCfg> GetAllTiLiTableCfg()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }
        return m_oMapCfg;
    }

    /// <summary>
    /// 0 means both "not found" and "load failed". In split mode only the index is needed, because
    /// it supplies the line map.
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
        else
        {
            if (!_LoadTableAbstract())
            {
                return 0;
            }
        }

        UInt32 dwLines = 0;
        if (!m_oMapKey2Line.TryGetValue(key, out dwLines))
        {
            return 0;
        }
        return dwLines;
    }

    /// <summary>
    /// Counts the key/line map, so split mode can answer from the index alone without loading
    /// parts.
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
    /// key stays 0 whenever false is returned.
    /// </summary>
    public Boolean GetKeyByLine(UInt32 dwLine, out UInt16 key)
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
    /// Builds a new map ordered by source line after a full load, skipping lines whose key has no
    /// config.
    /// </summary>
    public SortedDictionary<UInt32, TiLiTableCfg> GetAllTableCfgSortByLine()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }
        SortedDictionary<UInt32, TiLiTableCfg> pTable = new SortedDictionary<uint, TiLiTableCfg>();
        foreach (var var in m_oMapLine2Key)
        {
            TiLiTableCfg pTiLiTableCfg = GetTiLiTableCfg(var.Value);
            if (pTiLiTableCfg != null)
            {
                pTable.Add(var.Key, pTiLiTableCfg);
            }
        }

        return pTable;
    }
    
    /// <summary>
    /// Reports only a complete load; parts loaded on demand don't set it.
    /// </summary>
    public Boolean HasRealLoad
    {
        get 
        {
            return m_bRealLoad;
        }
    }

    public String GetFileName()
    {
        return m_strFileName;
    }

    public String GetRealFileName()
    {
        return m_strRealFileName;
    }

    /// <summary>
    /// Loads one part into the config cache; part indexes start at 1, so 0 is rejected, and the
    /// index must already be loaded.
    /// </summary>
    private Boolean _ReadLoadByFileIndex(String strFilePath, UInt16 wFileIndex)
    {
        if (wFileIndex == 0)
        {
            return false;
        }

        if (m_oTableAbstract == null)
        {
            return false;
        }

        Boolean bIsLoad = false;
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bIsLoad) && bIsLoad)
        {
            return true;
        }

        UInt32 nFileCount = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out nFileCount);
        // A part with no listed entries is marked loaded without touching the file.
        if (nFileCount == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }

        OBBENOR.CLogProcessor.Instance().LOG_INF("TiLiTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);

        COctetsStream oData = new COctetsStream();
        // Inserts the index after ".txt", so "a.txt.bytes" with part 1 gives "a.txt1.bytes", the
        // name CreateOctetsFile wrote.
        String strFileName = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        if (!m_pFileReader.ReadOctetsFile(strFileName, oData))
        {
            OBBENOR.CLogProcessor.Instance().LOG_INF("TiLiTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }

        try
        {
            // Reads exactly the listed count. Add throws on a key already cached, which lands in
            // the catch, so the part stays marked unloaded.
            for (UInt32 i = 0; i < nFileCount; ++i)
            {
                UInt16 key = 0;
                TiLiTableCfg pTiLiTableCfg = new TiLiTableCfg();
                oData.UnMarshal(ref key);
                oData.UnMarshal(pTiLiTableCfg);
                m_oMapCfg.Add(key, pTiLiTableCfg);
            }
        }
        catch (Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TiLiTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }
        
        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
        return true;
    }

    /// <summary>
    /// Reads the split-mode index; it refuses FileCount 1 and text mode. Parsing goes into a local
    /// object that is stored only after all of it succeeds, so a failure leaves the field null and
    /// a later call can retry.
    /// </summary>
    private Boolean _RealLoadTableAbstract(String strFilePath)
    {
        if (m_oTableAbstract != null)
        {
            return true; // ---如果文件已经加载过了，就不要重新干了
        }

        if (FileCount == 1)
        {
            return false;
        }

        if (m_bIsTabFile == true)
        {
            return false;
        }

        if (strFilePath == String.Empty)
        {
            return false;
        }

        TiLiTableAbstract oTableAbstract = new TiLiTableAbstract();

        OBBENOR.CLogProcessor.Instance().LOG_INF("TiLiTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);

        COctetsStream oData = new COctetsStream();

        if (!m_pFileReader.ReadOctetsFile(strFilePath, oData))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TiLiTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }

        try
        {
            UInt32 nCount = 0;
            oData.PopFrontCompactUint32(ref nCount);
            for (UInt32 i = 0; i < nCount; ++i)
            {
                UInt16 key = 0;
                TableAbstractData pTableAbstractData = new TableAbstractData();
                oData.UnMarshal(ref key);
                oData.UnMarshal(pTableAbstractData);
                oTableAbstract.m_oMapKey2TableAbstractData.Add(key, pTableAbstractData);
            }

            oData.PopFrontCompactUint32(ref nCount);
            for (UInt32 i = 0; i < nCount; ++i)
            {
                UInt16 key = 0;
                UInt32 value = 0;
                oData.UnMarshal(ref key);
                oData.UnMarshal(ref value);
                oTableAbstract.m_oMapFileIndex2Count.Add(key, value);
                // Every listed part starts unloaded.
                oTableAbstract.m_oMapFileIndex2Loaded.Add(key, false);
            }
        }
        catch (Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TiLiTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        m_oTableAbstract = oTableAbstract;


        // Copies each key's line into both lookup maps so the line queries need no part files.
        foreach (var pair in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[pair.Key] = pair.Value.m_dwLine;
            m_oMapLine2Key[pair.Value.m_dwLine] = pair.Key;
        }
        return true;
    }

    public TiLiTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }

    /// <summary>
    /// Always reports success.
    /// </summary>
    public Boolean Check()
    {
        return true;
    }

    public void InitUserData()
    {
    }
}
