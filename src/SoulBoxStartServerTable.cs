/*
 * Reads a configuration table keyed by a UInt16 "DayOfServer" value, either by parsing a
 * tab-separated text file or by unmarshalling binary files, and can write those binary files from
 * a parsed text table. Load only stores the manager, reader and file name; RealLoad does the
 * parsing, and most query methods call it on first use. In binary mode with FileCount above 1, a
 * summary file maps each key to its line and sub-file index, and each sub-file is read only when
 * one of its keys is requested. File names are tried as given first, then with the manager's
 * suffix inserted. The config map, the key/line maps, m_bRealLoad and the summary object are
 * shared state across all of these paths.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

// **************************************************
// DO NOT modify manually, check Excel2Code tool!!!
// **************************************************

//
//ServerLight转盘运营（开服）表
//
public class SoulBoxStartServerTable
{
    /// <summary>
    /// Summary of the split binary layout: for each sub-file index, whether it has been read and
    /// how many entries it holds; for each key, its line and sub-file index.
    /// </summary>
    public class SoulBoxStartServerTableAbstract
    {
        /// <summary>
        /// Indexes start at 1, as CreateOctetsFile assigns them; _RealLoad resets every flag to
        /// false so sub-files are read again after the config map is cleared.
        /// </summary>
        public SortedDictionary<UInt16, bool> m_oMapFileIndex2Loaded = new SortedDictionary<UInt16, bool>();
        /// <summary>
        /// _ReadLoadByFileIndex reads exactly this many key/config pairs from the sub-file; a count
        /// of zero marks it loaded without opening it.
        /// </summary>
        public SortedDictionary<UInt16, UInt32> m_oMapFileIndex2Count = new SortedDictionary<UInt16, UInt32>();
        public SortedDictionary<UInt16, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<UInt16, TableAbstractData>();
    }

    //当前所属管理器
    private CTableMgr m_oTableMgr;

    //表文件名
    private String m_strFileName;
    //真正表文件名
    private String m_strRealFileName;

    //是否已经真正读取配置
    private bool m_bRealLoad;
    //是否为表格文件，否则为二进制序列化文件
    private bool m_bIsTabFile;
    //文件读取器
    private IFileReader m_pFileReader;

    //表缩略信息（若非空则表示配置是分文件的）
    private SoulBoxStartServerTableAbstract m_oTableAbstract = null;

    //key->Line
    private SortedDictionary<UInt16, UInt32> m_oMapKey2Line = new SortedDictionary<UInt16, UInt32>();
    //Line->key
    private SortedDictionary<UInt32, UInt16> m_oMapLine2Key = new SortedDictionary<UInt32, UInt16>();

    //配置列表
    private SortedDictionary<UInt16, SoulBoxStartServerConf> m_oMapCfg = new SortedDictionary<UInt16, SoulBoxStartServerConf>();


    //默认只有一个文件
    public static UInt32 FileCount = 1;

    /// <summary>
    /// Ensures the split summary is present, resolving the name the same way RealLoad does; it
    /// returns at once when the summary and the resolved name are both already set.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (m_oTableAbstract != null && m_strRealFileName != null)
            return true;
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        String strFindName = String.Empty;
        int nDotPos = m_strFileName.LastIndexOf('.');
        if (nDotPos >= 0)
        {
            // For a name such as "a.txt.bytes" the insertion point moves back to the dot before
            // "txt", so with suffix "s" the result is "a_s.txt.bytes", not "a.txt_s.bytes".
            if (m_strFileName.Substring(nDotPos + 1) == "bytes")
            {
                int nDotPos2 = m_strFileName.Substring(0, nDotPos).LastIndexOf('.');
                if (nDotPos2 >= 0)
                {
                    nDotPos = nDotPos2;
                }
            }

            strFindName = m_strFileName.Substring(0, nDotPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nDotPos);
        }
        else
        {
            // Without any dot the suffix is simply appended, e.g. "a" becomes "a_s".
            strFindName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoadTableAbstract(strFindName))
        {
            m_strRealFileName = strFindName;
            return true;
        }

        return false;
    }

    //////////////////////////////////////////////////////////////////////////
    //
    //	公有方法
    //
    //////////////////////////////////////////////////////////////////////////

    //load csv file	(没有后缀名时) : 先尝试 FieName,不行再试FileName_Suffix
    public SoulBoxStartServerTable()
{}

    /// <summary>
    /// Tries the configured name, then the suffixed variant, and records the name that succeeded in
    /// m_strRealFileName; CreateOctetsFile and split lookups build their paths from it. If the
    /// table is already loaded, the first attempt succeeds and the configured name is recorded.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        String strFindName = String.Empty;
        int nDotPos = m_strFileName.LastIndexOf('.');
        if (nDotPos >= 0)
        {
            if (m_strFileName.Substring(nDotPos + 1) == "bytes")
            {
                int nDotPos2 = m_strFileName.Substring(0, nDotPos).LastIndexOf('.');
                if (nDotPos2 >= 0)
                {
                    nDotPos = nDotPos2;
                }
            }

            strFindName = m_strFileName.Substring(0, nDotPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nDotPos);
        }
        else
        {
            strFindName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoad(strFindName))
        {
            m_strRealFileName = strFindName;
            return true;
        }

        return false;
    }



    /// <summary>
    /// Once a load has succeeded, later calls return true with no work, even when given a different
    /// name.
    /// </summary>
    public bool _RealLoad(String strFileName)
    {
        if (m_bRealLoad)
            return true;

        //只后缀带有"."或者为空串时表格插件才生成是合法的.不用处理"_service"后缀名
        if (strFileName == String.Empty)
            return false;

        // The map is emptied before any reading, so a failed load leaves it empty or partly filled
        // while m_bRealLoad stays false.
        m_oMapCfg.Clear();
        if (m_oTableAbstract != null)
        {
            foreach (var wIndex in new List<UInt16>(m_oTableAbstract.m_oMapFileIndex2Loaded.Keys))
                m_oTableAbstract.m_oMapFileIndex2Loaded[wIndex] = false;
        }

        CLogProcessor.Instance().LOG_INF("SoulBoxStartServerTable::Load, Begin Load file '{0}'", strFileName);


        if (!m_bIsTabFile)
        {
            // A single binary file holds three maps in a fixed order: key to line, line to key,
            // then configs. This is the order CreateOctetsFile marshals them in.
            if (FileCount == 1)//单文件读取
            {
                COctetsStream data = new COctetsStream();
                if (!m_pFileReader.ReadOctetsFile(strFileName, data))
                {
                    CLogProcessor.Instance().LOG_INF("SoulBoxStartServerTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }

                try
                {
                    data.UnMarshal(m_oMapKey2Line);
                    data.UnMarshal(m_oMapLine2Key);
                    data.UnMarshal(m_oMapCfg);
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("SoulBoxStartServerTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else//多文件读取
            {
                // Split binary: the summary is read first, then every sub-file it lists; any
                // unreadable sub-file or duplicate key fails the whole load.
                if (!_RealLoadTableAbstract(strFileName))
                {
                    CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }

                foreach (var kvp in m_oTableAbstract.m_oMapFileIndex2Count)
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

        // Text path; an empty or missing file counts as a failure rather than an empty table.
        String strContent = m_pFileReader.ReadFile(strFileName);
        if (strContent == null || strContent.Equals(String.Empty))
        {
            CLogProcessor.Instance().LOG_INF("SoulBoxStartServerTable::Load, Load file '{0}' fail", strFileName);
            return false;
        }
        TxtTabFile txtFile = new TxtTabFile(false);//单进程可以使用false
        if (!txtFile.LoadContent(strContent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // Holds the key of the last entry created. A row whose key cell is blank (merged cells) or
        // repeats that key is folded into that entry instead of creating a new one.
        UInt16 nPreRowKey = 0;//check if the key cell splitted by mergecells
        for (int row = 0; row < txtFile.GetRowCount(); row++)
        {
            String strTempKey;
            txtFile.GetUtf16StringWithoutEmpty(row, "DayOfServer", String.Empty, out strTempKey); // dmd支持泛型方法
            UInt16 key = 0;
            txtFile.GetUInt16(row, "DayOfServer", 0, out key); // dmd支持泛型方法
            // If the first data row has no key, the table is treated as empty and still marked as
            // loaded successfully.
            if ((strTempKey == String.Empty) && (row == 0))
            {
                CLogProcessor.Instance().LOG_INF("SoulBoxStartServerTable::Load, Column name 'DayOfServer' is empty in Row {0}!", row + 3);
                m_bRealLoad = true;
                return true;
            }

            SoulBoxStartServerConf cfg = null;

            // Example with keys 1, blank, 1, 2: row 0 creates 1, rows 1 and 2 fold into 1, and row
            // 3 creates 2. The "row == 0" case lets a first key of 0 create an entry even though
            // nPreRowKey starts at 0. A non-adjacent repeat such as 1, 2, 1 fails at the duplicate
            // check below.
            if ((strTempKey != String.Empty && nPreRowKey != key) || row == 0)
            {
                if (_GetSoulBoxStartServerConf(key) != null)
                {
                    CLogProcessor.Instance().LOG_CRI("SoulBoxStartServerTable::Load, Error in line {0}, Key '{1}' already exists!", row + 3, key);
                    return false;
                }


                cfg = new SoulBoxStartServerConf();

                cfg.m_wDayOfServer = key;
                txtFile.GetUInt32(row, "WeekDropID", 0, out cfg.m_dwWeekDropID); // dmd支持泛型方法
                txtFile.GetUInt16(row, "WeekProb", 0, out cfg.m_wWeekProb); // dmd支持泛型方法
                String strTempWeekHot;
                txtFile.GetUtf16StringWithoutEmpty(row, "WeekHot", String.Empty, out strTempWeekHot); // dmd支持泛型方法
                // The cell is split on '|' into the entry's list; a parse failure aborts the whole
                // load with m_bRealLoad left false.
                if (!StringUtility.ToArray(strTempWeekHot, '|', cfg.m_oWeekHot))
                {
                    CLogProcessor.Instance().LOG_CRI("SoulBoxStartServerTable::Load, Column name 'WeekHot' is error in Row {0}!", row + 3);
                    return false;
                }
                String strTempNextWeekHot;
                txtFile.GetUtf16StringWithoutEmpty(row, "NextWeekHot", String.Empty, out strTempNextWeekHot); // dmd支持泛型方法
                if (!StringUtility.ToArray(strTempNextWeekHot, '|', cfg.m_oNextWeekHot))
                {
                    CLogProcessor.Instance().LOG_CRI("SoulBoxStartServerTable::Load, Column name 'NextWeekHot' is error in Row {0}!", row + 3);
                    return false;
                }
                txtFile.GetUInt32(row, "DayDropID", 0, out cfg.m_dwDayDropID); // dmd支持泛型方法
                String strTempDayHot;
                txtFile.GetUtf16StringWithoutEmpty(row, "DayHot", String.Empty, out strTempDayHot); // dmd支持泛型方法
                if (!StringUtility.ToArray(strTempDayHot, '|', cfg.m_oDayHot))
                {
                    CLogProcessor.Instance().LOG_CRI("SoulBoxStartServerTable::Load, Column name 'DayHot' is error in Row {0}!", row + 3);
                    return false;
                }
                txtFile.GetUInt16(row, "VipLevel", 0, out cfg.m_wVipLevel); // dmd支持泛型方法
                txtFile.GetUInt32(row, "OnceCost", 0, out cfg.m_dwOnceCost); // dmd支持泛型方法
                txtFile.GetUInt32(row, "TenCost", 0, out cfg.m_dwTenCost); // dmd支持泛型方法
                txtFile.GetUInt16(row, "CycleCount", 0, out cfg.m_wCycleCount); // dmd支持泛型方法
                txtFile.GetUInt32(row, "CycleLibID", 0, out cfg.m_dwCycleLibID); // dmd支持泛型方法
                txtFile.GetUInt32(row, "CycleLibID2", 0, out cfg.m_dwCycleLibID2); // dmd支持泛型方法
                txtFile.GetUInt32(row, "DropItemID", 0, out cfg.m_dwDropItemID); // dmd支持泛型方法
                txtFile.GetUInt16(row, "DropItemCount", 0, out cfg.m_wDropItemCount); // dmd支持泛型方法

                m_oMapCfg[cfg.m_wDayOfServer] = cfg;

                m_oMapKey2Line[cfg.m_wDayOfServer] = (UInt32)(row + 3);
                m_oMapLine2Key[(UInt32)(row + 3)] = cfg.m_wDayOfServer;
            }
            else
            {
                key = nPreRowKey;
            }
            // Folded rows reach here with the previous key; their other columns are never read.
            cfg = _GetSoulBoxStartServerConf(key);
            nPreRowKey = cfg.m_wDayOfServer;
        }

        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// With bRealLoad false, nothing is read until a query triggers RealLoad.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, String strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;

        if (bRealLoad)
            return RealLoad();
        else
            return true;
    }

    //LocalServer  only,不一定能在mono下使用
    public bool CreateOctetsFile()
    {
        // Binary files are produced only from a text source, loading it first if needed.
        if (!m_bIsTabFile)
            return false;

        if (!m_bRealLoad && !RealLoad())
            return false;

        // Writes the three maps in the order _RealLoad unmarshals them, to the resolved name plus
        // ".bytes".
        if (FileCount == 1)//单文件
        {
            COctetsStream write = new COctetsStream();

            write.Marshal(m_oMapKey2Line);
            write.Marshal(m_oMapLine2Key);
            write.Marshal(m_oMapCfg);

            System.IO.FileStream fs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            fs.Write(write.Data(), 0, (int)write.Size());
            fs.Flush();
            fs.Close();
        }
        else
        {
            SoulBoxStartServerTableAbstract tableAbstract = new SoulBoxStartServerTableAbstract();
            UInt32 MaxCount = 0;
            // MaxCount is the ceiling of entries divided by FileCount. For example, 10 entries
            // with FileCount 3 gives 4 per sub-file, so sub-files 1 and 2 hold 4 entries and
            // sub-file 3 holds 2.
            if (0 == (m_oMapCfg.Count % FileCount))
                MaxCount = (UInt32)m_oMapCfg.Count / FileCount;
            else
                MaxCount = (UInt32)m_oMapCfg.Count / FileCount + 1;

            COctetsStream writeDetail = new COctetsStream();

            UInt16 index = 1;
            UInt32 dwCurCount = 0;
            System.IO.FileStream fs = null;
            foreach (var kvp in m_oMapCfg)
            {
                TableAbstractData tableAbstractData = new TableAbstractData();
                tableAbstractData.m_dwLine = m_oMapKey2Line[kvp.Key];
                tableAbstractData.m_dwIndex = index;

                writeDetail.Marshal(kvp.Key);
                writeDetail.Marshal(kvp.Value);

                tableAbstract.m_oMapKey2TableAbstractData[kvp.Key] = tableAbstractData;

                dwCurCount++;
                // The count is updated after every entry, so the last, partly filled sub-file also
                // gets its count recorded.
                tableAbstract.m_oMapFileIndex2Count[index] = dwCurCount;
                if (dwCurCount == MaxCount)
                {
                    // A resolved name "a.txt" gives "a.txt1.bytes". _ReadLoadByFileIndex turns the
                    // summary path "a.txt.bytes" into the same name by replacing ".txt." with
                    // ".txt1.".
                    fs = new System.IO.FileStream(m_strRealFileName + index.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);

                    fs.Write(writeDetail.Data(), 0, (int)writeDetail.Size());
                    fs.Flush();
                    fs.Close();

                    writeDetail.Clear();
                    dwCurCount = 0;
                    index++;
                }

            }
            // Flushes the remainder when the entry count is not a multiple of MaxCount. The stream
            // is cleared afterwards either way, so only the summary follows.
            if (writeDetail.Size() > 0)
            {
                fs = new System.IO.FileStream(m_strRealFileName + index.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);

                fs.Write(writeDetail.Data(), 0, (int)writeDetail.Size());
                fs.Flush();
                fs.Close();

                writeDetail.Clear();
            }
            //写入pushback头信息
            writeDetail.PushBackCompactUint32((UInt32)tableAbstract.m_oMapKey2TableAbstractData.Count);
            foreach (var kvp in tableAbstract.m_oMapKey2TableAbstractData)
            {
                writeDetail.Marshal(kvp.Key);
                writeDetail.Marshal(kvp.Value);
            }

            // Summary layout: a compact count with key/summary pairs, then a compact count with
            // index/count pairs, as _RealLoadTableAbstract reads them.
            writeDetail.PushBackCompactUint32((UInt32)tableAbstract.m_oMapFileIndex2Count.Count);
            foreach (var kvp in tableAbstract.m_oMapFileIndex2Count)
            {
                writeDetail.Marshal(kvp.Key);
                writeDetail.Marshal(kvp.Value);
            }

            // The summary takes the same path as the single-file output, resolved name plus
            // ".bytes".
            fs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            fs.Write(writeDetail.Data(), 0, (int)writeDetail.Size());
            fs.Flush();
            fs.Close();
        }

        return true;
    }

    //查询特定配置
    public SoulBoxStartServerConf GetSoulBoxStartServerConf(UInt16 key)
    {
        // Returns a cached entry first. Otherwise text or single-file mode loads the whole table,
        // while split binary mode loads the summary and then only the sub-file holding the key.
        SoulBoxStartServerConf cfg = null;
        if (m_oMapCfg.TryGetValue(key, out cfg) && cfg != null)
            return cfg;
        if (FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
                return null;
        }
        else
        {
            if (!_LoadTableAbstract())
                return null;

            TableAbstractData tableAbstractData = null;
            // A key absent from the summary returns null without reading any sub-file.
            if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out tableAbstractData))
                return null;

            // The read result is ignored; the lookup below decides whether the key was found.
            _ReadLoadByFileIndex(m_strRealFileName, (UInt16)tableAbstractData.m_dwIndex);
        }

        cfg = null;
        m_oMapCfg.TryGetValue(key, out cfg);
        return cfg;
    }

    private SoulBoxStartServerConf _GetSoulBoxStartServerConf(UInt16 key)
    {
        // Looks up the key without triggering any load; used while parsing to detect duplicate
        // keys.
        SoulBoxStartServerConf cfg = null;
        if (!m_oMapCfg.TryGetValue(key, out cfg))
            return null;
        return cfg;
    }

    //获取所有配置
    public SortedDictionary<UInt16, SoulBoxStartServerConf> GetAllSoulBoxStartServerConf()
    {
        // Returns the live internal map, so changes made by callers change the table itself.
        if (!m_bRealLoad && !RealLoad())
            return null;
        return m_oMapCfg;
    }

    //获取特定的配置文件行数
    public UInt32 GetLineByKey(UInt16 key)
    {
        // In split binary mode the line maps come from the summary, so no sub-file is read.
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

        // 0 means the key is absent; text-mode lines start at 3, so 0 is never a real line there.
        UInt32 dwLine = 0;
        if (!m_oMapKey2Line.TryGetValue(key, out dwLine))
            return 0;
        return dwLine;
    }

    //获取配置的条目数量
    public UInt32 GetCount()
    {
        // The count comes from the key-to-line map, which in split mode is filled from the summary
        // alone.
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
        return (UInt32)m_oMapKey2Line.Count;
    }

    //获取特定的配置文件行数
    public bool GetKeyByLine(UInt32 dwLine, out UInt16 key)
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

        // Key is reset to 0 on entry, so it is 0 on every false return except a failed map lookup,
        // where TryGetValue also leaves it at its default.
        if (!m_oMapLine2Key.TryGetValue(dwLine, out key))
            return false;
        return true;
    }

    //获取所有配置（排序）
    public SortedDictionary<UInt32, SoulBoxStartServerConf> GetAllTableCfgSortByLine()
    {
        // Walks the line-to-key map in ascending line order, giving configs in file order; keys
        // with no config are skipped.
        if (!m_bRealLoad && !RealLoad())
            return null;

        SortedDictionary<UInt32, SoulBoxStartServerConf> oRes = new SortedDictionary<UInt32, SoulBoxStartServerConf>();
        foreach (var kvp in m_oMapLine2Key)
        {
            SoulBoxStartServerConf cfg = GetSoulBoxStartServerConf(kvp.Value);
            if (cfg != null)
                oRes.Add(kvp.Key, cfg);
        }
        return oRes;
    }

    //是否已经加载了表格
    public bool HasRealLoad
    {
        // Becomes true only after a load succeeds, including a text table found to be empty.
        get { return m_bRealLoad; }
    }

    //获取表文件名
    public String GetFileName()
    {
        return m_strFileName;
    }

    //获取真正表文件名
    public String GetRealFileName()
    {
        return m_strRealFileName;
    }

    /// <summary>
    /// Reads one sub-file at most once; index 0 is rejected because indexes start at 1.
    /// </summary>
    private bool _ReadLoadByFileIndex(String strFilePath, UInt16 wFileIndex)
    {
        if (0 == wFileIndex)
            return false;

        if (m_oTableAbstract == null)
            return false;

        bool tempLoaded = false;
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out tempLoaded) && tempLoaded)
            return true;

        UInt32 dwCurCount = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCurCount);
        if (dwCurCount == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }

        CLogProcessor.Instance().LOG_INF("SoulBoxStartServerTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);
        COctetsStream dataDetail = new COctetsStream();
        // Only a path containing ".txt." gets the index inserted; any other path is used
        // unchanged.
        String FilePathEx = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        if (!m_pFileReader.ReadOctetsFile(FilePathEx, dataDetail))
        {
            CLogProcessor.Instance().LOG_INF("SoulBoxStartServerTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }
        try
        {
            for (UInt32 idx = 0; idx < dwCurCount; idx++)
            {
                UInt16 key = 0;
                SoulBoxStartServerConf cfg = new SoulBoxStartServerConf();
                dataDetail.UnMarshal(ref key);
                dataDetail.UnMarshal(cfg);

                // Add throws on a duplicate key. The catch below then returns false, keeping
                // entries already added from this file, and the loaded flag stays false.
                m_oMapCfg.Add(key, cfg);
            }
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("SoulBoxStartServerTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }

        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;

        return true;
    }

    /// <summary>
    /// Reads the summary once; it refuses single-file and text modes, which have no summary.
    /// </summary>
    private bool _RealLoadTableAbstract(String strFilePath)
    {
        if (m_oTableAbstract != null)
            return true;

        if (FileCount == 1)
            return false;

        if (m_bIsTabFile) // 不应该出现这种情况
            return false;

        if (strFilePath == String.Empty)
            return false;

        SoulBoxStartServerTableAbstract tableAbstract = new SoulBoxStartServerTableAbstract();

        CLogProcessor.Instance().LOG_INF("SoulBoxStartServerTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);

        COctetsStream data = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(strFilePath, data))
        {
            CLogProcessor.Instance().LOG_CRI("SoulBoxStartServerTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }

        try
        {
            UInt32 dwListCount = 0;
            // Each section begins with a compact entry count, followed by that many marshalled
            // pairs.
            data.PopFrontCompactUint32(ref dwListCount);
            for (UInt32 index = 0; index < dwListCount; index++)
            {
                UInt16 key = 0;
                TableAbstractData tableAbstractData = new TableAbstractData();
                data.UnMarshal(ref key);
                data.UnMarshal(tableAbstractData);

                tableAbstract.m_oMapKey2TableAbstractData.Add(key, tableAbstractData);
            }

            data.PopFrontCompactUint32(ref dwListCount);
            for (UInt32 index = 0; index < dwListCount; index++)
            {
                UInt16 key = 0;
                UInt32 count = 0;
                data.UnMarshal(ref key);
                data.UnMarshal(ref count);

                tableAbstract.m_oMapFileIndex2Count.Add(key, count);
                // Every listed sub-file starts out unread.
                tableAbstract.m_oMapFileIndex2Loaded.Add(key, false);
            }
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("SoulBoxStartServerTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        // The field is assigned only after a full parse, so a failed read leaves it null and a
        // later call tries again.
        m_oTableAbstract = tableAbstract;

        foreach (var kvp in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            // Filling both line maps from the summary lets line and count queries work before any
            // sub-file is read.
            m_oMapKey2Line[kvp.Key] = kvp.Value.m_dwLine;
            m_oMapLine2Key[kvp.Value.m_dwLine] = kvp.Key;
        }

        return true;
    }

    /// <summary>
    /// Null until a split summary has been read; text and single-file modes never set it.
    /// </summary>
    public SoulBoxStartServerTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }

    //Check Garbage Config Data
    public bool Check()
    {
        // Performs no validation; every call reports success.
        return true;
    }
}
