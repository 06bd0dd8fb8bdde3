/*
 * Loads a configuration table keyed by a byte level, either by parsing a tab-separated text file
 * or by reading binary octet files that CreateOctetsFile writes from a parsed tab file. Parsed
 * records live in m_oMapCfg, alongside two maps between keys and source line numbers. Load only
 * stores the reader, file name and format, and queries trigger RealLoad on first use; m_bRealLoad
 * then stops further loads. With FileCount 1, one binary file holds all three maps. With a larger
 * FileCount, an index file gives each key's line and data-file index plus each data file's row
 * count, and GetEnemyHeadConfig reads only the data file that holds the requested key.
 */
using System.Collections.Generic;
using OBBENOR;

public class EnemyHeadTable
{
    // 定义表内容
    public class EnemyHeadTableAbstract
    {
        // 文件索引到文件索引是否已经load过
        public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();
        // 文件索引到文件是否拥有的行数
        public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();
        // EnemyHeadTableAbstract索引到TableAbstractData
        public SortedDictionary<byte, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<byte, TableAbstractData>();
    }

    // 保存CTableMgr对象
    CTableMgr m_oTableMgr;
    // 文件名称
    string m_strFileName;
    // 分文件后文件名称
    string m_strRealFileName;
    // 标记是否已经加载了
    bool m_bRealLoad = false;
    // 是否是Tab文件
    bool m_bIsTabFile = false;

    // 文件读取接口
    IFileReader m_pFileReader;
    // 保存表的索引
    EnemyHeadTableAbstract m_oTableAbstract;

    SortedDictionary<byte, uint> m_oMapKey2Line = new SortedDictionary<byte, uint>();
    /// <summary>
    /// Inverse of m_oMapKey2Line. Because it is a SortedDictionary on the line, walking it gives
    /// records in file order, which GetAllTableCfgSortByLine relies on.
    /// </summary>
    SortedDictionary<uint, byte> m_oMapLine2Key = new SortedDictionary<uint, byte>();
    /// <summary>
    /// Parsed records by key. In multi-file mode this grows one data file at a time as
    /// _ReadLoadByFileIndex reads each file.
    /// </summary>
    SortedDictionary<byte, EnemyHeadConfig> m_oMapCfg = new SortedDictionary<byte, EnemyHeadConfig>();

    // 文件个数
    public static uint FileCount = 1;

    // 读取表文件的内容
    bool _LoadTableAbstract()
    {
        // The index has already been read and the real name fixed, so no further file access is
        // needed.
        if (m_oTableAbstract != null && m_strRealFileName != null)
        {
            return true;
        }

        // The plain name is tried first. The suffixed name is tried only if that fails.
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        // Builds the suffixed name by inserting "_" plus the manager's suffix before the
        // extension. With suffix "cn", "Enemy.txt" becomes "Enemy_cn.txt".
        string strRealFile = string.Empty;
        int nIndex = m_strFileName.LastIndexOf('.');
        if (nIndex >= 0)
        {
            if (m_strFileName.Substring(nIndex + 1) == "bytes")
            {
                // For a ".bytes" name, the suffix goes before the inner extension when there is
                // one. "Enemy.txt.bytes" becomes "Enemy_cn.txt.bytes", while "Enemy.bytes" becomes
                // "Enemy_cn.bytes".
                int nFindIndex = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
                if (nFindIndex >= 0)
                {
                    nIndex = nFindIndex;
                }
            }
            strRealFile = m_strFileName.Substring(0, nIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nIndex);
        }
        else
        {
            // A name with no dot just gets the suffix appended: "Enemy" becomes "Enemy_cn".
            strRealFile = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        // m_strRealFileName is set only on success, so it stays as it was when both names fail.
        if (_RealLoadTableAbstract(strRealFile))
        {
            m_strRealFileName = strRealFile;
            return true;
        }
        return false;
    }

    // 加载表数据部分
    public bool RealLoad()
    {
        // Uses the same fallback as _LoadTableAbstract. _RealLoad returns true at once after a
        // load, so any later call lands here and sets m_strRealFileName back to m_strFileName.
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strRealFile = string.Empty;
        int nIndex = m_strFileName.LastIndexOf('.');
        if (nIndex >= 0)
        {
            if (m_strFileName.Substring(nIndex + 1) == "bytes")
            {
                int nFindIndex = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
                if (nFindIndex >= 0)
                {
                    nIndex = nFindIndex;
                }
            }
            strRealFile = m_strFileName.Substring(0, nIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nIndex);
        }
        else
        {
            strRealFile = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoad(strRealFile))
        {
            m_strRealFileName = strRealFile;
            return true;
        }
        return false;
    }

    // 加载表数据部分
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad)
        {
            return true;
        }

        // An empty name fails without writing a log entry.
        if (strFileName == string.Empty)
        {
            return false;
        }
        // Only the record map is cleared here. The key/line maps keep whatever an earlier index
        // read put in them.
        m_oMapCfg.Clear();
        OBBENOR.CLogProcessor.Instance().LOG_INF("EnemyHeadTable::Load, Begin Load file '{0}'", strFileName);
        if (!m_bIsTabFile)
        {
            if (1 == FileCount)
            {
                COctetsStream oInfoOS = new COctetsStream();
                // 单文件模式
                if (!m_pFileReader.ReadOctetsFile(strFileName, oInfoOS))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_INF("EnemyHeadTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }
                try
                {
                    // The read order must match the order in which CreateOctetsFile marshals these
                    // maps in single-file mode: key-to-line, line-to-key, then records.
                    oInfoOS.UnMarshal(m_oMapKey2Line);
                    oInfoOS.UnMarshal(m_oMapLine2Key);
                    oInfoOS.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("EnemyHeadTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // 多文件模式
                if (!_RealLoadTableAbstract(strFileName))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }
                // Every data file listed in the index is read, so a full load in multi-file mode
                // opens all of them.
                foreach (KeyValuePair<ushort, uint> pair in m_oTableAbstract.m_oMapFileIndex2Count)
                {
                    // Clearing the flag forces a real read, because _ReadLoadByFileIndex returns
                    // at once for indices already marked loaded.
                    m_oTableAbstract.m_oMapFileIndex2Loaded[pair.Key] = false;
                    // The index file name is passed here; _ReadLoadByFileIndex derives each data
                    // file name from it.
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
        string strContent = m_pFileReader.ReadFile(strFileName);
        if (null == strContent || strContent.Equals(string.Empty))
        {
            OBBENOR.CLogProcessor.Instance().LOG_INF("EnemyHeadTable::Load, Load file '{0}' fail", strFileName);
            return false;
        }
        TxtTabFile file = new TxtTabFile(false);
        if (!file.LoadContent(strContent))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }
        // Holds the key of the record currently open, so that a row with an empty key cell counts
        // as a continuation of it.
        byte curr_btEnemyHeadLevel = 0;
        EnemyHeadConfig cfg = null;
        for (int j = 0; j < file.GetRowCount(); j++)
        {
            string _szColumn1;
            bool bEmtpy;
            // The key is read as text first because Getbyte returns the default 0 for an empty
            // cell, which could not be told apart from a real key of 0.
            file.GetUtf16StringWithoutEmpty(j, "EnemyHeadLevel", string.Empty, out _szColumn1);
            bEmtpy = _szColumn1 == string.Empty;
            byte btEnemyHeadLevel;
            file.Getbyte(j, "EnemyHeadLevel", 0, out btEnemyHeadLevel);
            // An empty key in the first row is treated as an empty table and succeeds with no
            // records.
            if (bEmtpy && 0 == j)
            {
                OBBENOR.CLogProcessor.Instance().LOG_INF("EnemyHeadTable::Load, Column name 'EnemyHeadLevel' is empty in Row {0}!", j + 3);
                m_bRealLoad = true;
                return true;
            }
            // A new record starts on row 0 or when the key cell is non-empty and differs from the
            // open key. For keys 1, "", 2, rows 0 and 2 create records and row 1 is a
            // continuation. For keys 1, 1, the second row is also a continuation, not an error.
            if ((!bEmtpy && curr_btEnemyHeadLevel != btEnemyHeadLevel) || 0 == j)
            {
                // A key seen earlier but not in the row just before fails the whole load. For
                // example, keys 1, 2, 1 fail at the third row.
                if (null != _GetEnemyHeadConfig(btEnemyHeadLevel))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("EnemyHeadTable::Load, Error in line {0}, Key '{1}' already exists!", j + 3, btEnemyHeadLevel);
                    return false;
                }
                cfg = new EnemyHeadConfig();
                cfg.m_btEnemyHeadLevel = btEnemyHeadLevel;

                // Missing or empty columns default to 0.
                file.GetUInt16(j, "EnemyHeadCount", 0, out cfg.m_wEnemyHeadCount);
                file.GetUInt16(j, "MapID", 0, out cfg.m_wMapID);
                file.GetUInt32(j, "BossID", 0, out cfg.m_dwBossID);
                file.GetUInt32(j, "GuildContribution", 0, out cfg.m_dwGuildContribution);
                file.GetUInt32(j, "GuildExp", 0, out cfg.m_dwGuildExp);
                file.GetUInt32(j, "DefendBossDropID", 0, out cfg.m_dwDefendBossDropID);

                m_oMapCfg[cfg.m_btEnemyHeadLevel] = cfg;
                // The stored line is j + 3, the same number used in the duplicate-key log.
                m_oMapKey2Line[cfg.m_btEnemyHeadLevel] = (uint)j + 3;
                m_oMapLine2Key[(uint)j + 3] = cfg.m_btEnemyHeadLevel;
            }
            else
            {
                // A continuation row keeps the open record's key; none of its other columns are
                // read.
                btEnemyHeadLevel = curr_btEnemyHeadLevel;
            }
            // This lookup always finds a record: either one was just added or an earlier row
            // created the open key.
            cfg = _GetEnemyHeadConfig(btEnemyHeadLevel);
            curr_btEnemyHeadLevel = cfg.m_btEnemyHeadLevel;
        }
        m_bRealLoad = true;
        return true;
    }

    // 加载一个表
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        // Only stores its arguments. When bRealLoad is false, nothing is read until the first
        // query.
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

    // 创建二进制文件
    public bool CreateOctetsFile()
    {
        // Binary files can only be produced from a tab-file source, which is parsed first if
        // needed.
        if (!m_bIsTabFile)
        {
            return false;
        }
        if (!m_bRealLoad && !RealLoad())
        {
            return false;
        }
        // Single-file mode writes one file named after the real name plus ".bytes", so "Enemy.txt"
        // gives "Enemy.txt.bytes".
        if (1 == FileCount)
        {
            COctetsStream oInfoOS = new COctetsStream();
            oInfoOS.Marshal(m_oMapKey2Line);
            oInfoOS.Marshal(m_oMapLine2Key);
            oInfoOS.Marshal(m_oMapCfg);
            System.IO.FileStream stream = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            stream.Write(oInfoOS.Data(), 0, (int)oInfoOS.Size());
            stream.Flush();
            stream.Close();
        }
        else
        {
            // 多文件的模式
            // 初始化索引表
            EnemyHeadTableAbstract oTableAbstract = new EnemyHeadTableAbstract();
            uint nFileCount = 0;
            // nFileCount is records per data file, rounded up. For 10 records and FileCount 3, 10
            // % 3 is 1, so each file takes 4 and three files hold 4, 4 and 2. For 2 records and
            // FileCount 3 it is 1 per file, giving two files.
            if (0 == m_oMapCfg.Count % FileCount)
            {
                nFileCount = (uint)m_oMapCfg.Count / FileCount;
            }
            else
            {
                nFileCount = (uint)m_oMapCfg.Count / FileCount + 1;
            }
            // 保存文件的Buffer
            COctetsStream oInfoOS = new COctetsStream();
            // 从第一个开始
            ushort wCurrFileIndex = 1;
            // Counts the records in the data file being filled. It resets to 0 after each write.
            uint nCurrCount = 0;
            System.IO.FileStream stream = null;
            foreach (KeyValuePair<byte, EnemyHeadConfig> pair in m_oMapCfg)
            {
                TableAbstractData oTableAbstractData = new TableAbstractData();
                // 保存此数据的行数
                oTableAbstractData.m_dwLine = m_oMapKey2Line[pair.Key];
                // 保存此数据的文件索引
                oTableAbstractData.m_dwIndex = wCurrFileIndex;
                // 保存到文件
                oInfoOS.Marshal(pair.Key);
                // Each record is written as its key followed by its value, the order
                // _ReadLoadByFileIndex reads back.
                oInfoOS.Marshal(pair.Value);
                // 保存到Map
                oTableAbstract.m_oMapKey2TableAbstractData[pair.Key] = oTableAbstractData;
                // 此文件数量++
                ++nCurrCount;
                // The running count is stored each time, so its final value is the row count of
                // that file.
                oTableAbstract.m_oMapFileIndex2Count[wCurrFileIndex] = nCurrCount;
                // 判断是否需要写文件
                if (nCurrCount == nFileCount)
                {
                    // Data files are named after the real name plus the index plus ".bytes", e.g.
                    // "Enemy.txt1.bytes". This matches the ".txt." replacement in
                    // _ReadLoadByFileIndex.
                    stream = new System.IO.FileStream(m_strRealFileName + wCurrFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                    stream.Write(oInfoOS.Data(), 0, (int)oInfoOS.Size());
                    stream.Flush();
                    stream.Close();

                    // The buffer is reused for the next data file and, at the end, for the index.
                    oInfoOS.Clear();
                    nCurrCount = 0;
                    ++wCurrFileIndex;
                }
            }
            // 写最后一个文件
            if (oInfoOS.Size() > 0)
            {
                // Writes the last partial file. When the record count divides evenly into
                // nFileCount, the loop has already flushed everything and the buffer is empty.
                stream = new System.IO.FileStream(m_strRealFileName + wCurrFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                stream.Write(oInfoOS.Data(), 0, (int)oInfoOS.Size());
                stream.Flush();
                stream.Close();
                oInfoOS.Clear();
            }
            // 文件中保存索引表
            oInfoOS.PushBackCompactUint32((uint)oTableAbstract.m_oMapKey2TableAbstractData.Count);
            // Index layout: a compact count, then key/TableAbstractData pairs, then a compact
            // count, then file-index/row-count pairs. _RealLoadTableAbstract reads the same order.
            foreach (KeyValuePair<byte, TableAbstractData> pair in oTableAbstract.m_oMapKey2TableAbstractData)
            {
                oInfoOS.Marshal(pair.Key);
                oInfoOS.Marshal(pair.Value);
            }
            oInfoOS.PushBackCompactUint32((uint)oTableAbstract.m_oMapFileIndex2Count.Count);
            foreach (KeyValuePair<ushort, uint> pair in oTableAbstract.m_oMapFileIndex2Count)
            {
                oInfoOS.Marshal(pair.Key);
                oInfoOS.Marshal(pair.Value);
            }

            // 保存索引的文件名
            stream = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            // The index file takes the plain real name plus ".bytes", the name that
            // _LoadTableAbstract and _RealLoad later open.
            stream.Write(oInfoOS.Data(), 0, (int)oInfoOS.Size());
            stream.Flush();
            stream.Close();
        }
        return true;
    }

    // 根据key得到表的数据
    public EnemyHeadConfig GetEnemyHeadConfig(byte key)
    {
        EnemyHeadConfig pO = null;
        // A cached hit returns without any file access.
        if (m_oMapCfg.TryGetValue(key, out pO) && null != pO)
        {
            return pO;
        }

        // In single-file or tab mode a miss triggers a full load. After that, the lookup below
        // decides the result.
        if (1 == FileCount || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return null;
            }
        }
        else
        {
            // In multi-file mode, the index tells which data file holds the key. Only that file is
            // read.
            if (!_LoadTableAbstract())
            {
                return null;
            }
            TableAbstractData oTableAbstractData = null;
            if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out oTableAbstractData))
            {
                return null;
            }
            // The result is not checked. A failed read just leaves the key missing, and the lookup
            // below returns null.
            _ReadLoadByFileIndex(m_strRealFileName, (ushort)oTableAbstractData.m_dwIndex);
        }
        pO = null;
        m_oMapCfg.TryGetValue(key, out pO);
        return pO;
    }

    /// <summary>
    /// A plain lookup that never triggers loading, used while parsing rows so it sees only records
    /// built so far.
    /// </summary>
    private EnemyHeadConfig _GetEnemyHeadConfig(byte key)
    {
        EnemyHeadConfig pO = null;
        if (!m_oMapCfg.TryGetValue(key, out pO))
        {
            return null;
        }
        return pO;
    }

    // 得到所有的配置信息
    public SortedDictionary<byte, EnemyHeadConfig> GetAllEnemyHeadConfig()
    {
        // In multi-file binary mode this runs the full _RealLoad, which reads every data file.
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }
        return m_oMapCfg;
    }

    // 根据key得到行数
    public uint GetLineByKey(byte key)
    {
        // In multi-file mode only the index is needed, because _RealLoadTableAbstract copies each
        // key's line into m_oMapKey2Line.
        if (1 == FileCount || m_bIsTabFile)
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

        uint dwLine = 0;
        // Returns 0 for an unknown key. Tab lines start at 3, so 0 never collides with a real
        // line.
        if (!m_oMapKey2Line.TryGetValue(key, out dwLine))
        {
            return 0;
        }
        return dwLine;
    }

    // 得到总共有多少个记录
    public uint GetCount()
    {
        if (1 == FileCount || m_bIsTabFile)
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
        // Counts key/line entries, so in multi-file mode it reflects the index even before any
        // data file is read.
        return (uint)m_oMapKey2Line.Count;
    }

    // 根据行数得到key试试
    public bool GetKeyByLine(uint dwLine, out byte key)
    {
        key = 0;

        if (1 == FileCount || m_bIsTabFile)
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

        // On a miss, key is left at the default 0 and false is returned.
        if (!m_oMapLine2Key.TryGetValue(dwLine, out key))
        {
            return false;
        }
        return true;
    }

    // 得到所有的表的数据根据Line排序
    public SortedDictionary<uint, EnemyHeadConfig> GetAllTableCfgSortByLine()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }
        SortedDictionary<uint, EnemyHeadConfig> oMapCfg = new SortedDictionary<uint, EnemyHeadConfig>();
        // The result is ordered by line. The records are already loaded, so each
        // GetEnemyHeadConfig call here is a cache hit.
        foreach (KeyValuePair<uint, byte> pair in m_oMapLine2Key)
        {
            EnemyHeadConfig oCfg = GetEnemyHeadConfig(pair.Value);
            if (null != oCfg)
            {
                oMapCfg.Add(pair.Key, oCfg);
            }
        }
        return oMapCfg;
    }

    // 判断是否已经真的加载了
    public bool HasRealLoad
    {
        get
        {
            return m_bRealLoad;
        }
    }

    // 获取原文件名
    public string GetFileName()
    {
        return m_strFileName;
    }

    // 获取真是文件名
    public string GetRealFileName()
    {
        // Null until a load has succeeded under either name.
        return m_strRealFileName;
    }

    // 读取文件索引的值
    bool _ReadLoadByFileIndex(string strFilePath, ushort wFileIndex)
    {
        // Data-file indices start at 1, as in CreateOctetsFile, so 0 is rejected.
        if (0 == wFileIndex)
        {
            return false;
        }
        // The index must be read first, since row counts and loaded flags come from it.
        if (null == m_oTableAbstract)
        {
            return false;
        }
        bool bLoaded = false;
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoaded) && bLoaded)
        {
            return true;
        }
        uint dwCount = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
        // An index that is unknown or has no rows is marked loaded without opening any file.
        if (0 == dwCount)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }

        OBBENOR.CLogProcessor.Instance().LOG_INF("EnemyHeadTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex.ToString());

        COctetsStream oInfoOS = new COctetsStream();
        // The data file name comes from the index name: "Enemy.txt.bytes" with index 2 becomes
        // "Enemy.txt2.bytes". A name without ".txt." is left unchanged.
        string strFile = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        if (!m_pFileReader.ReadOctetsFile(strFile, oInfoOS))
        {
            OBBENOR.CLogProcessor.Instance().LOG_INF("EnemyHeadTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex.ToString());
            return false;
        }

        try
        {
            // Reads exactly the row count from the index. Add throws on a key already in
            // m_oMapCfg, which is caught as a failure. Records added before the failure stay in
            // the map, and the file is not marked loaded.
            for (uint i = 0; i < dwCount; ++i)
            {
                byte key = 0;
                EnemyHeadConfig pO = new EnemyHeadConfig();
                oInfoOS.UnMarshal(ref key);
                oInfoOS.UnMarshal(pO);
                m_oMapCfg.Add(key, pO);
            }
        }
        catch (System.Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("EnemyHeadTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex.ToString());
            return false;
        }
        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
        return true;
    }

    // 加载表内容
    bool _RealLoadTableAbstract(string strFilePath)
    {
        if (null != m_oTableAbstract)
        {
            return true;
        }
        // No index exists in single-file or tab mode, so false here sends the callers to their
        // suffixed-name fallback.
        if (1 == FileCount)
        {
            // 单文件模式
            return false;
        }
        if (m_bIsTabFile)
        {
            // Tab格式
            return false;
        }

        if (strFilePath == string.Empty)
        {
            return false;
        }

        // Load从文件中得到头信息
        EnemyHeadTableAbstract oTableAbstract = new EnemyHeadTableAbstract();

        OBBENOR.CLogProcessor.Instance().LOG_INF("EnemyHeadTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);

        COctetsStream oInfoOS = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(strFilePath, oInfoOS))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("EnemyHeadTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }

        try
        {
            uint nCount = 0;
            // Reads the layout written by CreateOctetsFile. A duplicate key or file index makes
            // Add throw, which is caught as an unmarshal failure.
            oInfoOS.PopFrontCompactUint32(ref nCount);
            for (uint i = 0; i < nCount; ++i)
            {
                byte key = 0;
                TableAbstractData oTableAbstractData = new TableAbstractData();
                oInfoOS.UnMarshal(ref key);
                oInfoOS.UnMarshal(oTableAbstractData);
                oTableAbstract.m_oMapKey2TableAbstractData.Add(key, oTableAbstractData);
            }
            oInfoOS.PopFrontCompactUint32(ref nCount);
            for (uint i = 0; i < nCount; ++i)
            {
                ushort wFileIndex = 0;
                uint dwCount = 0;
                oInfoOS.UnMarshal(ref wFileIndex);
                oInfoOS.UnMarshal(ref dwCount);
                oTableAbstract.m_oMapFileIndex2Count.Add(wFileIndex, dwCount);
                oTableAbstract.m_oMapFileIndex2Loaded.Add(wFileIndex, false);
            }
        }
        catch (System.Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("EnemyHeadTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        // The index is published only after the whole file parses, so a failed read leaves
        // m_oTableAbstract null and a later call retries.
        m_oTableAbstract = oTableAbstract;

        // 拷贝行号
        foreach (KeyValuePair<byte, TableAbstractData> pair in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            // Lines are copied from the index so that GetLineByKey, GetKeyByLine and GetCount work
            // without reading any data file.
            m_oMapKey2Line[pair.Key] = pair.Value.m_dwLine;
            m_oMapLine2Key[pair.Value.m_dwLine] = pair.Key;
        }

        return true;
    }

    // 得到表的索引
    public EnemyHeadTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }
    // 数据检查
    public bool Check()
    {
        // Performs no checks and always reports success.
        return true;
    }
    // 加载用户数据
    public void InitUserData()
    {
    }
}
