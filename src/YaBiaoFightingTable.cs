/*
 * Loads one configuration table of YaBiaoFightingConf records keyed by a uint ID, either from a
 * tab-separated text file or from binary octet data, and can write the binary form from a loaded
 * text table. Load stores the file reader, the file name and the mode, and it may defer reading;
 * getters call RealLoad or _LoadTableAbstract on first use. Binary data is either one .bytes file
 * holding three maps or, when the static FileCount is above 1, an abstract file plus numbered part
 * files that hold the records. The abstract lists each key's line and part index, and parts are
 * read on demand. Three sorted maps hold the table: config by key, key to line and line to key.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 表格YaBiaoFightingTable类
/// </summary>
public class YaBiaoFightingTable
{
    /// <summary>
    /// Number of binary part files, shared by every instance. The value 1 selects the single-file
    /// binary layout, and any larger value selects the abstract plus part files layout. It also
    /// divides the record count in CreateOctetsFile.
    /// </summary>
    public static uint FileCount = 1;

    // 构造函数
    public YaBiaoFightingTable()
    {
    }

    /// <summary>
    /// Supplies the suffix used in the fallback file name when the plain name fails to load.
    /// </summary>
    private CTableMgr m_oTableMgr;

    // 原始的文件名称
    private string m_strFileName;

    // 原始的文件名称(实际上加载的文件名称)
    private string m_strRealFileName;

    // 是否实际加载
    private bool m_bRealLoad;

    // 是否是文本格式
    private bool m_bIsTabFile;

    // 二进制文件时的文件Reader
    private OBBENOR.IFileReader m_pFileReader;

    // 在分文件的情况下适用：
    // 文件头文件
    private YaBiaoFightingTableAbstract m_oTableAbstract;

    // 表格数据
    private SortedDictionary<uint, uint> m_oMapKey2Line = new SortedDictionary<uint, uint>();
    /// <summary>
    /// Inverse of m_oMapKey2Line, so lookups by line and the line-ordered listing need no search.
    /// </summary>
    private SortedDictionary<uint, uint> m_oMapLine2Key = new SortedDictionary<uint, uint>();
    /// <summary>
    /// Record store keyed by ID. In split binary mode it fills up one part file at a time, while
    /// the key and line maps are filled from the abstract alone.
    /// </summary>
    private SortedDictionary<uint, YaBiaoFightingConf> m_oMapCfg = new SortedDictionary<uint, YaBiaoFightingConf>();

    /// <summary>
    /// _LoadTableAbstract
    /// </summary>
    private bool _LoadTableAbstract()
    {
        // Both fields must be set to skip loading, so an abstract loaded through _RealLoad, which
        // does not set the real name, is still checked again here.
        if (m_oTableAbstract != null && m_strRealFileName != null)
        {
            return true;
        }

        // _RealLoadTableAbstract returns true at once when an abstract is already held, so a set
        // abstract with no real name only records the name here.
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        // 兼容各种情况
        string strFileName1 = string.Empty;
        // Builds the fallback name by inserting "_" and the manager suffix before the extension.
        // With suffix S, "a.txt.bytes" becomes "a_S.txt.bytes", because a trailing "bytes" moves
        // the cut to the dot before it. "a.txt" becomes "a_S.txt", and a name with no dot becomes
        // "a_S".
        int pos = m_strFileName.LastIndexOf('.');
        if (pos >= 0)
        {
            // 有可能.bytes是二进制文件的后缀
            if (m_strFileName.Substring(pos + 1) == "bytes")
            {
                // 那么要再往前找一个'.'
                int pos2 = m_strFileName.Substring(0, pos).LastIndexOf('.');
                if (pos2 >= 0)
                {
                    pos = pos2;
                }
            }
            strFileName1 = m_strFileName.Substring(0, pos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(pos);
        }
        else
        {
            strFileName1 = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoadTableAbstract(strFileName1))
        {
            m_strRealFileName = strFileName1;
            return true;
        }
        return false;
    }

    // 如果还没有调用RealLoad，那么就进行实际的数据加载
    /// <summary>
    /// RealLoad
    /// </summary>
    public bool RealLoad()
    {
        // 首先尝试加载原始的文件名称
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        // 兼容各种情况
        string strFileName1 = string.Empty;
        // Same fallback naming as _LoadTableAbstract. For example, with suffix S, "a.txt.bytes" is
        // tried next as "a_S.txt.bytes".
        int pos = m_strFileName.LastIndexOf('.');
        if (pos >= 0)
        {
            // 有可能.bytes是二进制文件的后缀
            if (m_strFileName.Substring(pos + 1) == "bytes")
            {
                // 那么要再往前找一个'.'
                int pos2 = m_strFileName.Substring(0, pos).LastIndexOf('.');
                if (pos2 >= 0)
                {
                    pos = pos2;
                }
            }
            strFileName1 = m_strFileName.Substring(0, pos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(pos);
        }
        else
        {
            strFileName1 = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoad(strFileName1))
        {
            m_strRealFileName = strFileName1;
            return true;
        }
        return false;
    }

    /// <summary>
    /// _RealLoad
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        // Once a load has succeeded, later calls return true with any file name, so the table is
        // never read twice.
        if (m_bRealLoad)
        {
            return true;
        }

        if (strFileName == string.Empty)
        {
            return false;
        }

        // Only the config map and the part loaded flags are cleared; the key and line maps keep
        // any entries written before, for example by the abstract in split mode.
        m_oMapCfg.Clear();
        if (m_oTableAbstract != null)
        {
            // Clearing the loaded flags makes every part file be read again into the emptied
            // config map. Without this, parts marked as loaded would be skipped and their records
            // would be missing.
            m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();
        }
        OBBENOR.CLogProcessor.Instance().LOG_INF("YaBiaoFightingTable::Load, Begin Load file '{0}'", strFileName);

        if (!m_bIsTabFile)
        {
            // The three maps are read in the same order that CreateOctetsFile writes them: key to
            // line, line to key, then config. Any change to one side must be made on the other.
            if (FileCount == 1)
            {
                // 如果是二进制文件，那么就读入对象并进行解析
                COctetsStream oOctets = new COctetsStream();
                if (!m_pFileReader.ReadOctetsFile(strFileName, oOctets))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_INF("YaBiaoFightingTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }
                // A malformed or short stream makes UnMarshal throw. The error is logged and the
                // load fails, leaving m_bRealLoad false so that a later call tries again.
                try
                {
                    // 解析
                    oOctets.UnMarshal(m_oMapKey2Line);
                    oOctets.UnMarshal(m_oMapLine2Key);
                    oOctets.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("YaBiaoFightingTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return  false;
                }
            }
            else
            {
                // 加载Abstract文件
                if (!_RealLoadTableAbstract(strFileName))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }

                // Reads every part listed in the abstract. Any failure aborts the whole load, even
                // if earlier parts were already added to the config map.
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

        // 读入文件内容(采用IFileReader可以使得文件的来源比较灵活，比如有可能不是简单的文件，也有可能是压缩文件或者网络文件等)
        string strFileContent = m_pFileReader.ReadFile(strFileName);
        if ((strFileContent == null) || (strFileContent.Equals(string.Empty)))
        {
            OBBENOR.CLogProcessor.Instance().LOG_INF("YaBiaoFightingTable::Load, Load file '{0}' fail", strFileName);
            return false;
        }
        OBBENOR.TxtTabFile oTxtTabFile = new OBBENOR.TxtTabFile(false);
        if (!oTxtTabFile.LoadContent(strFileContent))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        uint uiLastID = 0;
        for (int i = 0; i < oTxtTabFile.GetRowCount(); i++)
        {
            // 读数据
            // 空行判断模式
            string strKeyFlag;
            // strKeyFlag shows whether the ID cell is blank, which the numeric read cannot show
            // because a blank cell gives the default 0.
            oTxtTabFile.GetUtf16StringWithoutEmpty(i, "ID", string.Empty, out strKeyFlag);

            // 主键
            uint key;
            oTxtTabFile.GetUInt32(i, "ID", 0, out key);

            // A blank ID in the first data row is taken as an empty table. The load counts as a
            // success and leaves no records.
            if ((strKeyFlag == string.Empty) && (i == 0))
            {
                OBBENOR.CLogProcessor.Instance().LOG_INF("YaBiaoFightingTable::Load, Column name 'ID' is empty in Row {0}!", i + 3);
                m_bRealLoad = true;
                return true;
            }

            YaBiaoFightingConf pRecord = null;
            // A new record starts on the first row or on a non-blank ID that differs from the
            // previous one. A blank ID or a repeat of the adjacent ID continues the last record.
            // For example, IDs 5, 5, 7, blank create records 5 and 7 only, while 5, 7, 5 fails as
            // a duplicate.
            if (((strKeyFlag != string.Empty) && (uiLastID != key)) || (i == 0))
            {
                // add new one
                if (_GetYaBiaoFightingConf(key) != null)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("YaBiaoFightingTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, key);
                    return false;
                }

                pRecord = new YaBiaoFightingConf();
                pRecord.m_dwID = key;
                oTxtTabFile.GetUInt32(i, "MinFightingGrade", 0, out pRecord.m_dwMinFightingGrade);
                oTxtTabFile.GetUInt32(i, "MaxFightingGrade", 0, out pRecord.m_dwMaxFightingGrade);
                oTxtTabFile.GetUInt32(i, "Difference", 0, out pRecord.m_dwDifference);
                oTxtTabFile.GetUInt32(i, "Difference2", 0, out pRecord.m_dwDifference2);
                m_oMapCfg[pRecord.m_dwID] = pRecord;
                // The key and its row line go into both maps, so GetLineByKey and GetKeyByLine
                // stay inverse.
                m_oMapKey2Line[pRecord.m_dwID] = (uint)(i + 3);
                m_oMapLine2Key[(uint)(i + 3)] = pRecord.m_dwID;
            }
            else
            {
                // continue the last one
                key = uiLastID;
            }
            // The record exists at this point: either it was just added, or uiLastID names one
            // added on an earlier row, so m_dwID can be read.
            pRecord = _GetYaBiaoFightingConf(key);
            uiLastID = pRecord.m_dwID;
        }

        // 标记为真正加载
        m_bRealLoad = true;

        return true;
    }

    /// <summary>
    /// Load
    /// </summary>
    public bool Load(CTableMgr oTableMgr, OBBENOR.IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        // Only stores settings. When bRealLoad is false nothing is read yet, and the first getter
        // that needs data loads it.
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

    public bool CreateOctetsFile()
    {
        // Binary output can only be built from a text table, so calling this on a table loaded
        // from binary returns false.
        if (!m_bIsTabFile)
        {
            return false;
        }

        if (!m_bRealLoad && !RealLoad())
        {
            return false;
        }

        // Single-file layout: one file named after the loaded text file plus ".bytes", holding the
        // three maps in the order _RealLoad reads them.
        if (FileCount == 1)
        {
            COctetsStream oOctets = new COctetsStream();

            // 序列化内容
            oOctets.Marshal(m_oMapKey2Line);
            oOctets.Marshal(m_oMapLine2Key);
            oOctets.Marshal(m_oMapCfg);

            // 写入
            System.IO.FileStream fsCompactFile = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            fsCompactFile.Write(oOctets.Data(), 0, (int)oOctets.Size());
            fsCompactFile.Flush();
            fsCompactFile.Close();
        }
        else
        {
            // 创建Abstract对象
            YaBiaoFightingTableAbstract oTableAbstract = new YaBiaoFightingTableAbstract();

            // 计算每个文件的行数
            uint uiMaxLine = 0;
            // Records per part is the ceiling of count / FileCount. For example, 10 records with
            // FileCount 3 gives 4 per part, so parts 1 and 2 hold 4 each and part 3 holds the last
            // 2.
            if (m_oMapCfg.Count % FileCount == 0)
            {
                uiMaxLine = (uint)m_oMapCfg.Count / FileCount;
            }
            else
            {
                uiMaxLine = (uint)m_oMapCfg.Count / FileCount + 1;
            }

            // 分文件保存
            COctetsStream oOctets = new COctetsStream();
            // Part indices start at 1, because _ReadLoadByFileIndex rejects index 0.
            ushort wFileIndex = 1;
            uint uiCurFileLine = 0;
            foreach (var pair in m_oMapCfg)
            {
                // 真实的数据结构
                TableAbstractData pTableAbstractData = new TableAbstractData();
                // Each key keeps the text line stored at load time and the part index, so that
                // after loading only the abstract, line lookups and the choice of part still work.
                pTableAbstractData.m_dwLine = m_oMapKey2Line[pair.Key];
                pTableAbstractData.m_dwIndex = wFileIndex;

                // 序列化
                oOctets.Marshal(pair.Key);
                oOctets.Marshal(pair.Value);

                // 添加到Abstract对象
                oTableAbstract.m_oMapKey2TableAbstractData[pair.Key] = pTableAbstractData;
                uiCurFileLine++;
                // Rewritten on each record, so it ends as the number of records in this part,
                // which _ReadLoadByFileIndex uses as its read count.
                oTableAbstract.m_oMapFileIndex2Count[wFileIndex] = uiCurFileLine;

                // 判断是否需要分文件
                if (uiCurFileLine == uiMaxLine)
                {
                    // The part name is the real file name plus index plus ".bytes", for example
                    // "a.txt2.bytes". _ReadLoadByFileIndex derives the same name from
                    // "a.txt.bytes" by replacing ".txt." with ".txt2.".
                    System.IO.FileStream fsCompactFile = new System.IO.FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                    fsCompactFile.Write(oOctets.Data(), 0, (int)oOctets.Size());
                    fsCompactFile.Flush();
                    fsCompactFile.Close();
                    // 清空
                    oOctets.Clear();
                    uiCurFileLine = 0;
                    wFileIndex++;
                }
            }

            // 是否有遗存内容
            if (oOctets.Size() > 0)
            {
                System.IO.FileStream fsCompactFile = new System.IO.FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                fsCompactFile.Write(oOctets.Data(), 0, (int)oOctets.Size());
                fsCompactFile.Flush();
                fsCompactFile.Close();
                // 清空
                oOctets.Clear();
            }

            // 写Abstract文件
            oOctets.PushBackCompactUint32((uint)oTableAbstract.m_oMapKey2TableAbstractData.Count);
            foreach(var pair in oTableAbstract.m_oMapKey2TableAbstractData)
            {
                oOctets.Marshal(pair.Key);
                oOctets.Marshal(pair.Value);
            }
            oOctets.PushBackCompactUint32((uint)oTableAbstract.m_oMapFileIndex2Count.Count);
            foreach (var pair in oTableAbstract.m_oMapFileIndex2Count)
            {
                oOctets.Marshal(pair.Key);
                oOctets.Marshal(pair.Value);
            }

            // 写入
            System.IO.FileStream fsCompactFile1 = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            fsCompactFile1.Write(oOctets.Data(), 0, (int)oOctets.Size());
            fsCompactFile1.Flush();
            fsCompactFile1.Close();
        }

        return true;
    }

    // 取出记录
    /// <summary>
    /// GetYaBiaoFightingConf
    /// </summary>
    public YaBiaoFightingConf GetYaBiaoFightingConf(uint key)
    {
        YaBiaoFightingConf pYaBiaoFightingConf = null;
        // A cached record is returned without any loading. Otherwise the code loads the data and
        // tries the lookup again.
        if (m_oMapCfg.TryGetValue(key, out pYaBiaoFightingConf) && (pYaBiaoFightingConf != null))
        {
            return pYaBiaoFightingConf;
        }

        // 没有找到
        if ((FileCount == 1) || m_bIsTabFile)
        {
            // 未真正加载(而且不是Combine的子表)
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

            // The result is ignored. If the part fails to load, the second lookup below finds
            // nothing and returns null.
            _ReadLoadByFileIndex(m_strRealFileName, (ushort)pTableAbstractData.m_dwIndex);

        }
        pYaBiaoFightingConf = null;
        // Returns null for a key that is still absent after loading.
        m_oMapCfg.TryGetValue(key, out pYaBiaoFightingConf);
        return pYaBiaoFightingConf;
    }

    private YaBiaoFightingConf _GetYaBiaoFightingConf(uint key)
    {
         YaBiaoFightingConf pYaBiaoFightingConf = null;
         if (!m_oMapCfg.TryGetValue(key, out pYaBiaoFightingConf))
         {
             return null;
         }
         return pYaBiaoFightingConf;
    }

    // 取出所有记录
    /// <summary>
    /// GetAllYaBiaoFightingConf
    /// </summary>
    public SortedDictionary<uint, YaBiaoFightingConf> GetAllYaBiaoFightingConf()
    {
        // 未真正加载(而且不是Combine的子表)
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }
        else
        {
            return m_oMapCfg;
        }
    }

    // 根据主键获取表中的行项目
    public uint GetLineByKey(uint key)
    {
        // In split binary mode the abstract alone fills the key and line maps, so no part file is
        // read for this lookup.
        if ((FileCount == 1) || m_bIsTabFile)
        {
            // 未真正加载(而且不是Combine的子表)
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

        uint line = 0;
        // 0 means the key is unknown or the load failed, since stored lines start at 3.
        if (!m_oMapKey2Line.TryGetValue(key, out line))
        {
            return 0;
        }
        return line;
    }

    // 获取所有行的个数
    public uint GetCount()
    {
        if ((FileCount == 1) || m_bIsTabFile)
        {
            // 未真正加载(而且不是Combine的子表)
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

        // Counts entries in the key to line map rather than the config map. In split mode this
        // counts all keys in the abstract, even when few parts are loaded.
        return (uint)m_oMapKey2Line.Count;
    }

    // 根据行获取主键
    public bool GetKeyByLine(uint dwLine, out uint key)
    {
        key = 0;

        if ((FileCount == 1) || m_bIsTabFile)
        {
            // 未真正加载(而且不是Combine的子表)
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

        // On a miss, TryGetValue sets key to 0, matching the value set before the early returns.
        if (!m_oMapLine2Key.TryGetValue(dwLine, out key))
        {
            return false;
        }
        return true;
    }

    // 获取按行排序的所有表格数据
    public SortedDictionary<uint, YaBiaoFightingConf> GetAllTableCfgSortByLine()
    {
        // 未真正加载(而且不是Combine的子表)
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }
        else
        {
            SortedDictionary<uint, YaBiaoFightingConf> oAllRecord = new SortedDictionary<uint, YaBiaoFightingConf>();
            // The result is keyed by line, so it iterates in file row order. Each record comes
            // through the public getter, which may load a part file. Lines whose record cannot be
            // found are left out.
            foreach (var pair in m_oMapLine2Key)
            {
                YaBiaoFightingConf pRecord = GetYaBiaoFightingConf(pair.Value);
                if (pRecord != null)
                {
                    oAllRecord.Add(pair.Key, pRecord);
                }
            }
            return oAllRecord;
        }
    }

    #region 属性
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
    #endregion

    #region 分文件协议处理
    private bool _ReadLoadByFileIndex(string strFilePath, ushort wFileIndex)
    {
        // Index 0 is never written by CreateOctetsFile, so it is treated as invalid.
        if (wFileIndex == 0)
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
            // 已经读取过了
            return true;
        }

        // 没有数据可读？
        uint uiCount = 0;
        // A part missing from the count map reads as 0 and is marked loaded with no read.
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out uiCount);
        if (uiCount == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }

        OBBENOR.CLogProcessor.Instance().LOG_INF("YaBiaoFightingTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);

        COctetsStream oOctets = new COctetsStream();
        // Turns the abstract path into the part path by putting the index after ".txt". For
        // example, part 2 of "a.txt.bytes" is "a.txt2.bytes". A path without ".txt." is left
        // unchanged.
        string strRealFilePath = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        if (!m_pFileReader.ReadOctetsFile(strRealFilePath, oOctets))
        {
            OBBENOR.CLogProcessor.Instance().LOG_INF("YaBiaoFightingTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }
        try
        {
            // Reads exactly the record count stored in the abstract, one ID then one record each.
            for (uint i = 0; i < uiCount; i++)
            {
                // 先读取ID
                uint dwMainID = 0;
                YaBiaoFightingConf pRecord = new YaBiaoFightingConf();
                oOctets.UnMarshal(ref dwMainID);
                oOctets.UnMarshal(pRecord);
                // Add throws on a key already in the map. The catch below then turns that into a
                // failed load, and the part is not marked as loaded.
                m_oMapCfg.Add(dwMainID, pRecord);
            }
        }
        catch (System.Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("YaBiaoFightingTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }

        // 标记为已经读取
        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;

        return true;
    }

    private bool _RealLoadTableAbstract(string strFilePath)
    {
        // 如果已经解析过，那么就不需要再次解析
        if (m_oTableAbstract != null)
        {
            return true;
        }

        // Abstracts exist only for split binary tables, so in single-file or text mode this fails
        // without touching the file.
        if ((FileCount == 1))
        {
            return false;
        }

        if (m_bIsTabFile)
        {
            return false;
        }

        // 列表文件名称为空？
        if (strFilePath == string.Empty)
        {
            return false;
        }

        // Parsing into a local object means a failed or partial parse leaves m_oTableAbstract
        // null, and the abstract can be loaded again later.
        YaBiaoFightingTableAbstract pTableAbstract = new YaBiaoFightingTableAbstract();

        // 首先读取索引文件
        OBBENOR.CLogProcessor.Instance().LOG_INF("YaBiaoFightingTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);

        COctetsStream oOctets = new COctetsStream();

        if (!m_pFileReader.ReadOctetsFile(strFilePath, oOctets))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("YaBiaoFightingTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }
        try
        {
            // 解析
            uint count = 0;
            oOctets.PopFrontCompactUint32(ref count);
            for (uint i = 0; i < count; i++)
            {
                // 先读取ID
                uint dwID = 0;
                TableAbstractData pData = new TableAbstractData();
                oOctets.UnMarshal(ref dwID);
                oOctets.UnMarshal(pData);
                pTableAbstract.m_oMapKey2TableAbstractData.Add(dwID, pData);
            }
            oOctets.PopFrontCompactUint32(ref count);
            for (uint i = 0; i < count; i++)
            {
                ushort wFileIndex = 0;
                uint dwLineCount = 0;
                oOctets.UnMarshal(ref wFileIndex);
                oOctets.UnMarshal(ref dwLineCount);
                pTableAbstract.m_oMapFileIndex2Count.Add(wFileIndex, dwLineCount);
                // Every listed part starts as not loaded, and _ReadLoadByFileIndex sets its flag
                // to true after reading it.
                pTableAbstract.m_oMapFileIndex2Loaded.Add(wFileIndex, false);
            }
        }
        catch (System.Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("YaBiaoFightingTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        m_oTableAbstract = pTableAbstract;

        // 把keys和lines信息取出来
        foreach (var pair in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            // Fills the key and line maps from the abstract. _RealLoad does not clear these maps,
            // so they stay valid while parts are reloaded.
            m_oMapKey2Line[pair.Key] = pair.Value.m_dwLine;
            m_oMapLine2Key[pair.Value.m_dwLine] = pair.Key;
        }

        return true;
    }

    /// <summary>
    /// Null until an abstract has been loaded in split binary mode.
    /// </summary>
    public YaBiaoFightingTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }

    #endregion

    #region 数据检查
    /// <summary>
    /// Performs no validation and always reports success.
    /// </summary>
    public bool Check()
    {
        // 数据较验通过
        return true;
    }

    // 初始化表格中包含的用户数据部分
    public void InitUserData()
    {
    }
    #endregion


    #region 内部类
    /// <summary>
    /// Index data for the split binary layout: a loaded flag and a record count for each part, and
    /// a line and part index for each key.
    /// </summary>
    public class YaBiaoFightingTableAbstract
    {
        public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();
        public SortedDictionary<ushort, uint> m_oMapFileIndex2Count =new SortedDictionary<ushort, uint>();
        public SortedDictionary<uint, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<uint, TableAbstractData>();
    }
    #endregion
}
