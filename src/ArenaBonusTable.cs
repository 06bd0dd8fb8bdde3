/*
 * Holds arena bonus records keyed by BonusID and loads them lazily, either from a tab-separated
 * text table or from binary octets files written by CreateOctetsFile. Load only stores the reader,
 * file name and format. RealLoad, or any getter that needs data, does the actual read: first under
 * the given name, then under a name carrying the table manager's suffix. With FileCount of 1, the
 * binary form is one file holding the key-to-line map, the line-to-key map and the record map.
 * With a larger FileCount, records are spread over numbered part files plus an index file, and a
 * single lookup reads only the part that holds its key.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

/// <summary>
/// A类表格（分文件）结构
/// </summary>
public class ArenaBonusTable
{
    /// <summary>
    /// Shared by every instance. With 1, one binary file holds the whole table. Any larger value
    /// makes CreateOctetsFile split records over that many numbered part files, and makes binary
    /// loads go through the index file.
    /// </summary>
    public static uint FileCount = 1;

    CTableMgr m_oTableMgr;
    string m_strFileName;
    /// <summary>
    /// Name that actually loaded: either m_strFileName or its suffixed variant. Binary output names
    /// and part-file paths are derived from it.
    /// </summary>
    string m_strRealFileName;
    /// <summary>
    /// Set once every record is in memory. Nothing resets it, so later calls to _RealLoad return at
    /// once.
    /// </summary>
    bool m_bRealLoad;
    bool m_bIsTabFile;
    IFileReader m_pFileReader;
    /// <summary>
    /// Index read from the split-binary index file. It stays null for text tables and when
    /// FileCount is 1, because _RealLoadTableAbstract refuses those modes before assigning it.
    /// </summary>
    ArenaBonusTableAbstract m_oTableAbstract;

    /// <summary>
    /// Text rows are stored as row index plus 3. In split mode these entries come from the index
    /// file before any record is read.
    /// </summary>
    private SortedDictionary<uint, uint> m_oMapKey2Line = new SortedDictionary<uint, uint>();
    private SortedDictionary<uint, uint> m_oMapLine2Key = new SortedDictionary<uint, uint>();
    /// <summary>
    /// Records by BonusID. In split mode it may hold only the parts read so far.
    /// </summary>
    private SortedDictionary<uint, ArenaBonusConf> m_oMapCfg = new SortedDictionary<uint, ArenaBonusConf>();

    /// <summary>
    /// 构造函数
    /// </summary>
    public ArenaBonusTable()
    {
    }

    /// <summary>
    /// 载入表格文件的表格抽象，用于分文件读取
    /// </summary>
    /// <returns></returns>
    private bool _LoadTableAbstract()
    {
        // Reads the split-binary index at most once, trying the plain name and then the suffixed
        // name, and remembers which one worked. The work is skipped only when both an index and a
        // real name are already held.
        if (m_oTableAbstract != null && m_strRealFileName != null)
        {
            return true;
        }

        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        // Inserts '_' plus the manager suffix before the extension, treating '.txt.bytes' as one
        // extension. With suffix 'en', 'Arena.txt.bytes' becomes 'Arena_en.txt.bytes',
        // 'Arena.bytes' becomes 'Arena_en.bytes' and 'Arena' becomes 'Arena_en'.
        string strRealFileName = string.Empty;
        int index = m_strFileName.LastIndexOf('.');
        if (index >= 0)
        {
            if (m_strFileName.Substring(index + 1) == "bytes")
            {
                int idx = m_strFileName.Substring(0, index).LastIndexOf('.');
                if (idx >= 0)
                {
                    index = idx;
                }
            }

            strRealFileName = m_strFileName.Substring(0, index) + '_' + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(index);
        }
        else
        {
            strRealFileName = m_strFileName + '_' + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(strRealFileName))
        {
            m_strRealFileName = strRealFileName;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Loads the whole table from m_strFileName, or from the suffixed name (same rule as
    /// _LoadTableAbstract) if that fails. m_strRealFileName is set only on success, so
    /// CreateOctetsFile writes next to whichever file worked.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strRealFileName = string.Empty;
        int index = m_strFileName.LastIndexOf('.');
        if (index >= 0)
        {
            if (m_strFileName.Substring(index + 1) == "bytes")
            {
                int idx = m_strFileName.Substring(0, index).LastIndexOf('.');
                if (idx >= 0)
                {
                    index = idx;
                }
            }

            strRealFileName = m_strFileName.Substring(0, index) + '_' + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(index);
        }
        else
        {
            strRealFileName = m_strFileName + '_' + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(strRealFileName))
        {
            m_strRealFileName = strRealFileName;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Reads every record from one file name, in the format chosen by m_bIsTabFile and FileCount.
    /// Any read or parse failure returns false with m_bRealLoad still false, so the next getter
    /// call tries again.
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

        // Only the record map and the part-loaded flags are cleared. The key/line maps may keep
        // entries already filled from the table abstract.
        m_oMapCfg.Clear();
        // Clearing the loaded flags makes every part be read again into the emptied record map.
        if (m_oTableAbstract != null)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();
        }

        CLogProcessor.Instance().LOG_INF("ArenaBonusTable::Load, Begin Load file \'{0}\'", strFileName);

        if (!m_bIsTabFile)
        {
            if (FileCount == 1)
            {
                COctetsStream oOctetsStream = new COctetsStream();
                if (!m_pFileReader.ReadOctetsFile(strFileName, oOctetsStream))
                {
                    CLogProcessor.Instance().LOG_INF("ArenaBonusTable::Load, Load file \'{0}\' fail", strFileName);
                    return false;
                }

                try
                {
                    // The three maps must be unmarshalled in the order CreateOctetsFile marshals
                    // them: key-to-line, line-to-key, then records.
                    oOctetsStream.UnMarshal(m_oMapKey2Line);
                    oOctetsStream.UnMarshal(m_oMapLine2Key);
                    oOctetsStream.UnMarshal(m_oMapCfg);
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("ArenaBonusTable::Load, Load file \'{0}\' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // Split mode reads the index, then every part it lists. One failing part fails the
                // whole load.
                if (!_RealLoadTableAbstract(strFileName))
                {
                    CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file \'{0}\' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }

                foreach (KeyValuePair<ushort, uint> kvp in m_oTableAbstract.m_oMapFileIndex2Count)
                {
                    if (!_ReadLoadByFileIndex(strFileName, kvp.Key))
                    {
                        CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file \'{0}\' fail, _ReadLoadByFileIndex({1}) Error", strFileName, kvp.Key);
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
            CLogProcessor.Instance().LOG_INF("ArenaBonusTable::Load, Load file \'{0}\' fail", strFileName);
            return false;
        }

        TxtTabFile oTxtTabFile = new TxtTabFile(false);
        if (!oTxtTabFile.LoadContent(strContent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file \'{0}\' fail", strFileName);
            return false;
        }

        // BonusID of the previous row. Rows whose BonusID is blank or repeats it add items to that
        // same record.
        uint dwLastLineBonusID = 0;
        for (int j = 0; j < oTxtTabFile.GetRowCount(); j++)
        {
            // BonusID
            string csTempForExcelCheck;
            oTxtTabFile.GetUtf16StringWithoutEmpty(j, "BonusID", string.Empty, out csTempForExcelCheck);

            uint dwTableKey = 0;
            oTxtTabFile.GetUInt32(j, "BonusID", 0, out dwTableKey);

            // A blank BonusID in the first row is taken as an empty table, and loading succeeds
            // with no records.
            if ( csTempForExcelCheck == string.Empty && j == 0)
            {
                CLogProcessor.Instance().LOG_INF("ArenaBonusTable::Load, Column name 'BonusID' is empty in Row {0}!", j + 3);
                m_bRealLoad = true;
                return true;
            }

            ArenaBonusConf oCfg = null;
            // A row starts a new record when its BonusID is filled and differs from the previous
            // row's, or when it is the first row. Example: BonusID cells 5, blank, 5, 6 give
            // record 5 from rows 0 to 2 and record 6 from row 3. Cells 5, 6, 5 fail at the third
            // row as a duplicate.
            if ((csTempForExcelCheck != string.Empty && dwLastLineBonusID != dwTableKey) || j == 0)
            {
                // Uses the lookup that never starts a load; GetArenaBonusConf here would call
                // RealLoad and clear m_oMapCfg mid-parse.
                if (_GetArenaBonusConf(dwTableKey) != null)
                {
                    CLogProcessor.Instance().LOG_CRI("ArenaBonusTable::Load, Error in line {0}, Key \'{1}\' already exists!", j + 3, dwTableKey);
                    return false;
                }

                oCfg = new ArenaBonusConf();
                oCfg.m_dwBonusID = dwTableKey;

                oTxtTabFile.GetUInt32(j, "MinRank", 0, out oCfg.m_dwMinRank);

                oTxtTabFile.GetUInt32(j, "MaxRank", 0, out oCfg.m_dwMaxRank);

                oTxtTabFile.GetInt32(j, "BonusGold", 0, out oCfg.m_nBonusGold);

                oTxtTabFile.GetUInt64(j, "BonusYuanbao", 0, out oCfg.m_qwBonusYuanbao);



                m_oMapCfg[oCfg.m_dwBonusID] = oCfg;
                // Line number is row index plus 3, the same number the log messages report.
                m_oMapKey2Line[oCfg.m_dwBonusID] = (uint)(j + 3);
                m_oMapLine2Key[(uint)(j + 3)] = oCfg.m_dwBonusID;
            }
            else
            {
                // 如果是某（几）行数据无关键值，则认为该行字段的上一行是属于同一个对象
                dwTableKey = dwLastLineBonusID;
            }

            // 对象
            oCfg = _GetArenaBonusConf(dwTableKey);

            // Item columns are read on every row, so a record gathers one item per row. Rows with
            // a blank BonusItemID add nothing, and BonusItemCount is requested with default 0.
            bool bCheck = false;
            uint dwBonusItemID = 0;
            string csTempForBonusItemID;
            oTxtTabFile.GetUtf16StringWithoutEmpty(j, "BonusItemID", string.Empty, out csTempForBonusItemID);
            bCheck = csTempForBonusItemID != string.Empty;
            if (bCheck)
            {
                oTxtTabFile.GetUInt32(j, "BonusItemID", 0, out dwBonusItemID);
                ushort wBonusItemCount = 0;
                oTxtTabFile.GetUInt16(j, "BonusItemCount", 0, out wBonusItemCount);

                oCfg.m_oBonusItem[dwBonusItemID] = wBonusItemCount;
            }

            // 记录
            dwLastLineBonusID = oCfg.m_dwBonusID;
        }

        m_bRealLoad = true;

        return true;
    }

    /// <summary>
    /// 载入表格文件
    /// </summary>
    /// <param name="oTableMgr">表格管理器对象</param>
    /// <param name="pFileReader">文件读取器对象</param>
    /// <param name="strFileName">文件名</param>
    /// <param name="bRealLoad">是否真的载入数据</param>
    /// <param name="bIsTabFile">是否是tab文件格式，默认是</param>
    /// <returns></returns>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        // Only stores the manager, reader, name and format. With bRealLoad false, no file is
        // touched until RealLoad or a getter needs data.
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
    /// 创建二进制文件
    /// </summary>
    /// <returns></returns>
    public bool CreateOctetsFile()
    {
        // Converts a loaded text table into binary files and returns false for tables read as
        // binary. Output names append '.bytes' to m_strRealFileName; for example, 'Arena.txt'
        // gives 'Arena.txt.bytes'.
        if (!m_bIsTabFile)
        {
            return false;
        }

        if (!m_bRealLoad)
        {
            if (!RealLoad())
            {
                return false;
            }
        }

        if (ArenaBonusTable.FileCount == 1)
        {
            COctetsStream oOctetsStream = new COctetsStream();

            oOctetsStream.Marshal(m_oMapKey2Line);
            oOctetsStream.Marshal(m_oMapLine2Key);
            oOctetsStream.Marshal(m_oMapCfg);

            System.IO.FileStream oFileOfStreamWriter = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            oFileOfStreamWriter.Write(oOctetsStream.Data(), 0, (int)oOctetsStream.Size());
            oFileOfStreamWriter.Flush();
            oFileOfStreamWriter.Close();
        }
        else
        {
            ArenaBonusTableAbstract oTableAbstract = new ArenaBonusTableAbstract();

            uint dwCountPerFile = 0;

            // Records per part is the ceiling of count over FileCount. For example, 10 records
            // with FileCount 3 give 4 per part, so parts 1, 2 and 3 hold 4, 4 and 2.
            if (m_oMapCfg.Count % ArenaBonusTable.FileCount == 0)
            {
                dwCountPerFile = (uint)m_oMapCfg.Count / ArenaBonusTable.FileCount;
            }
            else
            {
                dwCountPerFile = (uint)m_oMapCfg.Count / ArenaBonusTable.FileCount + 1;
            }

            COctetsStream oOctetsStream = new COctetsStream();

            // Part indices start at 1, since _ReadLoadByFileIndex rejects index 0.
            ushort wIndex = 1;
            uint m_dwCount = 0;

            System.IO.FileStream oFileOfStreamWriter = null;

            foreach (KeyValuePair<uint, ArenaBonusConf> kvp in m_oMapCfg)
            {
                TableAbstractData oTableAbstractData = new TableAbstractData();
                oTableAbstractData.m_dwLine = m_oMapKey2Line[kvp.Key];
                oTableAbstractData.m_dwIndex = wIndex;

                oOctetsStream.Marshal(kvp.Key);
                oOctetsStream.Marshal(kvp.Value);

                oTableAbstract.m_oMapKey2TableAbstractData[kvp.Key] = oTableAbstractData;

                ++m_dwCount;

                // Holds the running count, so once a part is closed its entry holds that part's
                // record total.
                oTableAbstract.m_oMapFileIndex2Count[wIndex] = m_dwCount;

                if (m_dwCount == dwCountPerFile)
                {
                    // Part files are named m_strRealFileName plus index plus '.bytes', e.g.
                    // 'Arena.txt1.bytes'.
                    oFileOfStreamWriter = new System.IO.FileStream(m_strRealFileName + wIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                    oFileOfStreamWriter.Write(oOctetsStream.Data(), 0, (int)oOctetsStream.Size());
                    oFileOfStreamWriter.Flush();
                    oFileOfStreamWriter.Close();

                    oOctetsStream.Clear();
                    m_dwCount = 0;
                    ++wIndex;
                }
            }

            // Writes the last, partly filled part.
            if (oOctetsStream.Size() > 0)
            {
                oFileOfStreamWriter = new System.IO.FileStream(m_strRealFileName + wIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                oFileOfStreamWriter.Write(oOctetsStream.Data(), 0, (int)oOctetsStream.Size());
                oFileOfStreamWriter.Flush();
                oFileOfStreamWriter.Close();

                oOctetsStream.Clear();
            }

            // The index file holds the key map (line and part index) and then the part-to-count
            // map, each prefixed with its compact size, in the order _RealLoadTableAbstract reads
            // them.
            oOctetsStream.PushBackCompactUint32((uint)oTableAbstract.m_oMapKey2TableAbstractData.Count);
            foreach (KeyValuePair<uint, TableAbstractData> kvp in oTableAbstract.m_oMapKey2TableAbstractData)
            {
                oOctetsStream.Marshal(kvp.Key);
                oOctetsStream.Marshal(kvp.Value);
            }

            oOctetsStream.PushBackCompactUint32((uint)oTableAbstract.m_oMapFileIndex2Count.Count);
            foreach (KeyValuePair<ushort, uint> kvp in oTableAbstract.m_oMapFileIndex2Count)
            {
                oOctetsStream.Marshal(kvp.Key);
                oOctetsStream.Marshal(kvp.Value);
            }

            oFileOfStreamWriter = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            oFileOfStreamWriter.Write(oOctetsStream.Data(), 0, (int)oOctetsStream.Size());
            oFileOfStreamWriter.Flush();
            oFileOfStreamWriter.Close();
        }

        return true;
    }

    /// <summary>
    /// Returns a cached record if present. Otherwise, text and single-file modes load the whole
    /// table, while split mode reads only the part the index lists for the key. Unknown keys and
    /// failed loads give null; a failed part read is not reported apart from that null.
    /// </summary>
    public ArenaBonusConf GetArenaBonusConf(uint key)
    {
        ArenaBonusConf oCfg = null;
        if (m_oMapCfg.TryGetValue(key, out oCfg))
        {
            if (oCfg != null)
            {
                return oCfg;
            }
        }

        if (ArenaBonusTable.FileCount == 1 || m_bIsTabFile)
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
                return null;
            }

            _ReadLoadByFileIndex(m_strRealFileName, (ushort)oTableAbstractData.m_dwIndex);
        }

        oCfg = null;
        m_oMapCfg.TryGetValue(key, out oCfg);
        return oCfg;
    }

    /// <summary>
    /// Plain map lookup with no loading, used during parsing.
    /// </summary>
    private ArenaBonusConf _GetArenaBonusConf(uint key)
    {
        ArenaBonusConf oCfg = null;
        if (!m_oMapCfg.TryGetValue(key, out oCfg))
        {
            return null;
        }

        return oCfg;
    }

    /// <summary>
    /// Loads every record, also in split mode, and returns the live map rather than a copy, so
    /// changes made by callers alter the table.
    /// </summary>
    public SortedDictionary<uint, ArenaBonusConf> GetAllArenaBonusConf()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }

        return m_oMapCfg;
    }

    /// <summary>
    /// 通过键值查询行数  
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public uint GetLineByKey(uint key)
    {
        // In split mode only the index is needed, since it fills the key/line maps. A result of 0
        // means an unknown key or a failed load; lines parsed from text start at 3.
        if (ArenaBonusTable.FileCount == 1 || m_bIsTabFile)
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

        uint line = 0;
        if (!m_oMapKey2Line.TryGetValue(key, out line))
        {
            return 0;
        }

        return line;
    }

    public uint GetCount()
    {
        // Counts keys in the key-to-line map, which split mode gets from the index without reading
        // any part.
        if (ArenaBonusTable.FileCount == 1 || m_bIsTabFile)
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
        return (uint)m_oMapKey2Line.Count;
    }

    public bool GetKeyByLine(uint dwLine, out uint key)
    {
        key = 0;

        // key stays 0 on every false return, as TryGetValue also writes 0 on a miss.
        if (ArenaBonusTable.FileCount == 1 || m_bIsTabFile)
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
    /// Forces a full load, then keys the result by line so iteration follows the row order of the
    /// source table. Keys whose record cannot be fetched are left out.
    /// </summary>
    public SortedDictionary<uint, ArenaBonusConf> GetAllTableCfgSortByLine()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }

        SortedDictionary<uint, ArenaBonusConf> oSorted = new SortedDictionary<uint, ArenaBonusConf>();
        foreach (KeyValuePair<uint, uint> kvp in m_oMapLine2Key)
        {
            ArenaBonusConf oCfg = GetArenaBonusConf(kvp.Value);
            if (oCfg != null)
            {
                oSorted.Add(kvp.Key, oCfg);
            }
        }

        return oSorted;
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
    /// Reads one part into m_oMapCfg at most once, tracked in m_oMapFileIndex2Loaded. A part with
    /// no count entry or a zero count is marked loaded without touching disk.
    /// </summary>
    private bool _ReadLoadByFileIndex(string strFilePath, ushort wFileIndex)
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
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoaded))
        {
            if (bLoaded)
            {
                return true;
            }
        }

        uint nCount = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out nCount);
        if (nCount == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }

        CLogProcessor.Instance().LOG_INF("ArenaBonusTable::_ReadLoadByFileIndex(), Begin Load file \'{0}{1}\'", strFilePath, wFileIndex);

        COctetsStream oOctetsStream = new COctetsStream();
        // Builds the part path from the index path by replacing '.txt.': 'Arena.txt.bytes' with
        // index 2 becomes 'Arena.txt2.bytes', the name CreateOctetsFile writes.
        string strRealFilePath = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + '.');
        if (!m_pFileReader.ReadOctetsFile(strRealFilePath, oOctetsStream))
        {
            CLogProcessor.Instance().LOG_INF("ArenaBonusTable::_ReadLoadByFileIndex1, Load file \'{0}{1}\' fail", strFilePath, wFileIndex);
            return false;
        }

        try
        {
            // Reads exactly the count listed for this part. A key already in the map makes Add
            // throw, which is caught and returned as false, leaving the part unmarked.
            for (uint i = 0; i < nCount; ++i)
            {
                uint key = 0;
                ArenaBonusConf oCfg = new ArenaBonusConf();

                oOctetsStream.UnMarshal(ref key);
                oOctetsStream.UnMarshal(oCfg);
                m_oMapCfg.Add(key, oCfg);
            }
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("ArenaBonusTable::_ReadLoadByFileIndex2, Load file \'{0}{1}\' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }

        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;

        return true;
    }

    /// <summary>
    /// Reads the split-binary index once. Returns true whenever an index is already held, whatever
    /// path is passed, and false in text or single-file mode.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if (m_oTableAbstract != null)
        {
            return true;
        }

        if (ArenaBonusTable.FileCount == 1)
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

        ArenaBonusTableAbstract oTableAbstract = new ArenaBonusTableAbstract();

        CLogProcessor.Instance().LOG_INF("ArenaBonusTable::_LoadTableAbstract(), Begin Load file \'{0}\'", strFilePath);

        COctetsStream oOctetsStream = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(strFilePath, oOctetsStream))
        {
            CLogProcessor.Instance().LOG_CRI("ArenaBonusTable::_LoadTableAbstract1, Load file \'{0}\' fail", strFilePath);
            return false;
        }

        try
        {
            uint uSize = 0;

            oOctetsStream.PopFrontCompactUint32(ref uSize);
            for (uint i = 0; i < uSize; ++i)
            {
                uint key = 0;
                TableAbstractData oAbsData = new TableAbstractData();
                oOctetsStream.UnMarshal(ref key);
                oOctetsStream.UnMarshal(oAbsData);
                oTableAbstract.m_oMapKey2TableAbstractData.Add(key, oAbsData);
            }

            oOctetsStream.PopFrontCompactUint32(ref uSize);
            for (uint i = 0; i < uSize; ++i)
            {
                ushort key = 0;
                uint value = 0;
                oOctetsStream.UnMarshal(ref key);
                oOctetsStream.UnMarshal(ref value);
                oTableAbstract.m_oMapFileIndex2Count.Add(key, value);
                oTableAbstract.m_oMapFileIndex2Loaded.Add(key, false);
            }
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("ArenaBonusTable::_LoadTableAbstract2, Load file \'{0}\' fail, UnMarshal Error", strFilePath);
            return false;
        }

        // Assigned only after both sections parse, so a failed read leaves no half-filled index.
        m_oTableAbstract = oTableAbstract;

        // Fills the key/line maps from the index so line and count queries work before any part is
        // read.
        foreach (KeyValuePair<uint, TableAbstractData> kvp in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[kvp.Key] = kvp.Value.m_dwLine;
            m_oMapLine2Key[kvp.Value.m_dwLine] = kvp.Key;
        }

        return true;
    }

    public ArenaBonusTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }

    public bool Check()
    {
        return true;
    }

    public void InitUserData()
    {
    }

    /// <summary>
    /// Index for split binary tables: per-part loaded flags and record counts, and for each key its
    /// source line and part index.
    /// </summary>
    public class ArenaBonusTableAbstract
    {
        public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();
        public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();
        public SortedDictionary<uint, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<uint, TableAbstractData>();
    }
}
