/*
 * Loads the rank season configuration table, keyed by RankGameSeq, from either a tab-separated
 * text file or a binary octets file, and can write the binary form back out. Load stores the
 * reader and file name, and RealLoad or the lookup methods then read the data on demand. RealLoad
 * tries the given name first and then a linked name with the table manager's suffix inserted. When
 * the static FileCount is above 1 and the source is binary, an abstract file maps each key to its
 * line and part index, so a single lookup reads only the part that holds the key. Key-to-line and
 * line-to-key maps are kept beside the config map so callers can convert between keys and
 * spreadsheet line numbers.
 */
using System.IO;
using System.Collections.Generic;
using OBBENOR;

public class RankSeasonTable
{
    CTableMgr m_oTableMgr;                                      ///< 表格资源管理器

    string m_strFileName;                                        ///< 原始文件名
    string m_strRealFileName;                                    ///< 真实读取的文件名
    
    bool m_bRealLoad;                                            ///< 是否真实加载过
    bool m_bIsTabFile;                                           ///< 是否是tab文件
    /// <summary>
    /// Static, so the split count is shared by every instance. A value of 1 means one binary file
    /// holds all three maps, and any larger value means an abstract file plus numbered part files.
    /// </summary>
    public static uint FileCount = 1;                                          ///< 文件分割数量
    IFileReader m_pFileReader;                                           ///< 文件读取器

    /// <summary>
    /// Filled by the tab parser, by unmarshalling a single binary file, or from the abstract in
    /// split mode, so it can be complete while m_oMapCfg is still only partly loaded.
    /// </summary>
    SortedDictionary<uint, uint> m_oMapKey2Line = new SortedDictionary<uint, uint>();                 ///< Key2Line索引表(Key是第一Key,Line是实际的Excel行数)
    SortedDictionary<uint, uint> m_oMapLine2Key = new SortedDictionary<uint, uint>();                 ///< Line2Key索引表(Line是实际的Excel行数,Key是第一Key)

    /// <summary>
    /// In split mode this holds only the parts read so far, and GetRankSeasonCfg treats a missing
    /// entry as a cue to load.
    /// </summary>
    SortedDictionary<uint, RankSeasonCfg> m_oMapCfg = new SortedDictionary<uint, RankSeasonCfg>();          ///< Cfg数据表

    /// <summary>
    /// Stays null until _RealLoadTableAbstract parses an abstract file successfully, and
    /// _ReadLoadByFileIndex refuses to read parts while it is null.
    /// </summary>
    RankSeasonTableAbstract m_oTableAbstract = null;                    ///< 文件摘要(如果有)
    /// <summary>
    /// Index of a split binary table: which part file holds each key, how many records each part
    /// holds, and which parts are already in memory.
    /// </summary>
    public class RankSeasonTableAbstract
    {
        public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();                            ///< FileIndex2数据是否已经读取
        public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();                             ///< FileIndex2数据数量
        public SortedDictionary<uint, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<uint, TableAbstractData>();    ///< Key2TableAbstractData索引表
    }

    // 加载文件头索引
    bool _LoadTableAbstract()
    {
        // Both conditions are checked because _RealLoadTableAbstract sets only the abstract, while
        // this method also records which file name worked.
        if (m_oTableAbstract != null && m_strRealFileName != null)
        {
            return true;
        }
        // 使用原始文件读取
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        // 使用关联文件读取，使用扩展名前添加数据库名称的方式
        string strLnkFileName = string.Empty;
        // Builds the linked name by inserting "_" and the suffix before the extension, treating a
        // ".x.bytes" double extension as one. For suffix S, "a.txt.bytes" becomes "a_S.txt.bytes",
        // "a.txt" becomes "a_S.txt", and "a" becomes "a_S".
        int nExtNamePos = m_strFileName.LastIndexOf('.');
        if (nExtNamePos >= 0)
        {
            if (m_strFileName.Substring(nExtNamePos + 1) == "bytes")
            {
                int nTailExtNamePos = m_strFileName.Substring(0, nExtNamePos).LastIndexOf('.');
                if (nTailExtNamePos >= 0)
                {
                    nExtNamePos = nTailExtNamePos;
                }
            }
            strLnkFileName = m_strFileName.Substring(0, nExtNamePos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nExtNamePos);
        }
        else
        {
            strLnkFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoadTableAbstract(strLnkFileName))
        {
            m_strRealFileName = strLnkFileName;
            return true;
        }
        return false;
    }


    // 真实加载
    public bool RealLoad()
    {
        // 使用原始文件读取
        if (_RealLoad(m_strFileName))
        {
            // The name that worked is stored so CreateOctetsFile and split lookups use the same
            // path.
            m_strRealFileName = m_strFileName;
            return true;
        }

        // 使用关联文件读取
        string strLnkFileName = string.Empty;               // 备选方案文件名

        // 使用扩展名前添加数据库名称的方式
        int nExtNamePos = m_strFileName.LastIndexOf('.');
        // Same linked-name rule as _LoadTableAbstract: a name such as "a.x.bytes" gets the suffix
        // inserted before ".x.bytes".
        if (nExtNamePos >= 0)
        {
            if (m_strFileName.Substring(nExtNamePos + 1) == "bytes")
            {
                int nTailExtNamePos = m_strFileName.Substring(0, nExtNamePos).LastIndexOf('.');
                if (nTailExtNamePos >= 0)
                {
                    nExtNamePos = nTailExtNamePos;
                }
            }
            strLnkFileName = m_strFileName.Substring(0, nExtNamePos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nExtNamePos);
        }
        else
        {
            strLnkFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        // 使用备选文件
        if (_RealLoad(strLnkFileName))
        {
            m_strRealFileName = strLnkFileName;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Once m_bRealLoad is set, every later call returns true at once, so a table is fully loaded
    /// at most once. A failed attempt leaves the flag clear so RealLoad can try the linked name
    /// next.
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

        // Clearing the config map and the part flags makes a full load start over even after lazy
        // lookups. Part reads insert keys with Add, which would throw on keys already present.
        m_oMapCfg.Clear();                                                  // 清空数据
        if (m_oTableAbstract != null)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();
        }

        CLogProcessor.Instance().LOG_INF("RankSeasonTable::Load, Begin Load file '{0}'", strFileName);

        if (!m_bIsTabFile)
        {
            // For a single binary file, the three maps are read in the order CreateOctetsFile
            // writes them (Key2Line, Line2Key, then Cfg), so the two orders must stay in step.
            if (FileCount == 1)
            {
                // 打开文件
                COctetsStream octsFile = new COctetsStream();
                if (!m_pFileReader.ReadOctetsFile(strFileName, octsFile))
                {
                    CLogProcessor.Instance().LOG_INF("RankSeasonTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }

                // 解包数据
                try
                {
                    octsFile.UnMarshal(m_oMapKey2Line);
                    octsFile.UnMarshal(m_oMapLine2Key);
                    octsFile.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("RankSeasonTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // For a split binary file, the abstract gives the part list and each listed part
                // is read. The first failing part aborts the load without setting m_bRealLoad.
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
            m_bRealLoad = true;
            return true;
        }

        string strContent = m_pFileReader.ReadFile(strFileName);
        if (strContent == null || strContent.Equals(string.Empty))
        {
            CLogProcessor.Instance().LOG_INF("RankSeasonTable::Load, Load file '{0}' fail", strFileName);
            return false;
        }

        // 加载tab文件
        TxtTabFile stabFile = new TxtTabFile(false);
        if (!stabFile.LoadContent(strContent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // 逐行读取
        uint dwLastRankGameSeq = (uint)0;
        for (int row = 0; row < stabFile.GetRowCount(); row++)
        {
            // 读取主键变化标识
            string strRankGameSeq;
            stabFile.GetUtf16StringWithoutEmpty(row, "RankGameSeq", string.Empty, out strRankGameSeq);

            // 读取主键变化数据
            uint dwRankGameSeq = (uint)0;
            // The column is read twice: as text to tell an empty cell from a zero, and as a number
            // for the key itself.
            stabFile.GetUInt32(row, "RankGameSeq", (uint)0, out dwRankGameSeq);
            
            // An empty key in the first row means the table has no data. The load still counts as
            // done and leaves all maps empty.
            if (strRankGameSeq == string.Empty && row == 0)
            {
                CLogProcessor.Instance().LOG_INF("RankSeasonTable::Load, Column name 'RankGameSeq' is empty in Row {0}!", row + 3);
                m_bRealLoad = true;
                return true;
            }

            RankSeasonCfg oCfg = null;

            // 检查数据是否需要重新设置
            if ((strRankGameSeq != string.Empty && dwLastRankGameSeq != dwRankGameSeq) || row == 0)
            {
                // A key seen earlier in a non-adjacent row is rejected and the whole load fails.
                // An adjacent repeat never reaches this check.
                if (_GetRankSeasonCfg(dwRankGameSeq) != null)
                {
                    CLogProcessor.Instance().LOG_CRI("RankSeasonTable::Load, Error in line {0}, Key '{1}' already exists!", row + 3, dwRankGameSeq);
                    return false;
                }

                oCfg = new RankSeasonCfg();

                // 读取数据
                oCfg.m_dwRankGameSeq = dwRankGameSeq;
                stabFile.GetDouble(row, "LowLimitRate", 0, out oCfg.m_dLowLimitRate);
                stabFile.GetDouble(row, "UpLimitRate", 0, out oCfg.m_dUpLimitRate);
                stabFile.GetDouble(row, "WinAddSoreRate", 0, out oCfg.m_dWinAddSoreRate);
                
                // 加入索引
                m_oMapCfg[oCfg.m_dwRankGameSeq] = oCfg;
                m_oMapKey2Line[oCfg.m_dwRankGameSeq] = (uint)row + 3;
                m_oMapLine2Key[(uint)row + 3] = oCfg.m_dwRankGameSeq;
            }
            else
            {
                // Continuation rows reuse the previous key and add no record and no line entry.
                dwRankGameSeq = dwLastRankGameSeq;
            }

            oCfg = _GetRankSeasonCfg(dwRankGameSeq);
            
           
            dwLastRankGameSeq = oCfg.m_dwRankGameSeq;
        }

        m_bRealLoad = true;
        return true;
    }


    /// <summary>
    /// Only records the manager, reader, file name and format. With bRealLoad false, nothing is
    /// read until a lookup or RealLoad needs it.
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


    // 生成octets文件
    public bool CreateOctetsFile()
    {
        // Only a table loaded from text can be converted, and it is fully loaded first so that
        // m_strRealFileName and all maps are set.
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
            //      打开文件
            COctetsStream octsFile = new COctetsStream();

            // 写入数据
            octsFile.Marshal(m_oMapKey2Line);
            octsFile.Marshal(m_oMapLine2Key);
            octsFile.Marshal(m_oMapCfg);

            // The output name is the real source name with ".bytes" appended, e.g. "a.txt" gives
            // "a.txt.bytes".
            FileStream fsFile = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fsFile.Write(octsFile.Data(), 0, (int)octsFile.Size());
            fsFile.Flush();
            fsFile.Close();
        }
        else
        {
            RankSeasonTableAbstract oTableAbstract = new RankSeasonTableAbstract();

            // Records per part is the rounded-up quotient. With 10 records and FileCount 3, each
            // part gets 4, so parts 1 and 2 hold 4 and part 3 holds the remaining 2.
            uint dwDataCountPerFile = 0;        // 每个文件存储的数量
            if (m_oMapCfg.Count % FileCount == 0)
            {
                dwDataCountPerFile = (uint)m_oMapCfg.Count / FileCount;
            }
            else
            {
                dwDataCountPerFile = (uint)m_oMapCfg.Count / FileCount + 1;
            }

            COctetsStream octsFile = new COctetsStream();

            // Part indexes start at 1, and _ReadLoadByFileIndex rejects index 0.
            ushort wFileIndex = 1;
            uint dwLeftCount = 0;
            FileStream fsFile = null;
            foreach (KeyValuePair<uint, RankSeasonCfg> kvp in m_oMapCfg)
            {
                TableAbstractData oTableAbstractData = new TableAbstractData();
                oTableAbstractData.m_dwLine = m_oMapKey2Line[kvp.Key];
                oTableAbstractData.m_dwIndex = wFileIndex;

                octsFile.Marshal(kvp.Key);
                octsFile.Marshal(kvp.Value);

                oTableAbstract.m_oMapKey2TableAbstractData[kvp.Key] = oTableAbstractData;

                ++dwLeftCount;
                // Rewritten on each record, so after the loop each entry holds the final count of
                // its part.
                oTableAbstract.m_oMapFileIndex2Count[wFileIndex] = dwLeftCount;

                // A full part is written as m_strRealFileName plus its index plus ".bytes", e.g.
                // "a.txt2.bytes", and the stream is cleared for the next part.
                if (dwLeftCount == dwDataCountPerFile)
                {
                    fsFile = new FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                    fsFile.Write(octsFile.Data(), 0, (int)octsFile.Size());
                    fsFile.Flush();
                    fsFile.Close();

                    // 重置数据
                    octsFile.Clear();
                    dwLeftCount = 0;

                    ++wFileIndex;
                }
            }

            // Writes the last, partly filled part. When the count divides evenly, the stream is
            // empty here and no extra part or count entry is made.
            if (octsFile.Size() > 0)
            {
                fsFile = new FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                fsFile.Write(octsFile.Data(), 0, (int)octsFile.Size());
                fsFile.Flush();
                fsFile.Close();

                // 重置数据
                octsFile.Clear();
            }

            // The abstract layout is a compact count followed by key and line/index pairs, then a
            // compact count followed by part index and record count pairs. _RealLoadTableAbstract
            // reads it back in this order.
            octsFile.PushBackCompactUint32((uint)oTableAbstract.m_oMapKey2TableAbstractData.Count);
            foreach (KeyValuePair<uint, TableAbstractData> kvp in oTableAbstract.m_oMapKey2TableAbstractData)
            {
                octsFile.Marshal(kvp.Key);
                octsFile.Marshal(kvp.Value);
            }

            octsFile.PushBackCompactUint32((uint)oTableAbstract.m_oMapFileIndex2Count.Count);
            foreach (KeyValuePair<ushort, uint> kvp in oTableAbstract.m_oMapFileIndex2Count)
            {
                octsFile.Marshal(kvp.Key);
                octsFile.Marshal(kvp.Value);
            }

            // The abstract takes the plain ".bytes" name, the same name a single-file table would
            // use.
            fsFile = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fsFile.Write(octsFile.Data(), 0, (int)octsFile.Size());
            fsFile.Flush();
            fsFile.Close();
        }

        return true;
    }

    // 根据第一Key获得配置
    public RankSeasonCfg GetRankSeasonCfg(uint key)
    {
        RankSeasonCfg oCfg = null;
        // A cached record is returned at once. Otherwise text and single-file tables are loaded in
        // full, while split tables load the abstract and then only the part holding the key.
        if (m_oMapCfg.TryGetValue(key, out oCfg))
        {
            if (oCfg != null)
            {
                return oCfg;
            }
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

            TableAbstractData oTableAbstractData = null;
            if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out oTableAbstractData))
            {
                // A key absent from the abstract returns null without reading any part.
                return null;
            }
            // The result is ignored. If the part fails to load, the lookup below finds nothing and
            // null is returned.
            _ReadLoadByFileIndex(m_strRealFileName, (ushort)oTableAbstractData.m_dwIndex);
        }

        oCfg = null;
        m_oMapCfg.TryGetValue(key, out oCfg);

        return oCfg;
    }

    /// <summary>
    /// Cache-only lookup used while parsing; it never starts a load.
    /// </summary>
    RankSeasonCfg _GetRankSeasonCfg(uint key)
    {
        RankSeasonCfg oCfg = null;
        if (!m_oMapCfg.TryGetValue(key, out oCfg))
        {
            return null;
        }
        return oCfg;
    }

    // 获取所有的配置
    public SortedDictionary<uint, RankSeasonCfg> GetAllRankSeasonCfg()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }
        // Returns the internal map itself, so changes made by the caller change the table.
        return m_oMapCfg;
    }

    // 根据第一Key获得对应的Excel行号
    public uint GetLineByKey(uint key)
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
            // In split mode only the abstract is needed, because _RealLoadTableAbstract fills the
            // key and line maps without reading any part.
            if (!_LoadTableAbstract())
            {
                return 0;
            }
        }

        uint dwLine = 0;
        if (!m_oMapKey2Line.TryGetValue(key, out dwLine))
        {
            return 0;
        }

        return dwLine;
    }

    // 获取配置数量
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
            if (!_LoadTableAbstract())
            {
                return 0;
            }
        }

        // Counts entries in the key-to-line map, which in split mode comes from the abstract, so
        // the count is right before any record is read.
        return (uint)m_oMapKey2Line.Count;
    }

    // 根据Excel行号获得对应的第一Key
    public bool GetKeyByLine(uint dwLine, out uint key)
    {
        // key is set to 0 first so it has a value on every failing path.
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

    // 获取所有的配置,是按行的顺序读取
    public SortedDictionary<uint, RankSeasonCfg> GetAllTableCfgSortByLine()
    {
        // In split mode this performs a full load of every part, including parts already read by a
        // lookup.
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }

        // Keyed by line, so iterating the result gives records in spreadsheet row order. After the
        // full load, each GetRankSeasonCfg call is served from the cache.
        SortedDictionary<uint, RankSeasonCfg> oMapCfg = new SortedDictionary<uint, RankSeasonCfg>();
        foreach (KeyValuePair<uint, uint> kvp in m_oMapLine2Key)
        {
            RankSeasonCfg oTemp = GetRankSeasonCfg(kvp.Value);
            if (oTemp != null)
            {
                oMapCfg.Add(kvp.Key, oTemp);
            }
        }

        return oMapCfg;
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

    // 读取某个文件索引数据
    bool _ReadLoadByFileIndex(string strFilePath, ushort wFileIndex)
    {
        // CreateOctetsFile never writes index 0, so it is treated as invalid.
        if (0 == wFileIndex)
        {
            return false;
        }

        if (m_oTableAbstract == null)
        {
            return false;
        }

        bool bLoaded = false;
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoaded) && bLoaded)
        {
            return true;
        }

        uint nCount = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out nCount);
        // A part with no count entry or a zero count is marked loaded without reading any file.
        if (nCount == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }

        CLogProcessor.Instance().LOG_INF("RankSeasonTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);

        // 打开文件
        COctetsStream octsFile = new COctetsStream();

        // The part file name is made by inserting the index after ".txt": for part 2,
        // "a.txt.bytes" becomes "a.txt2.bytes". A path without ".txt." is used unchanged.
        string m_strTableFile = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        if (!m_pFileReader.ReadOctetsFile(m_strTableFile, octsFile))
        {
            CLogProcessor.Instance().LOG_INF("RankSeasonTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }

        // 解包数据
        try
        {
            // Reads exactly the number of key and record pairs that the abstract lists for this
            // part.
            for (uint i = 0; i < nCount; ++i)
            {
                uint key = 0;
                RankSeasonCfg oCfg = new RankSeasonCfg();

                octsFile.UnMarshal(ref key);
                octsFile.UnMarshal(oCfg);

                m_oMapCfg.Add(key, oCfg);
            }
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("RankSeasonTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }

        // The part is marked loaded only after every record is read, so a failed part stays
        // unmarked and a later lookup reads it again.
        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;

        return true;
    }

    // 真实加载文件头索引
    bool _RealLoadTableAbstract(string strFilePath)
    {
        if (m_oTableAbstract != null)
        {
            return true;
        }

        // Only split binary tables have an abstract, so single-file and text tables return false
        // here.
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

        // Parsed into a local object and stored in the field only after both sections are read. A
        // failed parse leaves m_oTableAbstract null, so a later call tries again.
        RankSeasonTableAbstract oTableAbstract = new RankSeasonTableAbstract();

        CLogProcessor.Instance().LOG_INF("RankSeasonTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);

        // 打开文件
        COctetsStream octsFile = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(strFilePath, octsFile))
        {
            CLogProcessor.Instance().LOG_CRI("RankSeasonTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }

        // 解包数据
        try
        {
            // 加载Key2TableAbstractData
            uint dwCount = 0;
            octsFile.PopFrontCompactUint32(ref dwCount);
            for (uint i = 0; i < dwCount; ++i)
            {
                uint key = 0;
                TableAbstractData oTableAbstractData = new TableAbstractData();
                octsFile.UnMarshal(ref key);
                octsFile.UnMarshal(oTableAbstractData);
                oTableAbstract.m_oMapKey2TableAbstractData.Add(key, oTableAbstractData);
            }

            // 加载FileIndex2Count
            octsFile.PopFrontCompactUint32(ref dwCount);
            for (uint i = 0; i < dwCount; ++i)
            {
                ushort key = 0;
                uint nCountValue = 0;
                octsFile.UnMarshal(ref key);
                octsFile.UnMarshal(ref nCountValue);
                oTableAbstract.m_oMapFileIndex2Count.Add(key, nCountValue);
                // Every listed part starts as not loaded.
                oTableAbstract.m_oMapFileIndex2Loaded.Add(key, false);
            }
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("RankSeasonTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        m_oTableAbstract = oTableAbstract;

        // Copying lines from the abstract lets GetLineByKey, GetKeyByLine and GetCount answer
        // without reading any part file.
        foreach (KeyValuePair<uint, TableAbstractData> kvp in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[kvp.Key] = kvp.Value.m_dwLine;
            m_oMapLine2Key[kvp.Value.m_dwLine] = kvp.Key;
        }
        return true;
    }

    public RankSeasonTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }
    




    // 数据校验
    public bool Check()
    {
        // Performs no checks and always returns true.
        return true;
    }

    // 初始化游戏服表数据
    public void InitUserData()
    {
    }
}
