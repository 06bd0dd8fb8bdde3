/*
 * Loads a configuration table of byte VIP levels, each entry holding a forbid count, either from a
 * tab-separated text table or from binary files that CreateOctetsFile writes from it. When
 * FileCount is 1 the binary form is a single file with the key-to-line, line-to-key and config
 * maps. Otherwise it is split into numbered part files plus a root index file, which records each
 * key's line and part number and each part's entry count. Load only records the manager, reader,
 * name and format, and loads at once only on request; the getters load lazily on first use. In
 * split binary mode a single key lookup reads only the index and the one part holding that key.
 * Every load first tries the given file name, then a variant with the manager's suffix inserted
 * before the extension.
 */
using System;
using System.Collections.Generic;
using System.IO;

public class ForbidTalkTable
{
    private CTableMgr m_oTableMgr;

    /// <summary>
    /// Name passed to Load; m_strRealFileName holds whichever of this name or its suffixed variant
    /// actually loaded, and it serves as the base name when writing binary files.
    /// </summary>
    private string m_strFileName;
    private string m_strRealFileName;
    /// <summary>
    /// Set once a full load succeeds; later _RealLoad calls return true at once without rereading.
    /// </summary>
    private bool m_bRealLoad = false;
    private bool m_bIsTabFile = false;
    private OBBENOR.IFileReader m_pFileReader = null;

    /// <summary>
    /// Static, so every instance shares it: the number of binary part files, where 1 means one
    /// unsplit file.
    /// </summary>
    public static uint FileCount = 1;

    /// <summary>
    /// Index read from the root file in split mode: per-part loaded flags and entry counts, and per
    /// key its line and part number.
    /// </summary>
    public class ForbidTalkTableAbstract
    {
        public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();
        public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();
        public SortedDictionary<byte, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<byte, TableAbstractData>();
    }
    private ForbidTalkTableAbstract m_oTableAbstract = null;

    /// <summary>
    /// Line numbers are the text row index plus 3, and both maps are kept in step so a key and its
    /// line can be found from either side.
    /// </summary>
    private SortedDictionary<byte, uint> m_oMapKey2Line = new SortedDictionary<byte, uint>();
    private SortedDictionary<uint, byte> m_oMapLine2Key = new SortedDictionary<uint, byte>();
    private SortedDictionary<byte, ForbidTalkCfg> m_oMapCfg = new SortedDictionary<byte, ForbidTalkCfg>();

    /// <summary>
    /// Loads only the split-mode index, trying the plain name first and then the suffixed one;
    /// returns early once an index exists and a real name was recorded.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (m_oTableAbstract != null && !string.IsNullOrEmpty(m_strRealFileName))
        {
            return true;
        }

        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        // Suffix insertion, for example with suffix "en": "ForbidTalk.txt.bytes" becomes
        // "ForbidTalk_en.txt.bytes" because a trailing "bytes" extension moves the cut to the dot
        // before it; "ForbidTalk.txt" becomes "ForbidTalk_en.txt"; a name without a dot gets "_en"
        // appended.
        string strFName = string.Empty;
        int i = m_strFileName.LastIndexOf('.');
        if (i >= 0)
        {
            if (m_strFileName.Substring(i + 1) == "bytes")
            {
                int j = m_strFileName.Substring(0, i).LastIndexOf('.');
                if (j >= 0)
                {
                    i = j;
                }
            }
            strFName = m_strFileName.Substring(0, i) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(i);
        }
        else
        {
            strFName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        
        if (_RealLoadTableAbstract(strFName))
        {
            m_strRealFileName = strFName;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Full load with the same name fallback as _LoadTableAbstract; on success it records which
    /// name worked, and later writes and part reads use that name.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFName = string.Empty;
        int i = m_strFileName.LastIndexOf('.');
        if (i >= 0)
        {
            if (m_strFileName.Substring(i + 1) == "bytes")
            {
                int j = m_strFileName.Substring(0, i).LastIndexOf('.');
                if (j >= 0)
                {
                    i = j;
                }
            }
            strFName = m_strFileName.Substring(0, i) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(i);
        }
        else
        {
            strFName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        
        if (_RealLoad(strFName))
        {
            m_strRealFileName = strFName;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Loads every entry from one file name, through one of three paths: a single binary file, all
    /// binary parts through the index, or the text table.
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

        // Entries are dropped and every part is marked unloaded, so part reads below reload from
        // scratch instead of skipping parts marked done or hitting duplicate keys on Add.
        m_oMapCfg.Clear();
        if (m_oTableAbstract != null)
        {
            foreach (ushort wIndex in new List<ushort>(m_oTableAbstract.m_oMapFileIndex2Loaded.Keys))
            {
                m_oTableAbstract.m_oMapFileIndex2Loaded[wIndex] = false;
            }
        }

        OBBENOR.CLogProcessor.Instance().LOG_INF("ForbidTalkTable::Load, Begin Load file '{0}'", strFileName);

        // 如果不是表格文件
        if (!m_bIsTabFile)
        {
            if (FileCount == 1)
            {
                COctetsStream oOS = new COctetsStream();
                if (!m_pFileReader.ReadOctetsFile(strFileName, oOS))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_INF("ForbidTalkTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }
                try
                {
                    // Unmarshal order must match the Marshal order in CreateOctetsFile's
                    // single-file branch.
                    oOS.UnMarshal(m_oMapKey2Line);
                    oOS.UnMarshal(m_oMapLine2Key);
                    oOS.UnMarshal(m_oMapCfg);
                }
                catch (Exception)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("ForbidTalkTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // Split mode: the index must load first because it supplies each part's entry
                // count; any failing part fails the whole load.
                if (!_RealLoadTableAbstract(strFileName))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }

                foreach (var item in m_oTableAbstract.m_oMapFileIndex2Count)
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

        // 读取表格文件
        string content = m_pFileReader.ReadFile(strFileName);
        if (content == null || content.Equals(string.Empty))
        {
            OBBENOR.CLogProcessor.Instance().LOG_INF("ForbidTalkTable::Load, Load file '{0}' fail", strFileName);
            return false;
        }

        OBBENOR.TxtTabFile pFileTable = new OBBENOR.TxtTabFile(false);
        if (!pFileTable.LoadContent(content))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        byte btOldKey = 0;
        byte key = 0;
        string tmpString;
        for (int iKey = 0; iKey < pFileTable.GetRowCount(); ++iKey)
        {
            pFileTable.GetUtf16StringWithoutEmpty(iKey, "VipLevel", string.Empty, out tmpString);
            pFileTable.Getbyte(iKey, "VipLevel", 0, out key);

            // An empty VipLevel in the first row is treated as an empty table and counts as a
            // successful load.
            if (tmpString == string.Empty && iKey == 0)
            {
                OBBENOR.CLogProcessor.Instance().LOG_INF("ForbidTalkTable::Load, Column name 'VipLevel' is empty in Row {0}!", iKey + 3);
                m_bRealLoad = true;
                return true;
            }

            // 配置项
            ForbidTalkCfg pForbidTalkCfg = null;
            if ((tmpString != string.Empty && btOldKey != key) || iKey == 0)
            {
                if (_GetForbidTalkCfg(key) != null)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI(
                        "ForbidTalkTable::Load, Error in line {0}, Key '{1}' already exists!", 
                        iKey + 3, 
                        key);
                    return false;
                }

                pForbidTalkCfg = new ForbidTalkCfg();
                pForbidTalkCfg.m_btVipLevel = key;
                pFileTable.Getbyte(iKey, "ForbidCount", 0, out pForbidTalkCfg.m_btForbidCount);

                m_oMapCfg[pForbidTalkCfg.m_btVipLevel] = pForbidTalkCfg;
                m_oMapKey2Line[key] = (uint)(iKey + 3);
                m_oMapLine2Key[(uint)(iKey + 3)] = key;
                
            }
            else
            {
                // Continuation row: the key falls back to the previous entry, which the lookup
                // below then finds.
                key = btOldKey;
            }

            // 读取当前行
            pForbidTalkCfg = this._GetForbidTalkCfg(key);
            btOldKey = pForbidTalkCfg.m_btVipLevel;
        }

        m_bRealLoad = true;

        return true;
    }

    /// <summary>
    /// bRealLoad false defers reading until a getter first needs data; bIsTabFile picks text (the
    /// default) or binary input.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, OBBENOR.IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;

        if (bRealLoad)
        {
            return this.RealLoad();
        }

        return true;
    }

    /// <summary>
    /// Writes the binary form from the text table, so it refuses when the source is already binary.
    /// Files are opened with Create, which truncates an existing file.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (!m_bIsTabFile)
        {
            return false;
        }

        // The real file name used below as the output base is only known after a successful load.
        if (!m_bRealLoad && !RealLoad())
        {
            return false;
        }

        if (FileCount == 1)
        {
            COctetsStream oOS = new COctetsStream();
            oOS.Marshal(m_oMapKey2Line);
            oOS.Marshal(m_oMapLine2Key);
            oOS.Marshal(m_oMapCfg);

            // Output is the loaded name plus ".bytes", so "ForbidTalk.txt" produces
            // "ForbidTalk.txt.bytes".
            FileStream pFile = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            pFile.Write(oOS.Data(), 0, (int)oOS.Size());
            pFile.Flush();
            pFile.Close();
        }
        else
        {
            ForbidTalkTableAbstract oForbidTalkTableAbstract = new ForbidTalkTableAbstract();

            // Entries per part is the count divided by FileCount, rounded up: 10 entries with
            // FileCount 3 give 4 per part, so parts 1 and 2 hold 4 and part 3 holds the remaining
            // 2.
            uint dwPerCount = 0;
            if (m_oMapCfg.Count % FileCount == 0)
            {
                dwPerCount = (uint)(m_oMapCfg.Count / FileCount);
            }
            else
            {
                dwPerCount = (uint)(m_oMapCfg.Count / FileCount + 1);
            }

            COctetsStream oOS = new COctetsStream();
            
            ushort wFileIndex = 1;
            uint dwCount = 0;
            FileStream file = null;
            foreach (var item in m_oMapCfg)
            {
                TableAbstractData oTableAbstractData = new TableAbstractData();
                oTableAbstractData.m_dwLine = m_oMapKey2Line[item.Key];
                oTableAbstractData.m_dwIndex = wFileIndex;

                // Part files hold bare key/config pairs with no count; readers take the count from
                // the root index.
                oOS.Marshal(item.Key);
                oOS.Marshal(item.Value);

                oForbidTalkTableAbstract.m_oMapKey2TableAbstractData[item.Key] = oTableAbstractData;
                ++dwCount;
                // Rewritten on every entry, so it ends as the final number of entries in the
                // current part.
                oForbidTalkTableAbstract.m_oMapFileIndex2Count[wFileIndex] = dwCount;

                if (dwCount == dwPerCount)
                {
                    // Part names append the part number before ".bytes", e.g.
                    // "ForbidTalk.txt1.bytes", which is the name _ReadLoadByFileIndex derives from
                    // the root name "ForbidTalk.txt.bytes".
                    file = new FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                    file.Write(oOS.Data(), 0, (int)oOS.Size());
                    file.Flush();
                    file.Close();
                    // Clearing after each part and after the remainder write leaves the stream
                    // empty, so the root data below starts at offset zero.
                    oOS.Clear();
                    dwCount = 0;
                    ++wFileIndex;
                }
            }

            // remain write
            if (oOS.Size() > 0)
            {
                file = new FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                file.Write(oOS.Data(), 0, (int)oOS.Size());
                file.Flush();
                file.Close();
                oOS.Clear();
            }

            // root write
            {
                // Root layout is a compact count then key/abstract pairs, then a compact count
                // then part/count pairs; _RealLoadTableAbstract reads it in this order.
                oOS.PushBackCompactUint32((uint)oForbidTalkTableAbstract.m_oMapKey2TableAbstractData.Count);
                foreach (var item in oForbidTalkTableAbstract.m_oMapKey2TableAbstractData)
                {
                    oOS.Marshal(item.Key);
                    oOS.Marshal(item.Value);
                }

                oOS.PushBackCompactUint32((uint)oForbidTalkTableAbstract.m_oMapFileIndex2Count.Count);
                foreach (var item in oForbidTalkTableAbstract.m_oMapFileIndex2Count)
                {
                    oOS.Marshal(item.Key);
                    oOS.Marshal(item.Value);
                }

                file = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
                file.Write(oOS.Data(), 0, (int)oOS.Size());
                file.Flush();
                file.Close();
            }
        }

        return true;
    }

    /// <summary>
    /// Returns a cached entry at once; otherwise text or single-file mode does a full load, while
    /// split mode finds the key's part in the index and loads only that part.
    /// </summary>
    public ForbidTalkCfg GetForbidTalkCfg(byte key)
    {
        ForbidTalkCfg p = null;
        if (m_oMapCfg.TryGetValue(key, out p) && p != null)
        {
            return p;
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
            if (!this._LoadTableAbstract())
            {
                return null;
            }

            TableAbstractData oTableAbstractData;
            if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out oTableAbstractData))
            {
                // A key missing from the index yields null without reading any part.
                return null;
            }

            // The result of the part read is not checked; if it failed, the final lookup simply
            // finds no entry and returns null.
            _ReadLoadByFileIndex(m_strRealFileName, (ushort)oTableAbstractData.m_dwIndex);
        }

        p = null;
        m_oMapCfg.TryGetValue(key, out p);
        return p;
    }

    private ForbidTalkCfg _GetForbidTalkCfg(byte key)
    {
        ForbidTalkCfg p = null;
        if (!m_oMapCfg.TryGetValue(key, out p))
        {
            return null;
        }

        return p;
    }

    public SortedDictionary<byte, ForbidTalkCfg> GetAllForbidTalkCfg()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }

        return m_oMapCfg;
    }

    /// <summary>
    /// Returns 0 when the key is unknown or loading fails; in split mode the index alone is enough
    /// because _RealLoadTableAbstract fills the key-to-line map.
    /// </summary>
    public uint GetLineByKey(byte key)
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
            if (!this._LoadTableAbstract())
            {
                return 0;
            }
        }

        uint nLine = 0;
        if (!m_oMapKey2Line.TryGetValue(key, out nLine))
        {
            return 0;
        }

        return nLine;
    }

    /** 获取表格总行数!
    */
    public uint GetCount()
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
            if (!this._LoadTableAbstract())
            {
                return 0;
            }
        }

        return (uint)m_oMapKey2Line.Count;
    }

    /// <summary>
    /// Sets key to 0 and returns false when the line is unknown or loading fails.
    /// </summary>
    public bool GetKeyByLine(uint dwLine, out byte key)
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
            if (!this._LoadTableAbstract())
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
    /// Forces a full load, then builds a fresh map ordered by line, so changes to the returned map
    /// do not affect the table.
    /// </summary>
    public SortedDictionary<uint, ForbidTalkCfg> GetAllTableCfgSortByLine()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }

        SortedDictionary<uint, ForbidTalkCfg> oMap = new SortedDictionary<uint, ForbidTalkCfg>();
        foreach (var item in m_oMapLine2Key)
        {
            ForbidTalkCfg p = GetForbidTalkCfg(item.Value);
            if (p != null)
            {
                oMap.Add(item.Key, p);
            }
        }

        return oMap;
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
    /// Reads one binary part into the config map, using the root index for its entry count and
    /// loaded flag.
    /// </summary>
    private bool _ReadLoadByFileIndex(string strFilePath, ushort wFileIndex)
    {
        // Parts are numbered from 1, so index 0 never names a part.
        if (wFileIndex == 0)
        {
            return false;
        }

        if (m_oTableAbstract == null)
        {
            return false;
        }

        bool bLoaded;
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoaded) && bLoaded)
        {
            return true;
        }

        uint dwCount = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);

        // A part with no recorded entries, or one missing from the index, is marked loaded without
        // opening any file.
        if (dwCount == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }

        OBBENOR.CLogProcessor.Instance().LOG_INF("ForbidTalkTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);

        COctetsStream oOS = new COctetsStream();

        // Derives the part's path from the root path, so "X.txt.bytes" with part 2 becomes
        // "X.txt2.bytes"; a path without ".txt." is left unchanged.
        string filepath = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        if (!m_pFileReader.ReadOctetsFile(filepath, oOS))
        {
            OBBENOR.CLogProcessor.Instance().LOG_INF("ForbidTalkTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }

        try
        {
            for (uint i = 0; i < dwCount; ++i)
            {
                byte key = 0;
                ForbidTalkCfg pTable = new ForbidTalkCfg();
                oOS.UnMarshal(ref key);
                oOS.UnMarshal(pTable);
                // Add throws on a key that is already present, and the catch below turns that into
                // failure. The part then stays unmarked, but any entries added before the error
                // remain.
                m_oMapCfg.Add(key, pTable);
            }
        }
        catch (Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ForbidTalkTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }

        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
        return true;
    }

    /// <summary>
    /// Reads the split-mode root index; returns true if an index is already held, whatever path is
    /// given. It refuses in single-file or text mode, so index-based lookups then fail.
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

        ForbidTalkTableAbstract oTableAbstract = new ForbidTalkTableAbstract();

        OBBENOR.CLogProcessor.Instance().LOG_INF("ForbidTalkTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);

        COctetsStream oOS = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(strFilePath, oOS))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ForbidTalkTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }
        try
        {
            uint dwCount = 0;
            oOS.PopFrontCompactUint32(ref dwCount);
            for (uint i = 0; i < dwCount; ++i)
            {
                byte key = 0;
                TableAbstractData value = new TableAbstractData();
                oOS.UnMarshal(ref key);
                oOS.UnMarshal(value);
                oTableAbstract.m_oMapKey2TableAbstractData.Add(key, value);
            }

            oOS.PopFrontCompactUint32(ref dwCount);
            for (uint i = 0; i < dwCount; ++i)
            {
                ushort wKey = 0;
                uint dwValue = 0;
                oOS.UnMarshal(ref wKey);
                oOS.UnMarshal(ref dwValue);
                oTableAbstract.m_oMapFileIndex2Count.Add(wKey, dwValue);
                oTableAbstract.m_oMapFileIndex2Loaded.Add(wKey, false);
            }
        }
        catch (Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("ForbidTalkTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        // Assigned only after the whole file parsed, so a partial index is never kept.
        m_oTableAbstract = oTableAbstract;

        // Fills the key/line maps from the index so line and count queries work before any part
        // loads.
        foreach (var item in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[item.Key] = item.Value.m_dwLine;
            m_oMapLine2Key[item.Value.m_dwLine] = item.Key;
        }

        return true;
    }

    public ForbidTalkTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }
    
    /** 自动检查配置是否合法!
        @return true 表示表格合法, false 表示表格非法
    */
    public bool Check()
    {
        return true;
    }

    public void InitUserData()
    {
    }
}
