/*
 * Loads a configuration table keyed by its BeginTime string, either from a tab-separated text file
 * or from binary files written earlier by CreateOctetsFile. In text mode, or when the static
 * FileCount is 1, RealLoad reads every entry into m_oMapCfg plus two maps linking each key to its
 * row line and back. When FileCount is above 1 and binary files are used, an index file is read
 * first and the per-index data files are read only when a key in them is requested. Load must run
 * first to supply the manager, reader and file name. The lookup methods then trigger whichever
 * loading is needed.
 */
using System.Collections.Generic;
using System.IO;

public class SoulBoxTable
{
    /// <summary>
    /// Supplies m_strTableFileNameSuffix, which is used to build the fallback file name when the
    /// plain name fails to load.
    /// </summary>
    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    /// <summary>
    /// The name that actually loaded, either m_strFileName or its suffixed form. CreateOctetsFile
    /// builds its output names from it, and split-mode lookups pass it on to _ReadLoadByFileIndex.
    /// </summary>
    private string m_strRealFileName;
    /// <summary>
    /// Set once a full load succeeds; _RealLoad then returns at once, so later calls never reload.
    /// </summary>
    private bool m_bRealLoad;
    private bool m_bIsTabFile;
    private OBBENOR.IFileReader m_pFileReader;
    /// <summary>
    /// Built only in split binary mode by _RealLoadTableAbstract; it stays null in text mode and
    /// when FileCount is 1.
    /// </summary>
    private SoulBoxTableAbstract m_oTableAbstract;
    /// <summary>
    /// Row line per key; the text path stores data row i as line i+3, so 0 is never a stored line
    /// and the getters use 0 for not found.
    /// </summary>
    private SortedDictionary<string, uint> m_oMapKey2Line = new SortedDictionary<string, uint>();
    private SortedDictionary<uint, string> m_oMapLine2Key = new SortedDictionary<uint, string>();
    private SortedDictionary<string, SoulBoxConf> m_oMapCfg = new SortedDictionary<string, SoulBoxConf>();

    public SoulBoxTable()
    {
    }

    /// <summary>
    /// Shared by every instance. A value of 1 means one binary file holds all maps; a larger value
    /// means CreateOctetsFile splits entries across that many data files plus an index file.
    /// </summary>
    public static uint FileCount = 1;

    /// <summary>
    /// Loads the index file on demand, trying the plain name first and then the suffixed name, and
    /// records whichever one worked in m_strRealFileName. It returns at once when both the index
    /// and the real name are already set.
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
        string strNowFileName = string.Empty;
        int nPos = m_strFileName.LastIndexOf('.');
        if (nPos >= 0)
        {
            if (m_strFileName.Substring(nPos + 1) == "bytes")
            {
                int nPos2 = m_strFileName.Substring(0, nPos).LastIndexOf('.');
                if (nPos2 >= 0)
                {
                    nPos = nPos2;
                }
            }
            strNowFileName = m_strFileName.Substring(0, nPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPos);
        }
        else
        {
            strNowFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(strNowFileName))
        {
            m_strRealFileName = strNowFileName;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Tries the plain file name, then a name with "_" plus the manager suffix inserted before the
    /// extension. With suffix "tw", "soulbox.txt" becomes "soulbox_tw.txt", "soulbox" becomes
    /// "soulbox_tw", and for "soulbox.txt.bytes" the insertion moves back one dot to give
    /// "soulbox_tw.txt.bytes".
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strNowFileName = string.Empty;
        int nPos = m_strFileName.LastIndexOf('.');
        if (nPos >= 0)
        {
            if (m_strFileName.Substring(nPos + 1) == "bytes")
            {
                int nPos2 = m_strFileName.Substring(0, nPos).LastIndexOf('.');
                if (nPos2 >= 0)
                {
                    nPos = nPos2;
                }
            }
            strNowFileName = m_strFileName.Substring(0, nPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPos);
        }
        else
        {
            strNowFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(strNowFileName))
        {
            m_strRealFileName = strNowFileName;
            return true;
        }
        return false;
    }

    // 兼容文件名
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

        // Clearing the loaded flags makes _ReadLoadByFileIndex read every data file again rather
        // than trusting flags set by earlier lazy lookups.
        m_oMapCfg.Clear();
        if (m_oTableAbstract != null)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();
        }

        OBBENOR.CLogProcessor.Instance().LOG_INF("SoulBoxTable::Load, Begin Load file '{0}'", strFileName);

        if (!m_bIsTabFile)
        {
            // Single-file binary layout is three maps in a fixed order: key to line, line to key,
            // key to config. This must match the Marshal order in CreateOctetsFile.
            if (FileCount == 1)
            {
                COctetsStream oOcts = new COctetsStream();
                if (!m_pFileReader.ReadOctetsFile(strFileName, oOcts))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_INF("SoulBoxTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }
                try
                {
                    oOcts.UnMarshal<string, uint>(m_oMapKey2Line);
                    oOcts.UnMarshal<uint, string>(m_oMapLine2Key);
                    oOcts.UnMarshal<string, SoulBoxConf>(m_oMapCfg);
                }
                catch (System.Exception)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("SoulBoxTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // Split binary mode loads the index, which also fills both line maps, and then
                // reads each data file it lists. Any one failing file makes the whole load fail.
                if (!_RealLoadTableAbstract(strFileName))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }
                foreach(var c in m_oTableAbstract.m_oMapFileIndex2Count)
                {
                    if (!_ReadLoadByFileIndex(strFileName, c.Key))
                    {
                        OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, c.Key);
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
            OBBENOR.CLogProcessor.Instance().LOG_INF("SoulBoxTable::Load, Load file '{0}' fail", strFileName);
            return false;
        }
        OBBENOR.TxtTabFile pmTabFile = new OBBENOR.TxtTabFile(false);
        if (!pmTabFile.LoadContent(strContent))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // Tracks the BeginTime of the current entry. Rows whose BeginTime is empty, or equal to
        // that of the row just before, create no new entry and are skipped.
        string strOldBeginTime = string.Empty;
        SoulBoxConf cSoulBoxConf = null;

        for (int i = 0; i < pmTabFile.GetRowCount(); i++)
        {
            string strBeginTime = string.Empty;
            pmTabFile.GetUtf16String(i, "BeginTime", string.Empty, out strBeginTime);
            // An empty BeginTime in the first data row is treated as an empty table and counts as
            // a successful load.
            if (strBeginTime == string.Empty && i == 0)
            {
                OBBENOR.CLogProcessor.Instance().LOG_INF("SoulBoxTable::Load, Column name 'BeginTime' is empty in Row {0}!", i + 3);
                m_bRealLoad = true;
                return true;
            }

            if ((strBeginTime != string.Empty && strOldBeginTime != strBeginTime) || i == 0)
            {
                // A BeginTime that reappears after a different one in between is rejected as a
                // duplicate. Back-to-back repeats never reach this check because they take the
                // else branch.
                if (_GetSoulBoxConf(strBeginTime) != null)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("SoulBoxTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, strBeginTime);
                    return false;
                }

                cSoulBoxConf = new SoulBoxConf();
                cSoulBoxConf.m_strBeginTime = strBeginTime;      //开始时间

                pmTabFile.GetUInt32(i, "WeekDropID", 0, out cSoulBoxConf.m_dwWeekDropID);  //本周掉落ID
                pmTabFile.GetUInt16(i, "WeekProb", 0, out cSoulBoxConf.m_wWeekProb);      //本写死的概率

                string strCol = string.Empty;
                pmTabFile.GetUtf16StringWithoutEmpty(i, "WeekHot", string.Empty, out strCol); //改变概率的星期
                // WeekHot, NextWeekHot and DayHot are '|'-separated lists; if ToArray fails on any
                // of them, the load is aborted with that row's line in the log.
                bool bRet = OBBENOR.StringUtility.ToArray(strCol, '|', cSoulBoxConf.m_oWeekHot);
                if (!bRet)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("SoulBoxTable::Load, Column name 'WeekHot' is error in Row {0}!", i + 3);
                    return false;
                }
                pmTabFile.GetUtf16StringWithoutEmpty(i, "NextWeekHot", string.Empty, out strCol); //改变概率的星期
                bRet = OBBENOR.StringUtility.ToArray(strCol, '|', cSoulBoxConf.m_oNextWeekHot);
                if (!bRet)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("SoulBoxTable::Load, Column name 'NextWeekHot' is error in Row {0}!", i + 3);
                    return false;
                }
                pmTabFile.GetUInt32(i, "DayDropID", 0, out cSoulBoxConf.m_dwDayDropID);  //每日掉落ID

                pmTabFile.GetUtf16StringWithoutEmpty(i, "DayHot", string.Empty, out strCol);
                bRet = OBBENOR.StringUtility.ToArray(strCol, '|', cSoulBoxConf.m_oDayHot);
                if (!bRet)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("SoulBoxTable::Load, Column name 'DayHot' is error in Row {0}!", i + 3);
                    return false;
                }

                pmTabFile.GetUInt16(i, "VipLevel", 0, out cSoulBoxConf.m_wVipLevel);      //VIP等级限制
                pmTabFile.GetUInt32(i, "OnceCost", 0, out cSoulBoxConf.m_dwOnceCost);    //单次开启消耗点卷数
                pmTabFile.GetUInt32(i, "TenCost", 0, out cSoulBoxConf.m_dwTenCost);      //10次开启消耗点卷数
                pmTabFile.GetUInt16(i, "CycleCount", 0, out cSoulBoxConf.m_wCycleCount);  //轮回周期数
                pmTabFile.GetUInt32(i, "CycleLibID", 0, out cSoulBoxConf.m_dwCycleLibID); //轮回库ID
                pmTabFile.GetUInt32(i, "CycleLibID2", 0, out cSoulBoxConf.m_dwCycleLibID2); //轮回库ID
                pmTabFile.GetUInt32(i, "DropItemID", 0, out cSoulBoxConf.m_dwDropItemID);//特殊掉落物品ID
                pmTabFile.GetUInt16(i, "DropItemCount", 0, out cSoulBoxConf.m_wDropItemCount);   //获得特殊掉落物品数量

                m_oMapCfg[cSoulBoxConf.m_strBeginTime] = cSoulBoxConf;
                m_oMapKey2Line[cSoulBoxConf.m_strBeginTime] = (uint)(i + 3);   //把line和Key存起来，根据line来排序
                m_oMapLine2Key[(uint)(i + 3)] = cSoulBoxConf.m_strBeginTime;
            }
            else
            {
                strBeginTime = strOldBeginTime;
            }
            // Fetches the entry for either the new or the carried-over BeginTime. This keeps
            // strOldBeginTime equal to the last stored key for the next row's comparison.
            cSoulBoxConf = _GetSoulBoxConf(strBeginTime);
            strOldBeginTime = cSoulBoxConf.m_strBeginTime;
        }

        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Stores the manager, reader and file name for later use. With bRealLoad false, nothing is
    /// read yet, and the first getter call loads on demand. bIsTabFile defaults to text mode.
    /// </summary>
    public bool Load(
        CTableMgr oTableMgr,
        OBBENOR.IFileReader pFileReader,
        string strFileName,
        bool bRealLoad,
        bool bIsTabFile = true)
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

    // 使用CreateOctetsFile要先执行Load作为读入
    public bool CreateOctetsFile()
    {
        if (!m_bIsTabFile) return false;
        if (!m_bRealLoad)
        {
            if (!RealLoad())
            {
                return false;
            }
        }
        if (FileCount == 1)
        {
            COctetsStream oOcts = new COctetsStream();
            oOcts.Marshal(m_oMapKey2Line);
            oOcts.Marshal(m_oMapLine2Key);
            oOcts.Marshal(m_oMapCfg);

            // One-file output is the real file name plus ".bytes", for example
            // "soulbox.txt.bytes".
            FileStream fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fs.Write(oOcts.Data(), 0, (int)oOcts.Size());
            fs.Flush();
            fs.Close();
        }
        else
        {
            SoulBoxTableAbstract cTableAbstract = new SoulBoxTableAbstract();

            // 先计算需要每个文件放多少条数据
            uint dwCountPerFile = 0;
            // Ceiling division spreads entries evenly; 10 entries with FileCount 3 gives 4 per
            // file, so files 1 and 2 hold 4 each and file 3 holds 2.
            if (m_oMapCfg.Count % FileCount == 0)
            {
                dwCountPerFile = (uint)m_oMapCfg.Count / FileCount;
            }
            else
            {
                dwCountPerFile = (uint)m_oMapCfg.Count / FileCount + 1;
            }

            COctetsStream oOcts = new COctetsStream();
            ushort wFileIndex = 1;
            uint dwNowCount = 0;
            // Entries are written in the sorted key order of m_oMapCfg. Each data file holds key
            // and config pairs only, and the line numbers go into the index.
            foreach (var c in m_oMapCfg)
            {
                TableAbstractData cTableAbstractData = new TableAbstractData();
                cTableAbstractData.m_dwLine = m_oMapKey2Line[c.Key];
                cTableAbstractData.m_dwIndex = wFileIndex;

                oOcts.Marshal(c.Key);
                oOcts.Marshal((OBBENOR.CData)c.Value);

                cTableAbstract.m_oMapKey2TableAbstractData[c.Key] = cTableAbstractData;
                dwNowCount++;
                // Overwritten on every entry, so the last value stored for each index is the
                // number of entries in that file. _ReadLoadByFileIndex reads exactly that many.
                cTableAbstract.m_oMapFileIndex2Count[wFileIndex] = dwNowCount;

                FileStream fs = null;
                if (dwNowCount == dwCountPerFile)
                {
                    // Data file names append the index before ".bytes", for example
                    // "soulbox.txt1.bytes". _ReadLoadByFileIndex rebuilds that name by inserting
                    // the index after ".txt".
                    fs = new FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                    fs.Write(oOcts.Data(), 0, (int)oOcts.Size());
                    fs.Flush();
                    fs.Close();
                    oOcts.Clear();
                    dwNowCount = 0;
                    wFileIndex++;
                }
            }
            // Writes the last, shorter file when the entry count did not divide evenly; with 10
            // entries and 4 per file, this writes the 2 remaining entries as file 3.
            if (oOcts.Size() > 0)
            {
                FileStream fs = new FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                fs.Write(oOcts.Data(), 0, (int)oOcts.Size());
                fs.Flush();
                fs.Close();
                oOcts.Clear();
            }

            // Index file layout: a compact count followed by key and abstract-data pairs, then a
            // compact count followed by file-index and entry-count pairs. _RealLoadTableAbstract
            // reads it back in the same order.
            oOcts.PushBackCompactUint32((uint)cTableAbstract.m_oMapKey2TableAbstractData.Count);
            foreach(var c in cTableAbstract.m_oMapKey2TableAbstractData)
            {
                oOcts.Marshal(c.Key);
                oOcts.Marshal((OBBENOR.CData)c.Value);
            }
            oOcts.PushBackCompactUint32((uint)cTableAbstract.m_oMapFileIndex2Count.Count);
            foreach (var c in cTableAbstract.m_oMapFileIndex2Count)
            {
                ((OBBENOR.IOctetsStream)oOcts).Marshal(c.Key);
                ((OBBENOR.IOctetsStream)oOcts).Marshal(c.Value);
            }
            // The index file takes the same name a single-file build would use, and the data files
            // sit beside it.
            FileStream fs2 = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fs2.Write(oOcts.Data(), 0, (int)oOcts.Size());
            fs2.Flush();
            fs2.Close();
        }
        return true;
    }

    /// <summary>
    /// Returns a cached entry when present. Otherwise text mode and single-file mode load the full
    /// table, while split mode loads the index and then only the data file listed for this key. It
    /// returns null for keys the index does not list.
    /// </summary>
    public SoulBoxConf GetSoulBoxConf(string key)
    {
        SoulBoxConf cInfo = null;
        if (m_oMapCfg.TryGetValue(key, out cInfo) && cInfo != null)
        {
            return cInfo;
        }
        if (FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad)
            {
                if (!RealLoad())
                {
                    return null;
                }
            }
        }
        else
        {
            if (!_LoadTableAbstract())
            {
                return null;
            }
            TableAbstractData cTableAbstractData = null;
            if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out cTableAbstractData))
            {
                return null;
            }
            _ReadLoadByFileIndex(m_strRealFileName, (ushort)cTableAbstractData.m_dwIndex);
        }
        cInfo = null;
        m_oMapCfg.TryGetValue(key, out cInfo);
        return cInfo;
    }

    private SoulBoxConf _GetSoulBoxConf(string key)
    {
        SoulBoxConf cInfo = null;
        if (!m_oMapCfg.TryGetValue(key, out cInfo))
        {
            return null;
        }
        return cInfo;
    }

    /// <summary>
    /// Calls RealLoad when nothing is loaded yet, which in split mode reads every data file. It
    /// returns the live map rather than a copy built here.
    /// </summary>
    public SortedDictionary<string, SoulBoxConf> GetAllSoulBoxConf()
    {
        if (!m_bRealLoad)
        {
            if (!RealLoad())
            {
                return null;
            }
        }
        return m_oMapCfg;
    }

    /// <summary>
    /// In split mode, only the index is needed, because _RealLoadTableAbstract fills the line maps
    /// from it. It returns 0 for unknown keys or a failed load.
    /// </summary>
    public uint GetLineByKey(string key)
    {
        if (FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad)
            {
                if (!RealLoad())
                {
                    return 0;
                }
            }
        }
        else
        {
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

    /// <summary>
    /// Counts entries through the line map, so in split mode the count is known without reading any
    /// data file.
    /// </summary>
    public uint GetCount()
    {
        if (FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad)
            {
                if (!RealLoad())
                {
                    return 0;
                }
            }
        }
        else
        {
            if (!_LoadTableAbstract())
            {
                return 0;
            }
        }
        return (uint)m_oMapKey2Line.Count;
    }

    /// <summary>
    /// key stays empty when this returns false.
    /// </summary>
    public bool GetKeyByLine(uint dwLine, out string key)
    {
        key = string.Empty;
        if (FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad)
            {
                if (!RealLoad())
                {
                    return false;
                }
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
    /// Since m_oMapLine2Key is sorted by line, the result lists entries in file row order; keys
    /// whose config cannot be found are left out.
    /// </summary>
    public SortedDictionary<uint, SoulBoxConf> GetAllTableCfgSortByLine()
    {
        if (!m_bRealLoad)
        {
            if (!RealLoad())
            {
                return null;
            }
        }

        SortedDictionary<uint, SoulBoxConf> oCfg = new SortedDictionary<uint, SoulBoxConf>();
        foreach (var c in m_oMapLine2Key)
        {
            SoulBoxConf cInfo = GetSoulBoxConf(c.Value);
            if (cInfo != null)
            {
                oCfg.Add(c.Key, cInfo);
            }
        }
        return oCfg;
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
    /// Reads one split data file into m_oMapCfg and marks it as loaded. Index 0 is rejected because
    /// CreateOctetsFile numbers files from 1. An index with no recorded entries is marked as loaded
    /// without any file read.
    /// </summary>
    private bool _ReadLoadByFileIndex(string strFilePath, ushort wFileIndex)
    {
        if (wFileIndex == 0) return false;
        if (m_oTableAbstract == null) return false;
        bool bLoaded = false;
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoaded) && bLoaded)
        {
            return true;
        }
        uint dwCount = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
        if (dwCount == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }

        OBBENOR.CLogProcessor.Instance().LOG_INF("SoulBoxTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);

        COctetsStream oOcts = new COctetsStream();
        // Turns the index-file path into the data-file path, so "soulbox.txt.bytes" with index 2
        // becomes "soulbox.txt2.bytes"; a path without ".txt." is left unchanged.
        string filePath = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        if (!m_pFileReader.ReadOctetsFile(filePath, oOcts))
        {
            OBBENOR.CLogProcessor.Instance().LOG_INF("SoulBoxTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }
        try
        {
            for (uint i = 0; i < dwCount; i++)
            {
                string key = string.Empty;
                SoulBoxConf cInfo = new SoulBoxConf();
                ((OBBENOR.IOctetsStream)oOcts).UnMarshal(ref key);
                oOcts.UnMarshal((OBBENOR.CData)cInfo);
                // Add throws on a key already in the map; the catch below then reports a failure,
                // and the file stays marked as not loaded.
                m_oMapCfg.Add(key, cInfo);
            }
        }
        catch (System.Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SoulBoxTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }
        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
        return true;
    }

    // 兼容文件名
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
        SoulBoxTableAbstract cTableAbstract = new SoulBoxTableAbstract();

        OBBENOR.CLogProcessor.Instance().LOG_INF("SoulBoxTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);

        COctetsStream oOcts = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(strFilePath, oOcts))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SoulBoxTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }
        try
        {
            uint dwCount = 0;
            oOcts.PopFrontCompactUint32(ref dwCount);
            for (uint i = 0; i < dwCount; i++)
            {
                string key = string.Empty;
                TableAbstractData cTableAbstractData = new TableAbstractData();
                ((OBBENOR.IOctetsStream)oOcts).UnMarshal(ref key);
                oOcts.UnMarshal((OBBENOR.CData)cTableAbstractData);

                cTableAbstract.m_oMapKey2TableAbstractData.Add(key, cTableAbstractData);
            }

            oOcts.PopFrontCompactUint32(ref dwCount);
            for (uint i = 0; i < dwCount; i++)
            {
                ushort key = 0;
                uint value = 0;
                ((OBBENOR.IOctetsStream)oOcts).UnMarshal(ref key);
                ((OBBENOR.IOctetsStream)oOcts).UnMarshal(ref value);
                cTableAbstract.m_oMapFileIndex2Count.Add(key, value);
                // Every listed file starts as not loaded, so the first lookup into it triggers a
                // read.
                cTableAbstract.m_oMapFileIndex2Loaded.Add(key, false);
            }
        }
        catch (System.Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SoulBoxTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        // Assigned only after the whole file has been parsed, so a failed read leaves
        // m_oTableAbstract null and a later call tries again.
        m_oTableAbstract = cTableAbstract;

        // Copies the line numbers from the index into both line maps; this lets the line and count
        // getters work before any data file is read.
        foreach (var c in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[c.Key] = c.Value.m_dwLine;
            m_oMapLine2Key[c.Value.m_dwLine] = c.Key;
        }
        return true;
    }

    public SoulBoxTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }

    // 表检查
    public bool Check()
    {
        return true;
    }

    public void InitUserData()
    {
    }

    /// <summary>
    /// Split-mode index: for each file index, its entry count and whether it has been read yet,
    /// plus each key's line and file index.
    /// </summary>
    public class SoulBoxTableAbstract
    {
        public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();
        public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();
        public SortedDictionary<string, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<string, TableAbstractData>();
    }
}
