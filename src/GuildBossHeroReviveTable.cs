/*
 * Holds rows of GuildBossHeroReviveCfg keyed by a UInt16 revive count, each row carrying a
 * CostYuanbao value, and fills them either by parsing a tab-separated text file or by
 * unmarshalling binary octets data. Load only records the manager, reader and file name unless
 * asked to read, so most lookups start with RealLoad or an index load. When FileCount is above one
 * and the source is binary, rows live in numbered part files described by an index, and a lookup
 * reads only the part holding its key. CreateOctetsFile produces those binary forms from a loaded
 * text table, and both load paths retry with a name carrying the manager's suffix.
 */
using System;
using System.IO;
using System.Collections.Generic;
using OBBENOR;

public class GuildBossHeroReviveTable {
    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    private string m_strRealFileName;
    /// <summary>
    /// Set once a full load succeeds; _RealLoad returns true at once while it is set, so later
    /// calls never reread the source.
    /// </summary>
    private bool m_bRealLoad;
    private bool m_bIsTabFile;
    private IFileReader m_pFileReader;
    /// <summary>
    /// Stays null until an index file has been parsed; a non-null value means key-to-part data is
    /// available for split binary loading.
    /// </summary>
    private GuildBossHeroReviveTableAbstract m_oTableAbstract;
    /// <summary>
    /// Maps each key to the line it came from, which in the text path is the row index plus three;
    /// m_oMapLine2Key is its inverse.
    /// </summary>
    private SortedDictionary<UInt16, UInt32> m_oMapKey2Line = new SortedDictionary<UInt16, UInt32>();
    private SortedDictionary<UInt32, UInt16> m_oMapLine2Key = new SortedDictionary<UInt32, UInt16>();
    /// <summary>
    /// Row cache; in split mode it fills part by part as lookups need them, so it may hold only
    /// some keys.
    /// </summary>
    private SortedDictionary<UInt16, GuildBossHeroReviveCfg> m_oMapCfg = new SortedDictionary<UInt16, GuildBossHeroReviveCfg>();
    /// <summary>
    /// Per-part loaded flags and row counts, plus each key's line and part index; parts are
    /// numbered from 1.
    /// </summary>
    public class GuildBossHeroReviveTableAbstract
    {
        public SortedDictionary<UInt16, bool> m_oMapFileIndex2Loaded = new SortedDictionary<UInt16, bool>();
        public SortedDictionary<UInt16, UInt32> m_oMapFileIndex2Count = new SortedDictionary<UInt16, UInt32>();
        public SortedDictionary<UInt16, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<UInt16, TableAbstractData>();
    }

    /// <summary>
    /// Static, so it is shared by every instance. Value 1 means a single binary file; a larger
    /// value sets how many parts CreateOctetsFile splits the rows into.
    /// </summary>
    public static UInt32 FileCount = 1;
    /// <summary>
    /// Returns true at once when an index and a resolved name already exist; otherwise tries the
    /// plain name, then the suffixed name, and records whichever succeeded.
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
        // Builds the suffixed name, e.g. "a.txt.bytes" becomes "a_S.txt.bytes" by stepping back
        // past ".bytes", "a.txt" becomes "a_S.txt", and "a" becomes "a_S", where S is the
        // manager's suffix.
        string strFilePath = String.Empty;
        int idx = m_strFileName.LastIndexOf('.');
        if (idx >= 0)
        {
            if (m_strFileName.Substring(idx + 1) == "bytes")
            {
                int idx2 = m_strFileName.Substring(0, idx).LastIndexOf('.');
                if (idx2 >= 0)
                {
                    idx = idx2;
                }
            }
            strFilePath = m_strFileName.Substring(0, idx) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(idx);
        }
        else
        {
            strFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoadTableAbstract(strFilePath))
        {
            m_strRealFileName = strFilePath;
            return true;
        }
        return false;
    }
    /// <summary>
    /// Tries the plain name, then the suffixed name built as in _LoadTableAbstract; the name that
    /// loads is kept in m_strRealFileName, which CreateOctetsFile and part reads use as their base
    /// path.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strFilePath = String.Empty;
        int idx = m_strFileName.LastIndexOf('.');
        if (idx >= 0)
        {
            if (m_strFileName.Substring(idx + 1) == "bytes")
            {
                int idx2 = m_strFileName.Substring(0, idx).LastIndexOf('.');
                if (idx2 >= 0)
                {
                    idx = idx2;
                }
            }
            strFilePath = m_strFileName.Substring(0, idx) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(idx);
        }
        else
        {
            strFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoad(strFilePath))
        {
            m_strRealFileName = strFilePath;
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
		if (strFileName == String.Empty)
		{
            return false;
		}
        // Clears the cache and marks every part unloaded so a full reload cannot mix with rows
        // read earlier part by part.
        m_oMapCfg.Clear();
        if (m_oTableAbstract != null)
        {
            // The keys are copied into a list because setting a SortedDictionary value while
            // enumerating its Keys would throw.
            foreach (UInt16 wIndex in new List<UInt16>(m_oTableAbstract.m_oMapFileIndex2Loaded.Keys))
            {
                m_oTableAbstract.m_oMapFileIndex2Loaded[wIndex] = false;
            }
        }
        CLogProcessor.Instance().LOG_INF("GuildBossHeroReviveTable::Load, Begin Load file '{0}'", strFileName);
        if (!m_bIsTabFile)
        {
            // Single binary file: the three maps are read in the same order CreateOctetsFile
            // writes them, so that order must stay matched on both sides.
            if (FileCount == 1)
            {
                COctetsStream stream = new COctetsStream();
                if (!m_pFileReader.ReadOctetsFile(strFileName, stream))
                {
                    CLogProcessor.Instance().LOG_INF("GuildBossHeroReviveTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }
                try
                {
                    stream.UnMarshal(m_oMapKey2Line);
                    stream.UnMarshal(m_oMapLine2Key);
                    stream.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("GuildBossHeroReviveTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // Split binary: the index is read first, then every part it lists; any part that
                // fails to read fails the whole load.
                if (!_RealLoadTableAbstract(strFileName))
                {
                    CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }
                foreach (var item in m_oTableAbstract.m_oMapFileIndex2Count)
                {
                    if (!_ReadLoadByFileIndex(strFileName, item.Key))
                    {
                        CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, item.Key);
                        return false;
                    }
                }
            }
        }
        else
        {
            string content = m_pFileReader.ReadFile(strFileName);
            if (content == null || content.Equals(string.Empty))
            {
                CLogProcessor.Instance().LOG_INF("GuildBossHeroReviveTable::Load, Load file '{0}' fail", strFileName);
                return false;
            }

            TxtTabFile file = new TxtTabFile(false);
            if (!file.LoadContent(content))
            {
                CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
                return false;
            }
            // Holds the key of the previous data row, so blank or repeated key cells can be told
            // apart from new rows.
            UInt16 KeyReviveCount = 0;
            for (int i = 0; i < file.GetRowCount(); i++)
            {
                string strColumnName;
                // The raw ReviveCount text, used only to tell whether the cell is blank; the
                // numeric value is read separately below.
                file.GetUtf16StringWithoutEmpty(i, "ReviveCount", String.Empty, out strColumnName);
                UInt16 dwKeyReviveCount = 0;
                file.GetUInt16(i, "ReviveCount", 0, out dwKeyReviveCount);
                // A blank key in the first row is treated as an empty table: it is marked loaded
                // and succeeds with no rows.
                if (strColumnName == String.Empty && i == 0)
                {
                    CLogProcessor.Instance().LOG_INF("GuildBossHeroReviveTable::Load, Column name 'ReviveCount' is empty in Row {0}!", i + 3);
                    m_bRealLoad = true;
                    return true;
                }
                GuildBossHeroReviveCfg cfg = null;
                if ((strColumnName != String.Empty && KeyReviveCount != dwKeyReviveCount) || i == 0)
                {
                    if (_GetGuildBossHeroReviveCfg(dwKeyReviveCount) != null)
                    {
                        CLogProcessor.Instance().LOG_CRI("GuildBossHeroReviveTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, dwKeyReviveCount);
                        return false;
                    }
                    cfg = new GuildBossHeroReviveCfg();
                    cfg.m_wReviveCount = dwKeyReviveCount;
                    file.GetUInt32(i, "CostYuanbao", 0, out cfg.m_dwCostYuanbao);
                    m_oMapCfg[cfg.m_wReviveCount] = cfg;
                    // The stored line is the row index plus three, and the same number is used for
                    // both line maps and in error messages.
                    m_oMapKey2Line[cfg.m_wReviveCount] = (UInt32)i + 3;
                    m_oMapLine2Key[(UInt32)i + 3] = cfg.m_wReviveCount;
                }
                else
                {
                    dwKeyReviveCount = KeyReviveCount;
                }
                // Looked up again so continuation rows resolve to the earlier row; KeyReviveCount
                // then carries that key into the next iteration.
                cfg = _GetGuildBossHeroReviveCfg(dwKeyReviveCount);
                KeyReviveCount = cfg.m_wReviveCount;
            }
        }
        m_bRealLoad = true;
        return true;
    }
    /// <summary>
    /// bIsTabFile defaults to true, choosing the text parser; with bRealLoad false nothing is read
    /// until a lookup needs it.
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
    /// Only works from a text source, loading it first if needed; output names are built from
    /// m_strRealFileName.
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
        if (FileCount == 1)
        {
            COctetsStream stream = new COctetsStream();
            stream.Marshal(m_oMapKey2Line);
            stream.Marshal(m_oMapLine2Key);
            stream.Marshal(m_oMapCfg);

            FileStream Fst = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            Fst.Write(stream.Data(), 0, (int)stream.Size());
            Fst.Flush();
            Fst.Close();
        }
        else
        {
            GuildBossHeroReviveTableAbstract tableAbstract = new GuildBossHeroReviveTableAbstract();
            UInt32 nFileCount = 0;
            // Rows per part is the ceiling of rows divided by FileCount, e.g. 10 rows and
            // FileCount 3 give 4 rows per part: parts 1 and 2 hold 4 and part 3 holds 2.
            if (m_oMapCfg.Count % FileCount == 0)
            {
                nFileCount = (UInt32)(m_oMapCfg.Count / FileCount);
            }
            else
            {
                nFileCount = (UInt32)(m_oMapCfg.Count / FileCount) + 1;
            }
            
            COctetsStream stream = new COctetsStream();
            UInt16 dwFileIndex = 1;
            UInt32 dwCountIndex = 0;
            // Rows are written in key order as key then cfg, the pair order _ReadLoadByFileIndex
            // reads back.
            foreach (var item in m_oMapCfg)
            {
                TableAbstractData data = new TableAbstractData();
                data.m_dwLine = m_oMapKey2Line[item.Key];
                data.m_dwIndex = dwFileIndex;
                stream.Marshal(item.Key);
                stream.Marshal(item.Value);
                tableAbstract.m_oMapKey2TableAbstractData[item.Key] = data;
                ++dwCountIndex;
                // Updated after every row, so each part's entry ends up holding that part's final
                // row count.
                tableAbstract.m_oMapFileIndex2Count[dwFileIndex] = dwCountIndex;
				if(dwCountIndex == nFileCount)
                {
                    // A part is named after the base plus its index, e.g. "a.txt1.bytes", which
                    // matches the ".txt." to ".txt1." rewrite used when reading parts.
                    FileStream Fst = new FileStream(m_strRealFileName + dwFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                    Fst.Write(stream.Data(), 0, (int)stream.Size());
                    Fst.Flush();
                    Fst.Close();
                    stream.Clear();
                    dwCountIndex = 0;
                    ++dwFileIndex;
                }
            }
            // Writes the last, shorter part when rows did not divide evenly.
            if(stream.Size() > 0)
            {
                FileStream Fst = new FileStream(m_strRealFileName + dwFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                Fst.Write(stream.Data(), 0, (int)stream.Size());
                Fst.Flush();
                Fst.Close();
                stream.Clear();
            }
            // Index layout is a compact count with key and line/part pairs, then a compact count
            // with part index and row count pairs, in the order _RealLoadTableAbstract reads them.
            stream.PushBackCompactUint32((uint)tableAbstract.m_oMapKey2TableAbstractData.Count);
            foreach (var item in tableAbstract.m_oMapKey2TableAbstractData)
            {
                stream.Marshal(item.Key);
                stream.Marshal(item.Value);
            }
            stream.PushBackCompactUint32((uint)tableAbstract.m_oMapFileIndex2Count.Count);
            foreach (var item in tableAbstract.m_oMapFileIndex2Count)
            {
                stream.Marshal(item.Key);
                stream.Marshal(item.Value);
            }
            FileStream Fst1 = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            Fst1.Write(stream.Data(), 0, (int)stream.Size());
            Fst1.Flush();
            Fst1.Close();
        }
        return true;
    }
    /// <summary>
    /// Checks the cache first. For a single file or a text source it falls back to a full load; for
    /// split binary it loads the index and reads only the part holding the key. The part read's
    /// result is ignored, and the final cache lookup decides, returning null for an unknown key.
    /// </summary>
    public GuildBossHeroReviveCfg GetGuildBossHeroReviveCfg(UInt16 key)
    {
        GuildBossHeroReviveCfg outCfg = null;
        if (m_oMapCfg.TryGetValue(key, out outCfg) && outCfg != null)
        {
            return outCfg;
        }
		if(FileCount == 1 || m_bIsTabFile)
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
            TableAbstractData data = null;
            if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out data))
            {
                return null;
            }
            _ReadLoadByFileIndex(m_strRealFileName, (UInt16)data.m_dwIndex);
        }
        outCfg = null;
        m_oMapCfg.TryGetValue(key, out outCfg);
        return outCfg;
    }
    /// <summary>
    /// Reads only the cache and never triggers loading, so the text parser can use it mid-load to
    /// check for duplicate keys.
    /// </summary>
    private GuildBossHeroReviveCfg _GetGuildBossHeroReviveCfg(UInt16 key)
    {
        GuildBossHeroReviveCfg outCfg = null;
        if (!m_oMapCfg.TryGetValue(key, out outCfg))
        {
            return null;
        }
        return outCfg;
    }
    /// <summary>
    /// Forces a full load and returns the internal map itself, so changes a caller makes to it
    /// change the table.
    /// </summary>
    public SortedDictionary<UInt16, GuildBossHeroReviveCfg> GetAllGuildBossHeroReviveCfg()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }
        return m_oMapCfg;
    }
    /// <summary>
    /// In split mode only the index is needed, since the line maps are filled from it; 0 means the
    /// key is unknown or loading failed.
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
        UInt32 dwLine = 0;
        if (!m_oMapKey2Line.TryGetValue(key, out dwLine))
        {
            return 0;
        }

        return dwLine;
    }
    /// <summary>
    /// Counts keys in the line map, which in split mode reflects the index even before any part is
    /// read.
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
    public bool GetKeyByLine(UInt32 dwLine, out UInt16 key)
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
    /// Forces a full load, then rebuilds the rows ordered by source line; lines whose key has no
    /// cached row are left out.
    /// </summary>
    public SortedDictionary<UInt32, GuildBossHeroReviveCfg> GetAllTableCfgSortByLine()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }
        SortedDictionary<UInt32, GuildBossHeroReviveCfg> mapTemp = new SortedDictionary<UInt32, GuildBossHeroReviveCfg>();
        foreach (var item in m_oMapLine2Key)
        {
            GuildBossHeroReviveCfg cfg = GetGuildBossHeroReviveCfg(item.Value);
            if (cfg != null)
            {
                mapTemp.Add(item.Key, cfg);
            }
        }
        return mapTemp;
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
    /// Rejects index 0 and any call made before an index exists, and returns true for a part
    /// already read.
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
        // Each part is read at most once. The loaded flags live in the abstract, so they reset
        // when the abstract is replaced or when a full load clears the cache.
        bool HasLoad = false;
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out HasLoad))
        {
            if (HasLoad)
	        {
                return true;
	        }
	    }
        // A part missing from the index or with zero rows is marked read without touching any
        // file.
        UInt32 dwFileCount = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwFileCount);
        if (dwFileCount == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }
        CLogProcessor.Instance().LOG_INF("GuildBossHeroReviveTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);
        COctetsStream stream = new COctetsStream();
        // Derives the part path from the index path, e.g. "a.txt.bytes" with index 2 becomes
        // "a.txt2.bytes".
        string strRealFilePath = strFilePath.Replace(".txt.", ".txt" + wFileIndex + ".");
        if (!m_pFileReader.ReadOctetsFile(strRealFilePath, stream))
        {
            CLogProcessor.Instance().LOG_INF("GuildBossHeroReviveTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }
        try
        {
            for (UInt32 i = 0; i < dwFileCount; ++i)
            {
                UInt16 key = 0;
                GuildBossHeroReviveCfg cfg = new GuildBossHeroReviveCfg();
                stream.UnMarshal(ref key);
                stream.UnMarshal(cfg);
                // Add throws on a key already cached; the catch below reports that as an unmarshal
                // failure and leaves the part marked unread.
                m_oMapCfg.Add(key, cfg);
            }
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("GuildBossHeroReviveTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }
        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
        return true;
    }
    /// <summary>
    /// Returns true when an index is already held. It returns false in single-file or text mode, or
    /// when given an empty path, so callers move on to their fallback.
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
		if (strFilePath == String.Empty)
		{
            return false;
		}
        // Parsed into a local object and stored only after the whole file reads, so a failed parse
        // leaves m_oTableAbstract unchanged.
        GuildBossHeroReviveTableAbstract _tableAbstract = new GuildBossHeroReviveTableAbstract();
        CLogProcessor.Instance().LOG_INF("GuildBossHeroReviveTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);
        COctetsStream stream = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(strFilePath, stream))
        {
            CLogProcessor.Instance().LOG_CRI("GuildBossHeroReviveTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }
        try
        {
            UInt32 count = 0;
            stream.PopFrontCompactUint32(ref count);
            for (UInt32 i = 0; i < count; ++i)
            {
                UInt16 key = 0;
                TableAbstractData data = new TableAbstractData();
                stream.UnMarshal(ref key);
                stream.UnMarshal(data);
                _tableAbstract.m_oMapKey2TableAbstractData.Add(key, data);
            }
            stream.PopFrontCompactUint32(ref count);
            for (UInt32 i = 0; i < count; ++i)
            {
                UInt16 key = 0;
                UInt32 data = 0;
                stream.UnMarshal(ref key);
                stream.UnMarshal(ref data);
                _tableAbstract.m_oMapFileIndex2Count.Add(key, data);
                _tableAbstract.m_oMapFileIndex2Loaded.Add(key, false);
            }
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("GuildBossHeroReviveTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        m_oTableAbstract = _tableAbstract;
        // Fills both line maps from the index so GetLineByKey, GetKeyByLine and GetCount work
        // before any part is read.
        foreach (var item in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[item.Key] = item.Value.m_dwLine;
            m_oMapLine2Key[item.Value.m_dwLine] = item.Key;
        }

        return true;
    }
    public GuildBossHeroReviveTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }
    /// <summary>
    /// Performs no validation and always reports success.
    /// </summary>
    public bool Check()
    {
        return true;
    }
}
